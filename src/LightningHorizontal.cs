/*
 * Plays this object's audio only while the "Parent"-tagged object is within 30 units horizontally,
 * and stops it otherwise.
 */
using UnityEngine;

public class LightningHorizontal : MonoBehaviour {
	private GameObject apple;

	public void Start() {
		apple = GameObject.FindWithTag("Parent");
	}

	public float distance;

	public void Update() {
		distance = apple.transform.position.x - transform.position.x;
		// Example: the apple at x 10 and this at x 35 give -25, which is inside the range.
		if (distance > -30 && distance < 30) {
			if (audio.isPlaying == false)
				audio.Play();
		} else {
			audio.Stop();
		}
	}
}
