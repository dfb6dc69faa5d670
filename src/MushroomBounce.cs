/*
 * When an object carrying a RedController enters, plays a bounce sound and animation here and
 * launches it through SuperJump with jumpHeight.
 */
using UnityEngine;

public class MushroomBounce : MonoBehaviour {
	public float jumpHeight = 5.0f;
	public AudioClip appleBounce;

	public void OnTriggerEnter(Collider col) {
		RedController controller = col.GetComponent(typeof(RedController)) as RedController;
		if (controller != null) {
			AudioSource.PlayClipAtPoint(appleBounce, transform.position);
			// WrapMode.Once makes the bounce animation play a single time per contact.
			animation.wrapMode = WrapMode.Once;
			animation.Play("MushroomBounce");
			controller.SuperJump(jumpHeight);
		}
	}
}
