/*
 * Drives one bag on the tape. ActivGame gives it a shape and a colour and slides it in along two
 * curves. A click then either reports the bag to C_BagageController, when it is the requested one
 * (_used), or plays a refusal sound. DieactivBagage sends it away by one of two paths, chosen by
 * _used. _activ blocks clicks while the bag is still arriving and after it has been chosen.
 */
using UnityEngine;
using System.Collections;

public class C_BagageDone : MonoBehaviour
{
	[SerializeField]
	private C_BagageController c_bagageController;
	[SerializeField]
	private C_Particle c_particle;
	[SerializeField]
	private SpriteRenderer mh_bagageSpriteRenderer;
	[SerializeField]
	private SpriteRenderer mh_fonBagageSpriteRenderer;
	[SerializeField]
	private Sprite[] ms_bagageSprite;
	[SerializeField]
	private Sprite[] ms_fonBagageSprite;
	[SerializeField]
	private AnimationCurve[] ac_moveStart;
	[SerializeField]
	private AnimationCurve[] ac_moveWork;
	[SerializeField]
	private AnimationCurve ac_moveDone;

	private float _step;
	private bool _activ;
	/// <summary>
	/// The controller reads _idColor and _idBagage to build its speech bubble. _idColor indexes
	/// _color and _idBagage indexes both sprite arrays.
	/// </summary>
	public int _idColor;
	public int _idBagage;
	public Color[] _color;
	public float zPos;
	/// <summary>
	/// Set by the controller on the requested bag and cleared by ActivGame.
	/// </summary>
	public bool _used;
    

	public void StartGame()
	{
		transform.localPosition = new Vector3(1.3f, -1.5f, zPos);
	}

	public void ActivGame(int idColor, int idBagage)
	{
		_idColor = idColor;
		_idBagage = idBagage;
		transform.localPosition = new Vector3(1.3f, -1.5f, zPos);
		mh_bagageSpriteRenderer.sprite = ms_bagageSprite[_idBagage];
		mh_fonBagageSpriteRenderer.sprite = ms_fonBagageSprite[_idBagage];
		mh_fonBagageSpriteRenderer.color = _color[_idColor];
		_used = false;
		_activ = true;
		StartCoroutine("IEActivGame");
	}

	public void DieactivBagage()
	{
		if (_used)
		{
			StartCoroutine("IEDieactivBagageUsed");
		}
		else if (!_used)
		{
			StartCoroutine("IEDieactivBagage");
		}
	}

	/// <summary>
	/// Only a bag at rest responds. The chosen bag locks itself through _activ and stops its own
	/// coroutines before telling the controller.
	/// </summary>
	void OnMouseDown()
	{
		if(_used)
        {
			if (!_activ)
            {
                C_Audio.f_PlayOneShot(44);
				_activ = true;
				c_particle.ActivParticle(transform.position, -0.5f);
				StopAllCoroutines();
				c_bagageController.SelectionBagage();
            }
		}

        if (!_used)
        {
            if (!_activ)
            {
                C_Audio.f_PlayOneShot(31);
            }
        }
	}

	IEnumerator IEActivGame()
	{
		_step = 0;
		while (_step < 1f)
		{
			// At 0.3 per second the slide-in takes about 3.3 s.
			_step += 0.3f * Time.deltaTime;
			transform.localPosition = new Vector3(ac_moveStart[0].Evaluate(_step), ac_moveStart[1].Evaluate(_step), zPos);
			yield return null;
		}
		_activ = false;
	}

	IEnumerator IEDieactivBagageUsed()
	{
		_step = 0;
		// The curve's first key becomes the bag's current height, so the first pass starts where
		// the bag sits. The key is then rewritten to -0.7 and the curve is played backwards at z
		// 1.5.
		Keyframe yPosSatrt = new Keyframe(0f, transform.localPosition.y);
		ac_moveWork[0].MoveKey(0, yPosSatrt);
		while (_step < 1f)
		{
			_step += 1f * Time.deltaTime;
			transform.localPosition = new Vector3(transform.localPosition.x, ac_moveWork[0].Evaluate(_step), transform.localPosition.z);
			yield return null;
		}
		_step = 1f;
		yPosSatrt = new Keyframe(0f, -0.7f);
		ac_moveWork[0].MoveKey(0, yPosSatrt);
		while (_step > 0f)
		{
			_step -= 1f * Time.deltaTime;
			transform.localPosition = new Vector3(transform.localPosition.x, ac_moveWork[0].Evaluate(_step), 1.5f);
			yield return null;
		}
	}

	IEnumerator IEDieactivBagage()
    {
        _step = 0;
		// The curve's first key becomes the bag's current x, so the exit starts without a jump. At
		// 0.5 per second it takes 2 s.
		Keyframe xPos = new Keyframe(0, transform.localPosition.x);
		ac_moveDone.MoveKey(0, xPos);
        while (_step < 1f)
        {
			_step += 0.5f * Time.deltaTime;
			transform.localPosition = new Vector3(ac_moveDone.Evaluate(_step), transform.localPosition.y, transform.localPosition.z);
			yield return null;
        }
    }
}
