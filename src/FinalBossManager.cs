/*
 * Drives the final boss fight's hits and its victory sequence. Start plays a laugh, a witch laugh
 * and a fly sound in turn, each waiting out the previous clip's length. Whenever both readyToHit
 * flags are set, Update starts HitWitches, which turns on the electricity and makes both witches
 * solid and hittable; canDeactivate turns the electricity off again. Once hitCount reaches 3,
 * GameWon runs a timed ending that launches the witches, makes the king jump, plays the defeat
 * sound, blows up the cauldron and cage and deactivates this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FinalBossManager : MonoBehaviour {

	public bool readyToHit1;
	public bool readyToHit2;

	public GameObject electricity;

	public int hitCount = 0;

	public AudioClip bossDefeated;
	public GameObject gameMusic;
	public GameObject witch1;
	public GameObject witch2;

	public bool canDeactivate;
	private bool isWon;

	public Transform point1b;
	public Transform point2b;

	public GameObject animatedLumbricus;
	private GameObject apple;

	public AudioClip lumbricusLaugh;
	public AudioClip witchLaugh;
	public AudioClip witchFly;
	public bool canJump = true;
	public AudioClip jump;
	public AudioClip lumbricusDefeated;

	public GameObject greenApple;
	public GameObject cage;
	public GameObject greenExplosion;
	public GameObject cauldron;

	public bool canPlayElectricity = true;
	public AudioClip electricSound;

	public virtual IEnumerator Start () {
		// The Parent-tagged object carries the Boss5UI and the AudioSource that GameWon uses for
		// the defeat sound.
		apple = GameObject.FindWithTag("Parent");
		animatedLumbricus.animation["KingJump"].wrapMode = WrapMode.Once;
		electricity.SetActiveRecursively(false);
		audio.PlayOneShot(lumbricusLaugh);
		yield return new WaitForSeconds(lumbricusLaugh.length);
		audio.PlayOneShot(witchLaugh);
		yield return new WaitForSeconds(witchLaugh.length);
		audio.PlayOneShot(witchFly);
		

	}

	public virtual void Update () {

		if (readyToHit1 && readyToHit2) {

			StartCoroutine(HitWitches());
		}

		if (hitCount >= 3 && !isWon) {
		
			// isWon starts GameWon once, though nothing here resets hitCount.
			isWon = true;
			StartCoroutine(GameWon());
		}

		// While canDeactivate stays true, the electricity is forced off every frame and the sound
		// is re-armed for the next activation.
		if (canDeactivate) {

			electricity.SetActiveRecursively(false);

			canPlayElectricity = true;

		}

	}

	public virtual IEnumerator HitWitches () {
		// canPlayElectricity limits the sound to one play per activation, and volume drops to 0.25
		// until the wait below ends.
		if (canPlayElectricity) {
			audio.PlayOneShot(electricSound);
			canPlayElectricity = false;
			audio.volume = 0.25f;
		}
		
		
		canDeactivate = false;
		witch1.collider.isTrigger = false;
		witch2.collider.isTrigger = false;
		((Witch1_Movement)witch1.GetComponent(typeof(Witch1_Movement))).canGetHit = true;
		((Witch2_Movement)witch2.GetComponent(typeof(Witch2_Movement))).canGetHit = true;
		electricity.SetActiveRecursively(true);

		// Both flags are cleared before the first yield, so Update starts this coroutine only once
		// for each pair of signals.
		readyToHit1 = false;
		readyToHit2 = false;
		
		yield return new WaitForSeconds(electricSound.length);
		// Volume goes back to 1 after the clip's length even when the sound was skipped.
		audio.volume = 1;
	}

	public virtual IEnumerator GameWon () {
		witch1.rigidbody.AddForce(Vector3.up * 2000);
		witch2.rigidbody.AddForce(Vector3.up * 2000);

		yield return new WaitForSeconds(2);
		((Boss5UI)apple.GetComponent(typeof(Boss5UI))).pauseEnd = true;
		yield return new WaitForSeconds(0.1f);
		animatedLumbricus.animation.Play("KingJump");
		if (canJump) {
			audio.PlayOneShot(jump);
			canJump = false;
		}
		
		witch1.SetActiveRecursively(false);
		witch2.SetActiveRecursively(false);

		yield return new WaitForSeconds(1);
		rigidbody.AddForce(Vector3.up * 2000);
		yield return new WaitForSeconds(1);
		gameMusic.active = false;
		apple.audio.PlayOneShot(bossDefeated);
		apple.audio.volume = 0.5f;
		greenApple.rigidbody.AddForce(Vector3.up * 1500);
		greenApple.rigidbody.AddForce(Vector3.back * 200);
		Instantiate(greenExplosion, greenApple.transform.position, greenExplosion.transform.rotation);
		Instantiate(greenExplosion, cauldron.transform.position, greenExplosion.transform.rotation);
		cauldron.SetActiveRecursively(false);
		cage.SetActiveRecursively(false);
		// Deactivating this object also stops its coroutines, so this has to be the last step.
		gameObject.SetActiveRecursively(false);
		
	}
}
