/*
 * When this object's character controller hits something while canMove is set, seven platforms are
 * released to physics and the hit rigidbody is pushed and has its IceShake turned off.
 */
using UnityEngine;

public class LavaPlatformShake : MonoBehaviour {
	public GameObject[] platform;
	public bool canMove;
	public float weight = 1.0f;

	public void OnControllerColliderHit(ControllerColliderHit hit) {
		if (canMove == true) {
			// platform needs at least seven entries, each with a Rigidbody; clearing isKinematic
			// lets gravity and forces move them.
			platform[0].rigidbody.isKinematic = false;
			platform[1].rigidbody.isKinematic = false;
			platform[2].rigidbody.isKinematic = false;
			platform[3].rigidbody.isKinematic = false;
			platform[4].rigidbody.isKinematic = false;
			platform[5].rigidbody.isKinematic = false;
			platform[6].rigidbody.isKinematic = false;
			if (hit.rigidbody) {
				// Pushes along the inverse contact normal, away from the controller, scaled by
				// weight.
				hit.rigidbody.AddForce(-hit.normal * weight);
				(hit.rigidbody.GetComponent(typeof(IceShake)) as IceShake).enabled = false;
			}
		}
	}
}
