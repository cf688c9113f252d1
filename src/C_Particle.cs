using UnityEngine;

/// <summary>
/// Particle bursts shared by the stages: one at a point, one when a job is done, one when a stage
/// is done.
/// </summary>
public class C_Particle : MonoBehaviour {
	[SerializeField] private ParticleSystem mh_particle;
	[SerializeField] private ParticleSystem mh_nextPlayer;
	[SerializeField] private ParticleSystem mh_doneLevel;

	/// <summary>
	/// z is added to the depth of pos, so the burst draws in front of (negative) or behind the object.
	/// </summary>
	public void ActivParticle(Vector3 pos, float z) {
		mh_particle.transform.position = new Vector3(pos.x, pos.y, pos.z + z);
		mh_particle.Play();
		C_Audio.f_PlayOneShot(15);
	}

	public void NextPlayer() {
		mh_nextPlayer.Play();
	}

	public void DoneLevel() {
		mh_doneLevel.Play();
	}
}
