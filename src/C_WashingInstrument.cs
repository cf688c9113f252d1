/*
 * Controls a washing tool for three puddles. It slides in and follows the mouse while dragged. A
 * ray from mh_ray along its forward axis that hits a collider tagged Pubble turns on bubbles and
 * the loop sound. After a second on target it calls that puddle's ActivBuble every 0.1 s. When a
 * return ends with three counts, the tool leaves, hands over to the next instrument and disables
 * itself. StartGame restores all three puddles and their colliders before the slide-in.
 */
using UnityEngine;
using System.Collections;

public class C_WashingInstrument : MonoBehaviour
{
	[SerializeField]
	private C_AircraftCleaning c_aircraftCleaning;
	[SerializeField]
	private C_Puddle[] c_puple;
	[SerializeField]
	private C_Arrows c_arrows;
	[SerializeField]
	private C_Particle c_particle;
	[SerializeField]
	private GameObject[] mh_puple;
	[SerializeField]
	private Transform mh_ray;
	[SerializeField]
	private ParticleSystem mh_bubleParticle;
	[SerializeField]
	private BoxCollider[] mh_pupleCollider;

	[SerializeField]
	private AnimationCurve ac_xPosStart;
	[SerializeField]
	private AnimationCurve ac_scaleStart;
	[SerializeField]
	private AnimationCurve ac_scaleDone;
	[SerializeField]
	private AnimationCurve ac_returnX;
	[SerializeField]
	private AnimationCurve ac_returnY;

	private Vector3 _pos;
	private float _step;
    private float _time;
	private int _count;
	public void StartGame()
	{
        // Sets the progress maximum to 3, one per puddle.
        C_AircraftCleaning.mc_this.mc_progress.f_SetMaxValue(3, false);
        C_Audio.f_SetPeriod(60, 0.84f);
        mh_puple[0].SetActive(true);
		mh_puple[1].SetActive(true);
		mh_puple[2].SetActive(true);

		mh_pupleCollider[0].enabled = true;
		mh_pupleCollider[1].enabled = true;
		mh_pupleCollider[2].enabled = true;
		transform.localPosition = new Vector3(0.24f, 0.1f, -3.1f);
		transform.localScale = new Vector3(0.6f, 0.6f, 1f);
		c_puple[0].StartGame();
		c_puple[1].StartGame();
        c_puple[2].StartGame();
		// Bubbles stay off until the ray finds a puddle.
		mh_bubleParticle.enableEmission = false;

		_count = 0;
		GetComponent<BoxCollider>().enabled = true;
		StartCoroutine("IEActivInstrument");
	}
	
	public void Count()
	{
		_count++;
        // Also stops the bubbles, since the counted puddle no longer needs them.
        mh_bubleParticle.enableEmission = false;
	}

	void OnMouseDown()
	{
		// Each new grab restarts the one-second wait before the first bubble tick. A return still
		// running stops, so it neither fights the drag nor ends the tool twice.
		StopCoroutine("IEReturn");
		_time = 0;
		c_arrows.DiectivArrow();
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        C_Audio.f_SetPeriod(60, 0.84f);
    }

    void OnMouseDrag()
	{
		Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		mousePos.z = 7f;
		transform.position = mousePos;
		Ray ray = new Ray(mh_ray.position, transform.forward);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 10f))
		{
			if (hit.collider.CompareTag("Pubble"))
            {
                C_Audio.f_PlayPeriod();
                mh_bubleParticle.enableEmission = true;
                _time += 1f * Time.deltaTime;

                // After the first tick, _time is set to 0.9, so later ticks come every 0.1 s while
                // the ray stays on puddles.
                if(_time > 1f)
                {
                    hit.collider.gameObject.GetComponent<C_Puddle>().ActivBuble();
                    _time = 0.9f;
                }
            }

            else
            {
                // A hit on anything other than a puddle stops bubbles and sound but keeps _time.
                mh_bubleParticle.enableEmission = false;
                C_Audio.f_StopPeriod();
                C_Audio.f_SetPeriod(60, 0.84f);
            }
		}
		else
        {
            mh_bubleParticle.enableEmission = false;
            C_Audio.f_StopPeriod();
            C_Audio.f_SetPeriod(60, 0.84f);
            // A miss zeroes _time, so the next puddle again needs a full second.
            _time = 0f;
        }
	}

    void OnMouseUp()
    {
        C_Audio.f_StopPeriod();
        mh_bubleParticle.enableEmission = false;
        StartCoroutine("IEReturn");
	}

	IEnumerator IEActivInstrument()
	{
		_step = 0;
		while (_step < 1f)
		{
			_step += 1f * Time.deltaTime;
			transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0.1f, -3.1f);
			transform.localScale = new Vector3(ac_scaleStart.Evaluate(_step), ac_scaleStart.Evaluate(_step), 1f);
			yield return null;
		}
		// The rest position reached by the slide-in becomes the return curves' end key.
		Keyframe _xPos = new Keyframe(1f, transform.localPosition.x);
		Keyframe _yPos = new Keyframe(1f, transform.localPosition.y);
		ac_returnX.MoveKey(1, _xPos);
		ac_returnY.MoveKey(1, _yPos);
		c_arrows.ActivArrow(mh_puple);
	}

	IEnumerator IEReturn()
	{
		// The start keys take the release point, so the return begins where the tool was let go.
		// At 2 per second it takes 0.5 s.
		Keyframe _xPos = new Keyframe(0f, transform.localPosition.x);
		Keyframe _yPos = new Keyframe(0f, transform.localPosition.y);
		ac_returnX.MoveKey(0, _xPos);
		ac_returnY.MoveKey(0, _yPos);
		
		_step = 0;
		while (_step < 1f)
		{
			_step += 2f * Time.deltaTime;
			transform.localPosition = new Vector3(ac_returnX.Evaluate(_step), ac_returnY.Evaluate(_step), 0);
			yield return null;
		}
		
		// Checked only after a return, so the tool leaves on the first release after the third
		// count.
		if (_count == 3)
		{
			// The finished tool can no longer be grabbed, which would stop it leaving.
			GetComponent<BoxCollider>().enabled = false;
			c_particle.NextPlayer();
			c_aircraftCleaning.NextInstrument();
			_step = 1f;
			while (_step > 0f)
			{
				_step -= 0.8f * Time.deltaTime;
				transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0.1f, -3.1f);
				transform.localScale = new Vector3(ac_scaleDone.Evaluate(_step), ac_scaleDone.Evaluate(_step), 1f);
				yield return null;
			}
			gameObject.SetActive(false);
		}
	}
}
