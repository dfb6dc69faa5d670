using UnityEngine;

/// <summary>
/// Attaching this to an object will cause its associated
/// particle effect to be played when a Foot collides with it.
/// </summary>
[System.Serializable]
public class CollisionParticleEffect : MonoBehaviour
{
	public GameObject effect;
}
