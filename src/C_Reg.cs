/*
 * Controls a mop that clears three puddles by being held over them. It slides in, follows the
 * mouse while dragged, and while its trigger stays on a collider tagged Pubble it clears that
 * puddle from time to time, provided the mop has moved. Count raises _count. When a return ends
 * with three counts, the mop leaves, hands over to the next instrument and disables itself.
 * IEActivInstrument writes the return curves' end key and IEReturn writes their start key.
 */
using UnityEngine;
using System.Collections;

public class C_Reg : MonoBehaviour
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
	private GameObject[] mh_arrowParent;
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

	private float _step;
    /// <summary>
    /// Seconds accumulated on puddles. Each grab resets it, and exiting a puddle does not, so time
    /// over one puddle counts toward the next.
    /// </summary>
    private float _time;
	private int _count;
	/// <summary>
	/// Local position at the last clear, used to require movement before another clear.
	/// </summary>
	private Vector3 pos;
	public void StartGame()
	{
        C_Audio.f_SetPeriod(52, 0.68f);
        transform.localPosition = new Vector3(0.235f, -0.38f, -3.1f);
		transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		_count = 0;
		GetComponent<BoxCollider>().enabled = true;

		StartCoroutine("IEActivInstrument");
		c_puple[0].Activ();
		c_puple[1].Activ();
        c_puple[2].Activ();
    }

    public void Count()
    {
        _count++;
    }

    void OnMouseDown()
    {
        // A return still running stops, so it neither fights the drag nor ends the tool twice.
        StopCoroutine("IEReturn");
        C_Audio.f_SetPeriod(52, 0.68f);
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        _time = 0;
        c_arrows.DiectivArrow();
	}

	void OnMouseDrag()
	{
		Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		mousePos.z = 7f;
		transform.position = mousePos;
	}

	void OnMouseUp()
	{
        C_Audio.f_StopPeriod();
        // Does not reset _count: the puddles of this round add up until StartGame clears it.
        StartCoroutine("IEReturn");
	}

	void OnTriggerStay(Collider other)
	{
		if (other.CompareTag("Pubble"))
		{
            C_Audio.f_PlayPeriod();
            _time += 1f * Time.deltaTime;
            // The first clear needs more than 1 s on puddles; setting _time to 0.9 afterwards
            // makes later clears come every 0.1 s. A clear also needs both x and y to differ from
            // the last clear's position, so a mop held still clears once and then waits.
            if(_time > 1f)
            {
                if (pos.x != transform.localPosition.x)
                {
                    if (pos.y != transform.localPosition.y)
                    {
                        other.gameObject.GetComponent<C_Puddle>().Clear();
                        _time = 0.9f;
                        pos = transform.localPosition;
                    }
                }
            }
		}
	}

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Pubble"))
        {
            // Stops the loop sound on leaving a puddle and sets its period again for the next
            // contact.
            C_Audio.f_StopPeriod();
            C_Audio.f_SetPeriod(52, 0.68f);
        }
    }

	IEnumerator IEActivInstrument()
	{
		_step = 0;
		while (_step < 1f)
		{
			_step += 1f * Time.deltaTime;
			transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), -0.38f, -3.1f);
			transform.localScale = new Vector3(ac_scaleStart.Evaluate(_step), ac_scaleStart.Evaluate(_step), 1f);
			yield return null;
		}
		// The rest position reached by the slide-in becomes the return curves' end key.
		Keyframe _xPos = new Keyframe(1f, transform.localPosition.x);
		Keyframe _yPos = new Keyframe(1f, transform.localPosition.y);
		ac_returnX.MoveKey(1, _xPos);
		ac_returnY.MoveKey(1, _yPos);
		c_arrows.ActivArrow(mh_arrowParent);
	}

	IEnumerator IEReturn()
	{
		// The start keys take the release point, so the return begins where the mop was dropped.
		// At 2 per second it takes 0.5 s.
		Keyframe _xPos = new Keyframe(0f, transform.localPosition.x);
		Keyframe _yPos = new Keyframe(0f, transform.localPosition.y);
		ac_returnX.MoveKey(0, _xPos);
		ac_returnY.MoveKey(0, _yPos);
        _step = 0f;
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        while (_step < 1f)
		{
			_step += 2f * Time.deltaTime;
			transform.localPosition = new Vector3(ac_returnX.Evaluate(_step), ac_returnY.Evaluate(_step), 0);
			yield return null;
		}
		// Three counts end the mop, which plays a one-shot sound as it leaves.
		if (_count == 3)
		{
			// The finished mop can no longer be grabbed, which would stop it leaving.
			GetComponent<BoxCollider>().enabled = false;
			c_particle.NextPlayer();
			c_aircraftCleaning.NextInstrument();
            C_Audio.f_PlayOneShot(13);
            _step = 1f;
            while (_step > 0)
			{
				_step -= 0.8f * Time.deltaTime;
				transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), -0.38f, -3.1f);
				transform.localScale = new Vector3(ac_scaleDone.Evaluate(_step), ac_scaleDone.Evaluate(_step), 1f);
				yield return null;
			}
			gameObject.SetActive(false);
		}
	}
}
