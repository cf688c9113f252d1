/*
 * Slides four icons in and out along x. StartGame resets the border and places each icon at its
 * start position. ActivIcons plays a pop sound and drives each icon's x from its own curve as the
 * step rises from 0 to 1, and DiectivIcons runs the same curves back from 1 to 0. Both stop all
 * coroutines first, so a new slide cancels one in progress.
 */
using UnityEngine;
using System.Collections;

public class C_IconMoved : MonoBehaviour {
	[SerializeField] private C_BorderAuto c_borderAuto;
	[SerializeField] private Transform[] mh_icon;
	[SerializeField] private AnimationCurve[] ac_icon;
	[SerializeField, Range(0.0f, 2.0f)] private float _speed;
	public Vector3[] startPos;
	private float _step;
	
	public void StartGame() {
		c_borderAuto.StartGame();
		mh_icon[0].localPosition = startPos[0];
		mh_icon[1].localPosition = startPos[1];
		mh_icon[2].localPosition = startPos[2];
		mh_icon[3].localPosition = startPos[3];
	}
	
	public void ActivIcons() {
		StopAllCoroutines();
		StartCoroutine("IEActivIcons");
	}
	
	private IEnumerator IEActivIcons() {
		C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
		_step = 0.0f;
		while(_step < 1.0f) {
			// At speed 2 a slide lasts about 0.5 s; at speed 0 the step never changes, so the loop
			// keeps running until stopped.
			_step += _speed * Time.deltaTime;
			// The y value comes from startPos and z is set to 0, whatever z startPos holds.
			mh_icon[0].localPosition = new Vector3(ac_icon[0].Evaluate(_step), startPos[0].y, 0.0f);
			mh_icon[1].localPosition = new Vector3(ac_icon[1].Evaluate(_step), startPos[1].y, 0.0f);
			mh_icon[2].localPosition = new Vector3(ac_icon[2].Evaluate(_step), startPos[2].y, 0.0f);
			mh_icon[3].localPosition = new Vector3(ac_icon[3].Evaluate(_step), startPos[3].y, 0.0f);
			yield return null;
		}
	}
	
	public void DiectivIcons() {
		StopAllCoroutines();
		StartCoroutine("IEDiectivIcons");
	}
	
	private IEnumerator IEDiectivIcons() {
		C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
		_step = 1.0f;
		while(_step > 0.0f) {
			_step -= _speed * Time.deltaTime;
			mh_icon[0].localPosition = new Vector3(ac_icon[0].Evaluate(_step), startPos[0].y, 0.0f);
			mh_icon[1].localPosition = new Vector3(ac_icon[1].Evaluate(_step), startPos[1].y, 0.0f);
			mh_icon[2].localPosition = new Vector3(ac_icon[2].Evaluate(_step), startPos[2].y, 0.0f);
			mh_icon[3].localPosition = new Vector3(ac_icon[3].Evaluate(_step), startPos[3].y, 0.0f);
			yield return null;
		}
	}
}
