using UnityEngine;

/// <summary>
/// Attaching this to an object will cause its associated
/// sound effect clip to play when a Foot collides with it.
/// </summary>
[System.Serializable]
public class CollisionSoundEffect : MonoBehaviour
{
	public AudioClip audioClip;
	/// <summary>
	/// Scaled by the foot's baseFootAudioVolume to give the final volume.
	/// </summary>
	public float volumeModifier = 1.0f;
}
