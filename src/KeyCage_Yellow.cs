/*
 * Drives a platformer character's key-and-cage sequence through Unity's controller collision
 * callback. Awake caches tagged scene objects and starts the key's spin animation. Touching a
 * "Key" freezes player control for two seconds while a pickup animation plays and the key is
 * carried above the character, then sets keyCollected. Touching "cageCollider" with that flag set
 * hides the cage and clears the flag. The public red and yellow flags pick which character's
 * objects are used, and both branches run if both are true.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] 
public class KeyCage_Yellow : MonoBehaviour {
	
	private GameObject cage;
	/// <summary>
	/// Set by a key pickup, required before the cage opens, and cleared once the cage is gone, so
	/// each key opens one cage.
	/// </summary>
	private bool keyCollected;
	private CharacterController controller;
	private GameObject redapple;
	private GameObject yellowapple;
	public bool red = true;
	public bool yellow = false;
	public Transform cam;
	public GameObject animatedKey;
	public AudioClip keySound;
	public AudioClip bashka;
	public AudioClip cageOpen;
	public AudioClip hoorah;
	GameObject appleParent;
	GameObject keyRing;
	
	
	public void Awake () {
		appleParent = GameObject.FindWithTag("Parent");
		animatedKey.animation.Play("KeySpin");
		
		controller = (CharacterController)GetComponent(typeof(CharacterController));	
		cage = GameObject.FindWithTag("Cage");
		
		redapple = GameObject.FindWithTag("Player");
		// Once makes the pickup animation play a single time rather than looping.
		redapple.animation["KeyCollect"].wrapMode = WrapMode.Once;
		
		keyRing = GameObject.FindWithTag("keyRing");
		
		
	}
	
	public void Update () {
		
		
	}
	
	/// <summary>
	/// Because this returns IEnumerator, Unity runs it as a coroutine, so each hit starts its own
	/// copy and the waits below do not stall the frame.
	/// </summary>
	public IEnumerator OnControllerColliderHit(ControllerColliderHit hit){
		
	
		if(red){
			
				if(hit.gameObject.tag == "Key") {
				
					if(keyRing != null) keyRing.SetActiveRecursively(false);
				keyCollected = true;
				AudioSource.PlayClipAtPoint(keySound, Camera.main.transform.position + new Vector3(0, 0, 10));
				audio.PlayOneShot(bashka);
				// Movement and animation scripts stay off for the two-second pickup, then are
				// turned back on after the wait below.
				transform.LookAt(cam);
				((PlatformerController)GetComponent(typeof(PlatformerController))).enabled = false ;
				((RedYellowAnimation)GetComponent(typeof(RedYellowAnimation))).enabled = false ;
				
				redapple.animation.Play("KeyCollect");
				// Parenting keeps the key moving with the apple parent, placed 3 units above the
				// character.
				hit.gameObject.transform.parent = appleParent.transform;
				hit.gameObject.transform.position = redapple.transform.position + new Vector3(0, 3, 0);
				   
				// Rewind then Stop after 0.01 s leaves the spinning key parked on its first frame.
				animatedKey.animation.Rewind("KeySpin"); 
				yield return new WaitForSeconds(.01f);
				animatedKey.animation.Stop("KeySpin"); 
				  				
				yield return new WaitForSeconds(2);
					((PlatformerController)GetComponent(typeof(PlatformerController))).enabled = true ;
					((RedYellowAnimation)GetComponent(typeof(RedYellowAnimation))).enabled = true ;
							
				hit.gameObject.SetActiveRecursively(false);		
				}
				
				
				
				
				
				if(hit.gameObject.tag == "cageCollider" && keyCollected){ 
				
				// Collision with the cage trigger is suspended for 0.25 s while the cage
				// disappears, then restored.
				Physics.IgnoreCollision(hit.collider, collider); 

				AudioSource.PlayClipAtPoint(cageOpen, Camera.main.transform.position + new Vector3(0, 0, 5));
				cage.SetActiveRecursively(false);

				yield return new WaitForSeconds(.25f);
				Physics.IgnoreCollision(hit.collider, collider, false);

				keyCollected = false;
				AudioSource.PlayClipAtPoint(hoorah, Camera.main.transform.position + new Vector3(0, 0, 10));
	        
	       	}
			
			
			
				
				// Reaching the finish turns off the enemy-kill script so the character cannot be
				// destroyed there.
				if(hit.gameObject.tag == "Finish") ((Platformer_EnemyDestroyPlayer)GetComponent(typeof(Platformer_EnemyDestroyPlayer))).enabled = false;
			
		}
		
		
		
		if(yellow){
			
			// Looked up again on every hit rather than cached in Awake.
			yellowapple = GameObject.FindWithTag("Player2");
		
				if(hit.gameObject.tag == "Key") {
				 	
					if(keyRing != null) keyRing.SetActiveRecursively(false);
				keyCollected = true;
				AudioSource.PlayClipAtPoint(keySound, Camera.main.transform.position + new Vector3(0, 0, 10));
				audio.PlayOneShot(bashka);
				transform.LookAt(cam);
				((PlatformerController)GetComponent(typeof(PlatformerController))).enabled = false ;
				((RedYellowAnimation)GetComponent(typeof(RedYellowAnimation))).enabled = false ;
				
				yellowapple.animation.Play("KeyCollect");
				hit.gameObject.transform.parent = appleParent.transform;
				hit.gameObject.transform.position = yellowapple.transform.position + new Vector3(0, 3, 0);
				   
				animatedKey.animation.Rewind("KeySpin"); 
				yield return new WaitForSeconds(.01f);
				animatedKey.animation.Stop("KeySpin"); 
				  				
				yield return new WaitForSeconds(2);
					((PlatformerController)GetComponent(typeof(PlatformerController))).enabled = true ;
					((RedYellowAnimation)GetComponent(typeof(RedYellowAnimation))).enabled = true ;
							
				hit.gameObject.SetActiveRecursively(false);		
				}
				
				
				
				
				
				if(hit.gameObject.tag == "cageCollider" && keyCollected){ 
				
				Physics.IgnoreCollision(hit.collider, collider); 

				AudioSource.PlayClipAtPoint(cageOpen, Camera.main.transform.position + new Vector3(0, 0, 5));
				cage.SetActiveRecursively(false);

				yield return new WaitForSeconds(.25f);
				Physics.IgnoreCollision(hit.collider, collider, false);

				keyCollected = false;
				AudioSource.PlayClipAtPoint(hoorah, Camera.main.transform.position + new Vector3(0, 0, 10));
	        
	       	}
			
			
			
				
				if(hit.gameObject.tag == "Finish") ((Platformer_EnemyDestroyPlayer)GetComponent(typeof(Platformer_EnemyDestroyPlayer))).enabled = false;
			
		}
			
			
		
		


	}
		
}
