/*
 * Plays this object's audio only while the "Parent"-tagged object is within 20 units vertically,
 * and stops it otherwise.
 */
using UnityEngine;

public class LightningVertical : MonoBehaviour {
	private GameObject apple;

	public void Start() {
		apple = GameObject.FindWithTag("Parent");
	}

	public float distance;

	public void Update() {
		distance = apple.transform.position.y - transform.position.y;
		// The distance is signed, so an apple 25 units below gives -25, which is out of range.
		if (distance > -20 && distance < 20) {
			if (audio.isPlaying == false)
				audio.Play();
		} else {
			audio.Stop();
		}
	}
}
