/*
 * Plays a scream near the camera when a "Parent"-tagged object enters, launches it through its
 * DashVampireController, then sends it OnDeath.
 */
using UnityEngine;

public class LavaBounce_Dash : MonoBehaviour {
	public AudioClip appleScream;
	public float jumpHeight = 20.0f;

	public void OnTriggerEnter(Collider col) {
		if (col.tag == "Parent") {
			AudioSource.PlayClipAtPoint(appleScream, Camera.main.transform.position + new Vector3(0, 0, 5));
			(col.GetComponent(typeof(DashVampireController)) as DashVampireController).SuperJump(jumpHeight);
			// DontRequireReceiver means no error is raised if nothing handles OnDeath.
			col.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
		}
	}
}
