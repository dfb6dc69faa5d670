/*
 * Counts the fire points the player touches and, at the sixth, reveals the Key-tagged object in a
 * slow-motion cutaway on the second camera. OnTriggerEnter hides and counts each firePoint, and
 * Update watches for a count of exactly 6.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FireRingProgressionLvl5_6 : MonoBehaviour {

	public int fireCount = 0;
	
	public Camera camera1;
	public Camera camera2;
	
	private GameObject keyParent;
	public GameObject key;

	public AudioClip ding;
	public AudioClip keyDing;

	public bool canSpawn = true;

	public virtual void Awake () {
		keyParent = GameObject.FindWithTag("Key");
		keyParent.SetActiveRecursively(false);
		camera1.enabled = true;
		camera2.enabled = false;
	}

	public virtual void Update () {
		if (fireCount == 6 && canSpawn == true) {
		
			StartCoroutine(SpawnKey());
		}
	}

	public virtual IEnumerator SpawnKey () {
		Time.timeScale = 0.0001f;
		camera1.enabled = false;
		camera2.enabled = true;
		// WaitForSeconds runs on scaled time, so at a timeScale of 0.0001 a wait of 0.5 × 0.0001
		// takes about half a real second; the later wait likewise lasts about two real seconds.
		yield return new WaitForSeconds(0.5f * Time.timeScale);
		keyParent.SetActiveRecursively(true);
		// Speed 1 / 0.0001 = 10000 lets the key spin at normal real-time pace while the rest of
		// the game is nearly frozen.
		key.animation["KeySpin"].speed = 1f/Time.timeScale;
		yield return new WaitForSeconds(2f * Time.timeScale);
		Time.timeScale = 1;
		key.animation["KeySpin"].speed = 1;
		camera1.enabled = true;
		camera2.enabled = false;
		canSpawn = false;
	}

	public virtual void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "firePoint") {
			other.gameObject.SetActiveRecursively(false);
			fireCount++;
			if (fireCount <= 5) {
				audio.PlayOneShot(ding);
			}
			if (fireCount > 5) {
				audio.PlayOneShot(keyDing);
			}
		}
	}
}
