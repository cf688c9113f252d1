/*
 * Loops a background aircraft across the scene. RandomDirection picks a side and starts
 * SpawnAircraft. SpawnAircraft waits 2.33–5.5 s, plays a sound, eases the plane toward the far
 * side, and after 13 s of flight swaps its sprite and calls RandomDirection again. StopSpawn ends
 * the loop and its sound.
 */
using UnityEngine;
using System.Collections;

public class C_AircraftSpawner: MonoBehaviour {
	[SerializeField] private Transform mh_aircraft;
	[SerializeField] private SpriteRenderer mh_spriteRenderer;
	[SerializeField] private Sprite[] ms_spriteAircraft;
	[SerializeField, Range (0.1f, 1.0f)] private float _speed;
	private float _time;
	private Vector3 _direction;
	private int _randomDirection;
	
	public void StartGame() {
		_time = 0.0f;
		RandomDirection();
	}
	
	private void RandomDirection() {
		StopCoroutine("SpawnAircraft");
		// Integer Random.Range excludes the maximum, so this yields only 0 or 1.
		_randomDirection = Random.Range(0, 2);
		switch(_randomDirection) {
			case 0:
				_direction = new Vector3(-5.0f, 0.0f, -0.3f);
				mh_aircraft.localPosition = new Vector3(3.0f, 0.0f, -0.3f);
				mh_aircraft.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
				break;
			case 1:
				_direction = new Vector3(5.0f, 0.0f, -0.3f);
				mh_aircraft.localPosition = new Vector3(-3.0f, 0.0f, -0.3f);
				mh_aircraft.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				break;
		}
		StartCoroutine("SpawnAircraft");
	}
	
	public void StopSpawn() {
		C_Audio.f_StopOneShotBg();
		StopCoroutine("SpawnAircraft");
	}

	private IEnumerator SpawnAircraft() {
		yield return new WaitForSeconds(Random.Range(2.33f, 5.5f));
		
		C_Audio.f_PlayOneShotBg(16, 0.34f);
		while(true) {
			_time += Time.deltaTime;
			// Lerp covers a fixed fraction of the remaining gap each frame, so the plane slows as
			// it nears the target; e.g. speed 0.5 at 0.02 s per frame moves 1% of the distance.
			mh_aircraft.localPosition = Vector3.Lerp(mh_aircraft.localPosition, _direction,
				_speed * Time.deltaTime);
			
			if(_time > 13.0f) {
				mh_spriteRenderer.sprite = ms_spriteAircraft[Random.Range(0, ms_spriteAircraft.Length)];
				_time = 0.0f;
				C_Audio.f_StopOneShotBg();
				RandomDirection();
				break;
			}
			yield return null;
		}
	}
}
