/*
 * Places a crack at a random preset spot with a random sprite; Clear then animates its x scale
 * along a curve and hides it.
 */
using UnityEngine;
using System.Collections;

public class C_Crack : MonoBehaviour {
	[SerializeField]
	private C_WeldingInstrument c_weldingInstrument;
	public Vector3[] _pos;
	[SerializeField]
	private SpriteRenderer mh_spriteRenderer;
	[SerializeField]
	private Sprite[] ms_sprite;
	[SerializeField]
	private AnimationCurve ac_color;

	public void StartGame () {
		this.transform.localPosition = _pos[Random.Range(0, _pos.Length)];
		mh_spriteRenderer.sprite = ms_sprite[Random.Range(0, ms_sprite.Length)];
	}

	public void Clear () {
		this.StopAllCoroutines ();
		this.StartCoroutine ("IEClear");
	}

	private IEnumerator IEClear () {
		float _step = 0;
		while (_step < 1) {
			// At 0.3 per second the step goes from 0 to 1 in about 3.3 seconds, then the object is
			// deactivated.
			_step += 0.3f * Time.deltaTime;
			this.transform.localScale = new Vector3 (ac_color.Evaluate(_step),1,1);		
			yield return null;
		}
		this.gameObject.SetActive (false);
	}
}
