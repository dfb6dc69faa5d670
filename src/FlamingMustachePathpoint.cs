/*
 * Plays the mustache's jump animation and this point's jump sound when the assigned mustache
 * object enters the trigger.
 */
using UnityEngine;

[System.Serializable]
public class FlamingMustachePathpoint : MonoBehaviour {

	public GameObject mustache;
	
	public AudioClip mustacheJump;

	public virtual void OnTriggerEnter (Collider other) {
		if (other.gameObject == mustache) {
		
			mustache.animation.Play("MustacheJump");
			audio.PlayOneShot(mustacheJump);
		}
	}
}
