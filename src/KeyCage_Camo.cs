/*
 * Runs a character's key pickup and cage opening from its CharacterController's hits on tagged
 * objects. Awake finds the shared scene objects by tag and starts the shown key spinning. Each hit
 * then runs as a coroutine, and the red and camo flags choose whose animation plays. A Key hit
 * sets keyCollected and disables CamoController and RedCamoAnimation for about two seconds. A
 * later cageCollider hit spends that flag to deactivate the cage, and a Finish hit disables
 * EnemyDestroyPlayer_Camo here.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class KeyCage_Camo : MonoBehaviour {
    GameObject cage;
    /// <summary>
    /// Set by a key pickup and cleared when a cage opens, so each key opens one cage.
    /// </summary>
    bool keyCollected = false;
    CharacterController controller;
    GameObject redapple;
    GameObject camoapple;
    public Transform cam;
    public GameObject animatedKey;
    GameObject appleParent;
    public bool red = true;
    /// <summary>
    /// Checked apart from red, so with both true the red branch and its waits run first, then this
    /// one.
    /// </summary>
    public bool camo = false;
    public AudioClip keySound;
    public AudioClip bashka;
    public AudioClip camoBashka;
    public AudioClip cageOpen;
    public AudioClip greenWoohoo;
    GameObject keyRing;

    ///spin the key regardless
    public void Awake ()
    {
        // Tag lookups run once here, so the Parent, Cage, Player and keyRing objects must already
        // exist when this component wakes.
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

    /// <summary>
    /// Returning IEnumerator makes each hit a coroutine, so a new hit can start while an earlier
    /// run is still waiting.
    /// </summary>
    public IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
    {
	if(red){// for RED CAMO policeman
		if(hit.gameObject.tag == "Key")
		{ 
			// turn off the ring behind the key
			if(keyRing != null) keyRing.SetActiveRecursively(false);
			keyCollected = true;
			// Plays at a point 10 units along world z from the camera, not at the character.
			AudioSource.PlayClipAtPoint(keySound, Camera.main.transform.position + new Vector3(0, 0, 10));
			audio.PlayOneShot(bashka);
			transform.LookAt(cam);
			(GetComponent(typeof(CamoController)) as CamoController).enabled = false;
			(GetComponent(typeof(RedCamoAnimation)) as RedCamoAnimation).enabled = false;
			// CollectKeyAnimation
			redapple.animation.Play("KeyCollect");
			hit.gameObject.transform.parent = appleParent.transform;
			// Places the key 3 units above the character, so a character at (4,0,7) gets it at
			// (4,3,7).
			hit.gameObject.transform.position = redapple.transform.position + (new Vector3(0,3,0));
			// Rewind, a 0.01 s wait and then Stop leave the spin halted at its start.
			animatedKey.animation.Rewind("KeySpin"); yield return new WaitForSeconds(0.01f);
			animatedKey.animation.Stop("KeySpin");
			yield return new WaitForSeconds(2f);
			(GetComponent(typeof(CamoController)) as CamoController).enabled = true;
			(GetComponent(typeof(RedCamoAnimation)) as RedCamoAnimation).enabled = true;
			hit.gameObject.SetActiveRecursively(false);
		}
		
		if((hit.gameObject.tag == "cageCollider")  && keyCollected)
		{
			// This controller ignores the cage collider for the 0.25 s wait below, then collides
			// with it again.
			Physics.IgnoreCollision(hit.collider, collider);
			AudioSource.PlayClipAtPoint(cageOpen, Camera.main.transform.position + new Vector3(0, 0, 5));
			cage.SetActiveRecursively(false);
			yield return new WaitForSeconds(0.25f);
			Physics.IgnoreCollision(hit.collider, collider, false);
			keyCollected = false;
			AudioSource.PlayClipAtPoint(greenWoohoo, Camera.main.transform.position + new Vector3(0, 0, 10));
		}
		if(hit.gameObject.tag == "Finish")(GetComponent(typeof(EnemyDestroyPlayer_Camo)) as EnemyDestroyPlayer_Camo).enabled = false;
	}
	
	if(camo){//for black & white camo cops
		// Looked up again on every hit in this branch.
		camoapple = GameObject.FindWithTag("Player2");
			if(hit.gameObject.tag == "Key")
		{ 
			// turn off the ring behind the key
			if(keyRing != null) keyRing.SetActiveRecursively(false);
			keyCollected = true;
			AudioSource.PlayClipAtPoint(keySound, Camera.main.transform.position + new Vector3(0, 0, 10));
			audio.PlayOneShot(camoBashka);
			transform.LookAt(cam);
			(GetComponent(typeof(CamoController)) as CamoController).enabled = false;
			(GetComponent(typeof(RedCamoAnimation)) as RedCamoAnimation).enabled = false;
			// CollectKeyAnimation
			camoapple.animation.Play("KeyCollect");
			hit.gameObject.transform.parent = appleParent.transform;
			hit.gameObject.transform.position = camoapple.transform.position + (new Vector3(0,3,0));
			animatedKey.animation.Rewind("KeySpin"); yield return new WaitForSeconds(0.01f);
			animatedKey.animation.Stop("KeySpin");
			yield return new WaitForSeconds(2.0f);
			(GetComponent(typeof(CamoController)) as CamoController).enabled = true;
			(GetComponent(typeof(RedCamoAnimation)) as RedCamoAnimation).enabled = true;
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
		if(hit.gameObject.tag == "Finish")(GetComponent(typeof(EnemyDestroyPlayer_Camo)) as EnemyDestroyPlayer_Camo).enabled = false;
	}
    }
}
