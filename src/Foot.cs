using UnityEngine;

/// <summary>
/// Plays appropriate particle effects and sound effects when
/// colliding with various objects.  Note that the effects
/// prefabs need to be manually set in the inspector (to
/// prevent circular dependencies).
/// </summary>
[System.Serializable]
[RequireComponent (typeof(AudioSource), typeof(SphereCollider), typeof(Rigidbody))]
public class Foot : MonoBehaviour
{
	// Multiplied by sound effect's volume modifier.
	public float baseFootAudioVolume = 1.0f;
	// Between 0 and 1.  So 0.1 means the resulting pitch
	// will be randomly between 0.9 and 1.1 times the default.
	public float soundEffectPitchRandomness = 0.05f;

	public void OnTriggerEnter (Collider other) {
		// If we have a particle effect, play it.
		CollisionParticleEffect cpe = other.GetComponent(typeof(CollisionParticleEffect)) as CollisionParticleEffect;
		// Objects without a CollisionParticleEffect spawn nothing; the effect appears at the foot,
		// not the surface.
		if (cpe) {
			Instantiate (cpe.effect, transform.position, transform.rotation);
		}
		// If we have a sound effect, play it.
		CollisionSoundEffect cse = other.GetComponent(typeof(CollisionSoundEffect)) as CollisionSoundEffect;
		if (cse) {
			// Reuses the one AudioSource, so a new step cuts off the one still playing.
			audio.clip = cse.audioClip;
			audio.volume = cse.volumeModifier * baseFootAudioVolume;
			// With the default 0.05, pitch lands between 0.95 and 1.05.
			audio.pitch = Random.Range(1-soundEffectPitchRandomness,1+soundEffectPitchRandomness);
			audio.Play();
		}
	}

	
	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor, not during play.
	/// </summary>
	public void Reset () {
		// Make sure that by default, the rigidbody is kinematic,
		// and the collider is a trigger.
		rigidbody.isKinematic = true;
		collider.isTrigger = true;
	}
}
