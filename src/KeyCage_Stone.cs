/*
 * Handles key pickup and cage opening for a character driven by StoneController, reacting to its
 * CharacterController's hits on tagged objects. Awake finds the tagged scene objects and starts
 * the shown key spinning. Each hit runs as a coroutine through the red branch, the stone branch,
 * or both. A Key hit sets keyCollected and pauses StoneController and RedStoneAnimation for about
 * two seconds. A cageCollider hit with the key held deactivates the cage, and a Finish hit
 * disables EnemyDestroyPlayer_Stone. Unlike the cage sounds, the key sounds play through this
 * object's own AudioSource.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class KeyCage_Stone : MonoBehaviour {
    GameObject cage;
    /// <summary>
    /// Links the two hit kinds: a Key hit sets it, and a cage hit needs it and clears it.
    /// </summary>
    bool keyCollected = false;
    CharacterController controller;
    GameObject redapple;
    GameObject stoneapple;
    public Transform cam;
    public GameObject animatedKey;
    GameObject appleParent;
    public bool red = true;
    public bool stone = false;
    public AudioClip keySound;
    public AudioClip bashka;
    public AudioClip stoneBashka;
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
        // Only the Player object's KeyCollect is set to play once here; Player2 is not set up in
        // Awake.
        redapple.animation["KeyCollect"].wrapMode = WrapMode.Once;
	keyRing = GameObject.FindWithTag ("keyRing");
    }

    public void Update ()
    {

    }

    public IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
    {
	if(red){// for RED stone police
		if(hit.gameObject.tag == "Key")
		{ 
			// turn off the ring behind the key
			if(keyRing != null) keyRing.SetActiveRecursively(false);
			keyCollected = true;
			// keySound and bashka both go through this object's AudioSource, so they can overlap.
			audio.PlayOneShot(keySound);
			audio.PlayOneShot(bashka);
			// Turns the character to face the cam Transform while it holds the key.
			transform.LookAt(cam);
			(GetComponent(typeof(StoneController)) as StoneController).enabled = false;
			(GetComponent(typeof(RedStoneAnimation)) as RedStoneAnimation).enabled = false;
			// CollectKeyAnimation
			redapple.animation.Play("KeyCollect");
			hit.gameObject.transform.parent = appleParent.transform;
			// The key is held 3 units above the character, for example moving from (2,1,0) to
			// (2,4,0).
			hit.gameObject.transform.position = redapple.transform.position + (new Vector3(0,3,0));
			animatedKey.animation.Rewind("KeySpin"); yield return new WaitForSeconds(0.01f);
			animatedKey.animation.Stop("KeySpin");
			yield return new WaitForSeconds(2f);
			(GetComponent(typeof(StoneController)) as StoneController).enabled = true;
			(GetComponent(typeof(RedStoneAnimation)) as RedStoneAnimation).enabled = true;
			hit.gameObject.SetActiveRecursively(false);
		}
		
		if((hit.gameObject.tag == "cageCollider")  && keyCollected)
		{
			Physics.IgnoreCollision(hit.collider, collider);
			AudioSource.PlayClipAtPoint(cageOpen, Camera.main.transform.position + new Vector3(0, 0, 5));
			cage.SetActiveRecursively(false);
			// The cage collider is ignored only during this 0.25 s wait.
			yield return new WaitForSeconds(0.25f);
			Physics.IgnoreCollision(hit.collider, collider, false);
			keyCollected = false;
			AudioSource.PlayClipAtPoint(greenWoohoo, Camera.main.transform.position + new Vector3(0, 0, 10));
		}
		if(hit.gameObject.tag == "Finish")(GetComponent(typeof(EnemyDestroyPlayer_Stone)) as EnemyDestroyPlayer_Stone).enabled = false;
	}
	
	if(stone){//for Stone policemen
		// keyRing is searched for again on each stone hit, so it can be null once nothing active
		// carries that tag.
		keyRing = GameObject.FindWithTag ("keyRing");
		// Player2 is looked up per hit and is needed for the KeyCollect animation below.
		stoneapple = GameObject.FindWithTag("Player2");
			if(hit.gameObject.tag == "Key")
		{ 
			// turn off the ring behind the key
			if(keyRing != null)	keyRing.SetActiveRecursively(false);
			keyCollected = true;
			audio.PlayOneShot(keySound);
			audio.PlayOneShot(stoneBashka);
			transform.LookAt(cam);
			(GetComponent(typeof(StoneController)) as StoneController).enabled = false;
			(GetComponent(typeof(RedStoneAnimation)) as RedStoneAnimation).enabled = false;
			// CollectKeyAnimation
			stoneapple.animation.Play("KeyCollect");
			hit.gameObject.transform.parent = appleParent.transform;
			hit.gameObject.transform.position = stoneapple.transform.position + (new Vector3(0,3,0));
			animatedKey.animation.Rewind("KeySpin"); yield return new WaitForSeconds(0.01f);
			animatedKey.animation.Stop("KeySpin");
			yield return new WaitForSeconds(2.0f);
			(GetComponent(typeof(StoneController)) as StoneController).enabled = true;
			(GetComponent(typeof(RedStoneAnimation)) as RedStoneAnimation).enabled = true;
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
		if(hit.gameObject.tag == "Finish")(GetComponent(typeof(EnemyDestroyPlayer_Stone)) as EnemyDestroyPlayer_Stone).enabled = false;
	}
    }
}
