/*
 * Lets one click choose armchair _id. StartGame arms it, and the next click passes the id and that
 * chair's x on and then disarms it.
 */
using UnityEngine;

public class C_TicketSalon : MonoBehaviour
{
	[SerializeField]
	private C_ActivPlayer c_activPlayer;
	[SerializeField]
	private Transform[] mh_armchair;

	private int _id;
	private bool _activ;

	public void StartGame (int id)
	{
		_id = id;
		_activ = true;
	}

	public void OnMouseDown()
	{
		if(_activ)
		{
			C_Audio.f_PlayOneShot(63);
			c_activPlayer.ChoiseArmchair(_id, mh_armchair[_id].position.x);
			_activ = false;
		}
	}
}
