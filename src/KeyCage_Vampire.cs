/*
 * Drives a character's key pickup and cage opening from its CharacterController's hits, in a red
 * branch and a vampire branch picked by flags. Awake finds the tagged scene objects and starts the
 * shown key spinning, and each hit then runs as a coroutine. A Key hit sets keyCollected and
 * pauses VampireController and RedVampireAnimation while the key is carried above the character. A
 * cageCollider hit with the key held deactivates the cage, and a Finish hit disables
 * EnemyDestroyPlayer_Vampire. The vampire branch plays BloodCollect on Player2 instead of
 * KeyCollect.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class KeyCage_Vampire : MonoBehaviour {
    GameObject cage;
    /// <summary>
    /// True from a key pickup until the next cage opening; cage hits while it is false are ignored.
    /// </summary>
    bool keyCollected = false;
    CharacterController controller;
    GameObject redapple;
    GameObject vampireapple;
    public Transform cam;
    public GameObject animatedKey;
    GameObject appleParent;
    public bool red = true;
    /// <summary>
    /// Independent of red: if both are true, the red branch runs to its end and then the vampire
    /// branch runs.
    /// </summary>
    public bool vampire = false;
    public AudioClip keySound;
    public AudioClip bashka;
    public AudioClip vampireCollect;
    public AudioClip cageOpen;
    public AudioClip greenWoohoo;
    GameObject keyRing;

    ///spin the key regardless
    public void Awake ()
    {

        appleParent = GameObject.FindWithTag("Parent");
        animatedKey.animation.Play("KeySpin");
        controller = GetComponent(typeof(CharacterController)) as CharacterController;
        cage = GameObject.FindWithTag("Cage");
        redapple = GameObject.FindWithTag("Player");
        redapple.animation["KeyCollect"].wrapMode = WrapMode.Once;
	keyRing = GameObject.FindWithTag ("keyRing");
    }

    public void Update ()
    {

    }

    public IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
    {
	if(red){// for RED VAMPIREmobile vamp
		if(hit.gameObject.tag == "Key")
		{ 
			// turn off the ring behind the key
			if(keyRing != null) keyRing.SetActiveRecursively(false);
			keyCollected = true;
			// Played at a point 10 units along world z from the camera position.
			AudioSource.PlayClipAtPoint(keySound, Camera.main.transform.position + new Vector3(0, 0, 10));
			audio.PlayOneShot(bashka);
			transform.LookAt(cam);
			(GetComponent(typeof(VampireController)) as VampireController).enabled = false;
			(GetComponent(typeof(RedVampireAnimation)) as RedVampireAnimation).enabled = false;
			// CollectKeyAnimation
			redapple.animation.Play("KeyCollect");
			hit.gameObject.transform.parent = appleParent.transform;
			// The key lands 3 units above the character, so (0,0,5) gives (0,3,5).
			hit.gameObject.transform.position = redapple.transform.position + (new Vector3(0,3,0));
			animatedKey.animation.Rewind("KeySpin"); yield return new WaitForSeconds(0.01f);
			animatedKey.animation.Stop("KeySpin");
			// After 0.01 s plus 2 s the scripts come back and the touched key is hidden.
			yield return new WaitForSeconds(2f);
			(GetComponent(typeof(VampireController)) as VampireController).enabled = true;
			(GetComponent(typeof(RedVampireAnimation)) as RedVampireAnimation).enabled = true;
			hit.gameObject.SetActiveRecursively(false);
		}
		
		if((hit.gameObject.tag == "cageCollider")  && keyCollected)
		{
			Physics.IgnoreCollision(hit.collider, collider);
			AudioSource.PlayClipAtPoint(cageOpen, Camera.main.transform.position + new Vector3(0, 0, 5));
			cage.SetActiveRecursively(false);
			yield return new WaitForSeconds(0.25f);
			Physics.IgnoreCollision(hit.collider, collider, false);
			keyCollected = false;
			AudioSource.PlayClipAtPoint(greenWoohoo, Camera.main.transform.position + new Vector3(0, 0, 10));
		}
		if(hit.gameObject.tag == "Finish")(GetComponent(typeof(EnemyDestroyPlayer_Vampire)) as EnemyDestroyPlayer_Vampire).enabled = false;
	}
	
	if(vampire){//for Vampiremobile vampmobiles
		vampireapple = GameObject.FindWithTag("Player2");
			if(hit.gameObject.tag == "Key")
		{ 
			// turn off the ring behind the key
			if(keyRing != null) keyRing.SetActiveRecursively(false);
			keyCollected = true;
			AudioSource.PlayClipAtPoint(keySound, Camera.main.transform.position + new Vector3(0, 0, 10));
			audio.PlayOneShot(vampireCollect);
			transform.LookAt(cam);
			// Loop keeps BloodCollect repeating through the wait below instead of ending after one
			// pass.
			vampireapple.animation["BloodCollect"].wrapMode = WrapMode.Loop;
			vampireapple.animation.Play("BloodCollect");
			(GetComponent(typeof(VampireController)) as VampireController).enabled = false;
			(GetComponent(typeof(RedVampireAnimation)) as RedVampireAnimation).enabled = false;
			// CollectKeyAnimation
			hit.gameObject.transform.parent = appleParent.transform;
			hit.gameObject.transform.position = vampireapple.transform.position + (new Vector3(0,3,0));
			animatedKey.animation.Rewind("KeySpin"); yield return new WaitForSeconds(0.01f);
			animatedKey.animation.Stop("KeySpin");
			// 1.99 s plus the 0.01 s above makes the same 2 s pause as the red branch.
			yield return new WaitForSeconds(1.99f);
		    // Switching back to Once stops BloodCollect from looping on.
		    vampireapple.animation["BloodCollect"].wrapMode = WrapMode.Once;	
			(GetComponent(typeof(VampireController)) as VampireController).enabled = true;
			(GetComponent(typeof(RedVampireAnimation)) as RedVampireAnimation).enabled = true;
			hit.gameObject.SetActiveRecursively(false);
		}
		
		if((hit.gameObject.tag == "cageCollider")  && keyCollected)
		{
			// Collisions with the cage collider are off during the 0.25 s wait and restored after
			// it.
			Physics.IgnoreCollision(hit.collider, collider);
			AudioSource.PlayClipAtPoint(cageOpen, Camera.main.transform.position + new Vector3(0, 0, 5));
			cage.SetActiveRecursively(false);
			yield return new WaitForSeconds(0.25f);
			Physics.IgnoreCollision(hit.collider, collider, false);
			// Clearing the flag means another key is needed before the next cage opens.
			keyCollected = false;
			AudioSource.PlayClipAtPoint(greenWoohoo, Camera.main.transform.position + new Vector3(0, 0, 10));
		}
		// A Finish hit turns off EnemyDestroyPlayer_Vampire on this same GameObject.
		if(hit.gameObject.tag == "Finish") (GetComponent(typeof(EnemyDestroyPlayer_Vampire)) as EnemyDestroyPlayer_Vampire).enabled = false;
	}
    }
}
