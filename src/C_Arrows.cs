/*
 * Bobs a set of marker arrows above target objects. ActivArrow reparents arrows onto the given
 * objects and starts IEActivArrow, which drives the first twelve arrows' heights from one curve
 * over about a second and then restarts itself. The bob repeats until DiectivArrow stops it and
 * StartGame parks every arrow back on the start parent at its origin.
 */
using UnityEngine;
using System.Collections;

public class C_Arrows : MonoBehaviour {
	[SerializeField] private Transform[] mh_arrow;
	[SerializeField] private GameObject mh_parentStart;
	[SerializeField] private AnimationCurve ac_activ;
	private int _count;
	private float _step;
	
	public void StartGame() {
		for(int a = 0; a < mh_arrow.Length; a++) {
			mh_arrow[a].parent = mh_parentStart.transform;
			mh_arrow[a].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
	}
	
	public void ActivArrow(GameObject[] parrent) {
		_count = parrent.Length;
		
		for(int a = 0; a < _count; a++) {
			// Arrow a follows target a, so the array passed in must be no longer than mh_arrow;
			// arrows past its length keep their current parent.
			mh_arrow[a].parent = parrent[a].transform;
			mh_arrow[a].localPosition = new Vector3(0.0f, 0.5f, mh_arrow[a].localPosition.z);
		}
		
		Restart();
	}
	
	public void ActivArrow(GameObject parrent) {
		// Only arrow 0 is moved here; the others keep their current parent while the coroutine
		// animates all twelve.
		_count = 0;
		
		mh_arrow[0].parent = parrent.transform;
		mh_arrow[0].localPosition = new Vector3(0.0f, 0.5f, mh_arrow[0].localPosition.z);
		
		Restart();
	}
	
	public void DiectivArrow() {
		StopCoroutine("IEActivArrow");
		StartGame();
	}
	
	private void Restart() {
		StopCoroutine("IEActivArrow");
		StartCoroutine("IEActivArrow");
	}
	
	private IEnumerator IEActivArrow() {
		_step = 0.0f;
		while(_step < 1.0f) {
			// The step grows at 1 per second, so one pass of the curve takes about one second at
			// any frame rate.
			_step += 1.0f * Time.deltaTime;
			
			mh_arrow[0].localPosition = new Vector3(0.0f, ac_activ.Evaluate(_step), mh_arrow[0].localPosition.z);
			mh_arrow[1].localPosition = new Vector3(0.0f, ac_activ.Evaluate(_step), mh_arrow[1].localPosition.z);
			mh_arrow[2].localPosition = new Vector3(0.0f, ac_activ.Evaluate(_step), mh_arrow[2].localPosition.z);
			mh_arrow[3].localPosition = new Vector3(0.0f, ac_activ.Evaluate(_step), mh_arrow[3].localPosition.z);
			mh_arrow[4].localPosition = new Vector3(0.0f, ac_activ.Evaluate(_step), mh_arrow[4].localPosition.z);
			mh_arrow[5].localPosition = new Vector3(0.0f, ac_activ.Evaluate(_step), mh_arrow[5].localPosition.z);
			mh_arrow[6].localPosition = new Vector3(0.0f, ac_activ.Evaluate(_step), mh_arrow[6].localPosition.z);
			mh_arrow[7].localPosition = new Vector3(0.0f, ac_activ.Evaluate(_step), mh_arrow[7].localPosition.z);
			mh_arrow[8].localPosition = new Vector3(0.0f, ac_activ.Evaluate(_step), mh_arrow[8].localPosition.z);
			mh_arrow[9].localPosition = new Vector3(0.0f, ac_activ.Evaluate(_step), mh_arrow[9].localPosition.z);
			mh_arrow[10].localPosition = new Vector3(0.0f, ac_activ.Evaluate(_step), mh_arrow[10].localPosition.z);
			mh_arrow[11].localPosition = new Vector3(0.0f, ac_activ.Evaluate(_step), mh_arrow[11].localPosition.z);
			
			yield return null;
		}
		
		Restart();
	}
}
