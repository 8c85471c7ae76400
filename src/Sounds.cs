using UnityEngine;

public class Sounds : MonoBehaviour {

	public AudioClip jump;
	public AudioClip wave;
	public AudioClip land;
	public AudioClip hit;
	public AudioClip grunt;

	public AudioSource source {
		get { return GetComponent<AudioSource>(); }
	}

	public void JumpAudio () {
		source.PlayOneShot (jump);
	}

	public void WaveAudio () {
		source.PlayOneShot (wave);
	}

	public void LandAudio () {
		source.PlayOneShot (land);
	}

	// Louder for a harder impact: full volume at 20 m/s.
	public void HitAudio (Collision col) {
		source.PlayOneShot (hit, Mathf.Clamp01 (col.relativeVelocity.magnitude / 20.0f));
	}

	// Only hits above 9 m/s grunt; full volume at 30 m/s.
	public void GruntAudio (Collision col) {
		source.PlayOneShot (grunt, Mathf.Clamp01 (col.relativeVelocity.magnitude / 30.0f));
	}
}
