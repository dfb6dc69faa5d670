using UnityEngine;
using System.Collections;

/// <summary>
/// Instructs the associated particle emitter (if
/// any) to stop emitting after a certain delay.
/// </summary>
[System.Serializable]
public class StopEmittingAfterDelay : MonoBehaviour
{
	public float delay = 0.1f;

	/// <summary>
	/// Waits delay seconds, then stops new particles; the ones already emitted live out their own
	/// life.
	/// </summary>
	public IEnumerator Main ()
	{
		yield return new WaitForSeconds(delay);
		// Expects a ParticleEmitter on the same object.
		particleEmitter.emit = false;
	}
}
