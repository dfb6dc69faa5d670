/*
 * Starts a reveal once both boxes have rested in this trigger: a second camera shows the boxes
 * explode and the hidden key appear, then the view returns to the main camera. Awake hides the key
 * and sets the starting camera, OnTriggerStay records each box, and Update starts the sequence.
 */
using UnityEngine;
using System.Collections;

public class NumberedBoxTrigger : MonoBehaviour {
	public GameObject[] boxes;
	private bool inPos1;
	private bool inPos2;
	public GameObject explosion;
	private GameObject key;
	public AudioClip explosionSound;
	public Camera cam2;
	public Camera cam1;
	public bool canPlaySound = true;

	public void Awake() {
		cam2.enabled = false;
		cam1.enabled = true;
		key = GameObject.FindWithTag("Key");
		key.SetActiveRecursively(false);
	}

	public void Update() {
		// The flags are never cleared, so a new SpawnCage starts on each frame until one run sets
		// enabled to false.
		if (inPos1 && inPos2)
			StartCoroutine(SpawnCage());
	}

	public void OnTriggerStay(Collider other) {
		if (other.gameObject == boxes[0]) {
			print("box in place");
			inPos1 = true;
		}
		if (other.gameObject == boxes[1]) {
			print("box 2 in place");
			inPos2 = true;
		}
	}

	public IEnumerator SpawnCage() {
		cam1.enabled = false;
		cam2.enabled = true;
		yield return new WaitForSeconds(1);
		// canPlaySound keeps the explosion sound to a single play across overlapping runs.
		if (audio.isPlaying == false && canPlaySound == true) {
			audio.clip = explosionSound;
			audio.Play();
			canPlaySound = false;
		}
		// Destroyed boxes compare equal to null, so runs that start after the destruction skip
		// this block.
		if (boxes[0] != null && boxes[1] != null) {
			Instantiate(explosion, boxes[0].transform.position, Quaternion.identity);
			Instantiate(explosion, boxes[1].transform.position, Quaternion.identity);
			yield return new WaitForSeconds(0.0001f);
			Destroy(boxes[0]);
			Destroy(boxes[1]);
			yield return new WaitForSeconds(0.5f);
			key.SetActiveRecursively(true);
			yield return new WaitForSeconds(1);
			cam2.enabled = false;
			cam1.enabled = true;
			enabled = false;
		}
	}
}
