/*
 * Lets a character collect a key and open a cage when its CharacterController runs into tagged
 * objects. Awake gathers the tagged scene objects and starts the separate animatedKey spinning.
 * Every controller hit runs as a coroutine whose red and pink flags pick the branch. In each
 * branch a Key hit marks keyCollected and disables PinkController and RedPinkAnimation for about
 * two seconds while the key rides above the character. A cageCollider hit with the key held
 * deactivates the cage, and a Finish hit disables EnemyDestroyPlayer_Pink.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class KeyCage_Pink : MonoBehaviour {
    GameObject cage;
    /// <summary>
    /// Only a cage hit while this is true opens the cage, and opening it resets the flag.
    /// </summary>
    bool keyCollected = false;
    CharacterController controller;
    GameObject redapple;
    GameObject pinkapple;
    public Transform cam;
    public GameObject animatedKey;
    GameObject appleParent;
    /// <summary>
    /// red and pink are both tested on every hit; if both are true the two branches run one after
    /// the other.
    /// </summary>
    public bool red = true;
    public bool pink = false;
    public AudioClip keySound;
    public AudioClip bashka;
    public AudioClip pinkLaugh;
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
        // Once keeps KeyCollect from looping after each pickup.
        redapple.animation["KeyCollect"].wrapMode = WrapMode.Once;
	keyRing = GameObject.FindWithTag ("keyRing");
    }

    public void Update ()
    {

    }

    /// <summary>
    /// Hits arrive while the controller moves, so several of these coroutines may run at the same
    /// time.
    /// </summary>
    public IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
    {
	if(red){// for RED pinkcar police
		if(hit.gameObject.tag == "Key")
		{ 
			// turn off the ring behind the key
			if(keyRing != null) keyRing.SetActiveRecursively(false);
			keyCollected = true;
			// The sound plays at a point 10 units along world z from the camera.
			AudioSource.PlayClipAtPoint(keySound, Camera.main.transform.position + new Vector3(0, 0, 10));
			audio.PlayOneShot(bashka);
			transform.LookAt(cam);
			(GetComponent(typeof(PinkController)) as PinkController).enabled = false;
			(GetComponent(typeof(RedPinkAnimation)) as RedPinkAnimation).enabled = false;
			// CollectKeyAnimation
			redapple.animation.Play("KeyCollect");
			hit.gameObject.transform.parent = appleParent.transform;
			hit.gameObject.transform.position = redapple.transform.position + (new Vector3(0,3,0));
			animatedKey.animation.Rewind("KeySpin"); yield return new WaitForSeconds(0.01f);
			animatedKey.animation.Stop("KeySpin");
			// The total pause is 0.01 s plus this 2 s; only then do the scripts come back and the
			// touched key is hidden.
			yield return new WaitForSeconds(2f);
			(GetComponent(typeof(PinkController)) as PinkController).enabled = true;
			(GetComponent(typeof(RedPinkAnimation)) as RedPinkAnimation).enabled = true;
			hit.gameObject.SetActiveRecursively(false);
		}
		
		if((hit.gameObject.tag == "cageCollider")  && keyCollected)
		{
			Physics.IgnoreCollision(hit.collider, collider);
			AudioSource.PlayClipAtPoint(cageOpen, Camera.main.transform.position + new Vector3(0, 0, 5));
			// Deactivating the cage hierarchy hides it and takes its colliders out of play.
			cage.SetActiveRecursively(false);
			yield return new WaitForSeconds(0.25f);
			// Passing false restores collisions between this controller and the cage collider
			// after the 0.25 s wait.
			Physics.IgnoreCollision(hit.collider, collider, false);
			keyCollected = false;
			AudioSource.PlayClipAtPoint(greenWoohoo, Camera.main.transform.position + new Vector3(0, 0, 10));
		}
		if(hit.gameObject.tag == "Finish")(GetComponent(typeof(EnemyDestroyPlayer_Pink)) as EnemyDestroyPlayer_Pink).enabled = false;
	}
	
	if(pink){//for pinkcar pinkcar policemen
		// Player2 is looked up on each hit and must exist for a Key hit in this branch.
		pinkapple = GameObject.FindWithTag("Player2");
			if(hit.gameObject.tag == "Key")
		{ 
			// turn off the ring behind the key
			if(keyRing != null) keyRing.SetActiveRecursively(false);
			keyCollected = true;
			AudioSource.PlayClipAtPoint(keySound, Camera.main.transform.position + new Vector3(0, 0, 10));
			audio.PlayOneShot(pinkLaugh);
			transform.LookAt(cam);
			(GetComponent(typeof(PinkController)) as PinkController).enabled = false;
			(GetComponent(typeof(RedPinkAnimation)) as RedPinkAnimation).enabled = false;
			// CollectKeyAnimation
			pinkapple.animation.Play("KeyCollect");
			hit.gameObject.transform.parent = appleParent.transform;
			hit.gameObject.transform.position = pinkapple.transform.position + (new Vector3(0,3,0));
			animatedKey.animation.Rewind("KeySpin"); yield return new WaitForSeconds(0.01f);
			animatedKey.animation.Stop("KeySpin");
			yield return new WaitForSeconds(2.0f);
			(GetComponent(typeof(PinkController)) as PinkController).enabled = true;
			(GetComponent(typeof(RedPinkAnimation)) as RedPinkAnimation).enabled = true;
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
		if(hit.gameObject.tag == "Finish")(GetComponent(typeof(EnemyDestroyPlayer_Pink)) as EnemyDestroyPlayer_Pink).enabled = false;
	}
    }
}
