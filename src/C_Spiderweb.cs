/*
 * Represents one web that shrinks as it is sprayed. Clear lowers both scale axes by the given
 * amount and reports progress. At zero it pins the scale there, tells the tool to count it, plays
 * effects and hides itself.
 */
using UnityEngine;

public class C_Spiderweb : MonoBehaviour
{
	[SerializeField]
	private C_PulecocInstrument c_pulecocInstrument;
	[SerializeField]
	private C_Particle c_particle;
	[SerializeField]
	private Transform mh_spiderweb;

	/// <summary>
	/// f_Reset also reactivates the web that Clear hid, while StartGame resets only the scale.
	/// </summary>
	public void f_Reset()
    {
        mh_spiderweb.localScale = Vector3.one;
		gameObject.SetActive(true);
    }
	public float f_GetScaleX()
    {
		return mh_spiderweb.localScale.x;
    }
	public void StartGame()
	{
		mh_spiderweb.localScale = new Vector3(1f, 1f, 1f);
	}

	public void Clear(float _valueDelta)
	{
		mh_spiderweb.localScale = new Vector3(mh_spiderweb.localScale.x - _valueDelta, mh_spiderweb.localScale.y - _valueDelta, 1f);
	
		C_AircraftCleaning.mc_this.f_Progress_Pulisos();
		// Only scale x decides the end; both axes start at 1 and shrink equally.
		if (mh_spiderweb.localScale.x <= 0f)
		{
			mh_spiderweb.localScale = new Vector3(0f, 0f, 1f);
			C_AircraftCleaning.mc_this.f_Progress_Pulisos();

			c_pulecocInstrument.Count();
			c_particle.ActivParticle(transform.position, -0.5f);
            C_Audio.f_PlayOneShot((int)E_Audios.Rustle);
            gameObject.SetActive(false);
		}
	}
}
