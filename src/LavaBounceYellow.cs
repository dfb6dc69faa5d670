/*
 * Plays a scream near the camera when a "Parent"-tagged object enters, launches it through its
 * PlatformerController, then sends it OnDeath.
 */
using UnityEngine;

public class LavaBounceYellow : MonoBehaviour {
	public AudioClip appleScream;
	public float jumpHeight = 20.0f;

	public void OnTriggerEnter(Collider col) {
		if (col.tag == "Parent") {
			// The clip plays five units along world z from the main camera, so its loudness does
			// not depend on where the hit happens.
			AudioSource.PlayClipAtPoint(appleScream, Camera.main.transform.position + new Vector3(0, 0, 5));
			(col.GetComponent(typeof(PlatformerController)) as PlatformerController).SuperJump(jumpHeight);
			col.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
		}
	}
}
