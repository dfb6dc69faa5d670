/*
 * Reacts when the character controller on this object touches objects tagged EnemyWorm, ChefKnife,
 * Danger, EnemySpider or bullet1. For each accepted hit it calls OnDeath on the sibling
 * DashController_Lightning. While hitCount is below 3 it also plays a hit sequence: a sound, a
 * near-freeze of game time, a colour flash, a hit animation, and a period in which the enemy death
 * triggers, the pause control and collisions between layers 9 and 10 are switched off. The red and
 * yellow flags choose which tagged model and flash object get the effects. canHit, cleared by
 * NoHit and restored by a delayed CanHit, stops overlapping hits from starting a second sequence.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Dash_EnemyDestroyPlayer : MonoBehaviour
{
	/// <summary>
	/// Object tagged ColorFlash, found in Awake; a red hit sets its material colour to colors[0],
	/// and colors[1] is applied when the sequence ends.
	/// </summary>
	private GameObject appleColor ;
	/// <summary>
	/// Object tagged ColorFlash2, looked up again on every collision while yellow is set; it gets
	/// colors[2] on a hit and colors[3] afterward.
	/// </summary>
	private GameObject appleColor2 ;
	/// <summary>
	/// Indexes 0 and 1 serve the red model and 2 and 3 the yellow one, so the array needs at least
	/// four entries.
	/// </summary>
	public Color[] colors = new Color[4];
	private GameObject redapple ;
	private GameObject yellowapple ;
	/// <summary>
	/// Red and yellow are tested separately and both blocks check the same tags. If both flags are
	/// true, any red match clears canHit, so the yellow checks in that call see canHit false and
	/// play nothing.
	/// </summary>
	public bool red = true ;
	public bool yellow ;
	/// <summary>
	/// Compared against 3 before each hit sequence; nothing in this class changes it, so its value
	/// comes from the Inspector or other scripts.
	/// </summary>
	public int hitCount ;
	/// <summary>
	/// Gate shared by every hazard branch; it is false from the moment a hit is accepted until
	/// CanHit runs.
	/// </summary>
	public bool canHit = true ;
	public AudioClip audioHit ;
	/// <summary>
	/// Object tagged GameController, hidden during the hit sequence; it may be absent, which is why
	/// every use is null-checked.
	/// </summary>
	private GameObject pauseButton ;

	/// <summary>
	/// Needs an object tagged Player that has a RedHit animation clip, or the clip lookup fails.
	/// Runs before any collision, so redapple and appleColor are set by the time a hit arrives.
	/// </summary>
	public virtual void Awake (){
		pauseButton = GameObject.FindWithTag ("GameController");
		redapple = GameObject.FindWithTag ("Player");
		redapple.animation ["RedHit"].wrapMode = WrapMode.Once;
		appleColor = GameObject.FindWithTag ("ColorFlash");
	}

	/// <summary>
	/// Called first in every accepted hit, so the remaining checks in the same call and any further
	/// collisions are ignored.
	/// </summary>
	public virtual void NoHit (){
		canHit = false ;
	}

	/// <summary>
	/// Run by name through Invoke three seconds after a hit, so the string passed to Invoke must
	/// match this method's name.
	/// </summary>
	public virtual void CanHit (){
		canHit = true ;
	}

	/// <summary>
	/// Runs on each controller collision. The yields spread one accepted hit over roughly three
	/// real seconds.
	/// </summary>
	public virtual IEnumerator  OnControllerColliderHit ( ControllerColliderHit hit  ){
		if ( this.enabled  ){
			// Collected before any trigger is switched off, because FindGameObjectsWithTag only
			// returns active objects. The same array is reused later to switch them back on.
			GameObject[] enemyTriggers = GameObject.FindGameObjectsWithTag ("EnemyDeathTrigger");
			// Assumes a DashController_Lightning on the same object. OnDeath is called for every
			// accepted hit, even when hitCount is 3 or more and no effects play.
			DashController_Lightning controllerScript = (DashController_Lightning) GetComponent ( typeof ( DashController_Lightning ));
			if ( red  ){
				if ( hit.gameObject.tag == "EnemyWorm" && canHit   ){
					NoHit ();
					controllerScript.OnDeath ();
					if ( hitCount < 3  ){
						this.audio.PlayOneShot (audioHit);
						// Nearly stops scaled time. Every delay below is measured in scaled time,
						// so each one is adjusted to match.
						Time.timeScale = 0.0001f;
						// Collisions between layers 9 and 10 stay off until the end of the
						// sequence.
						Physics.IgnoreLayerCollision (9, 10, true);
						appleColor.renderer.material.color = colors [0];
						redapple.animation ["RedHit"].wrapMode = WrapMode.Once;
						redapple.animation.Play ("RedHit");
						// Offsets the slowed clock: 1 / 0.0001 = 10000, so the clip plays at about
						// its normal real-time speed.
						redapple.animation ["RedHit"].speed = 1.0f / Time.timeScale;
						foreach( GameObject trigger in enemyTriggers  ){
							trigger.active = false ;
						}
						// Invoke counts scaled time. Only about 0.0001 of the 3 seconds passes
						// during the freeze, and the rest passes after time resumes, so hits are
						// accepted again roughly one second after the triggers come back.
						Invoke ("CanHit", 3);
						if ( pauseButton != null  ){
							pauseButton.active = false ;
						}
						// 1 × 0.0001 = 0.0001 scaled seconds, which at a time scale of 0.0001 is
						// about one real second of freeze.
						yield return new WaitForSeconds( 1 * Time.timeScale );
						Time.timeScale = 1.0f;
						// Two more seconds pass at normal speed before the triggers, collisions
						// and pause control are restored.
						yield return new WaitForSeconds ( 2.0f );
						if ( pauseButton != null  ){
							pauseButton.active = true ;
						}
						appleColor.renderer.material.color = colors [1];
						foreach( GameObject trigger in enemyTriggers  ){
							trigger.active = true ;
						}
						// Restored last, which ends the window in which layers 9 and 10 pass
						// through each other.
						Physics.IgnoreLayerCollision (9, 10, false);
					}
				}
				// Same sequence as the EnemyWorm branch. If that branch matched, it already
				// cleared canHit, so at most one branch acts per call.
				if ( hit.gameObject.tag == "ChefKnife" && canHit   ){
					NoHit ();
					controllerScript.OnDeath ();
					if ( hitCount < 3  ){
						this.audio.PlayOneShot (audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision (9, 10, true);
						appleColor.renderer.material.color = colors [0];
						redapple.animation ["RedHit"].wrapMode = WrapMode.Once;
						redapple.animation.Play ("RedHit");
						redapple.animation ["RedHit"].speed = 1.0f / Time.timeScale;
						foreach( GameObject trigger in enemyTriggers  ){
							trigger.active = false ;
						}
						Invoke ("CanHit", 3);
						if ( pauseButton != null  ){
							pauseButton.active = false ;
						}
						yield return new WaitForSeconds( 1 * Time.timeScale );
						Time.timeScale = 1.0f;
						yield return new WaitForSeconds ( 2.0f );
						if ( pauseButton != null  ){
							pauseButton.active = true ;
						}
						appleColor.renderer.material.color = colors [1];
						foreach( GameObject trigger in enemyTriggers  ){
							trigger.active = true ;
						}
						Physics.IgnoreLayerCollision (9, 10, false);
					}
				}
				// Danger hazards get the same treatment as enemies, with no extra step.
				if ( hit.gameObject.tag == "Danger" && canHit   ){
					NoHit ();
					controllerScript.OnDeath ();
					if ( hitCount < 3  ){
						this.audio.PlayOneShot (audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision (9, 10, true);
						appleColor.renderer.material.color = colors [0];
						redapple.animation ["RedHit"].wrapMode = WrapMode.Once;
						redapple.animation.Play ("RedHit");
						redapple.animation ["RedHit"].speed = 1.0f / Time.timeScale;
						foreach( GameObject trigger in enemyTriggers  ){
							trigger.active = false ;
						}
						Invoke ("CanHit", 3);
						if ( pauseButton != null  ){
							pauseButton.active = false ;
						}
						yield return new WaitForSeconds( 1 * Time.timeScale );
						Time.timeScale = 1.0f;
						yield return new WaitForSeconds ( 2.0f );
						if ( pauseButton != null  ){
							pauseButton.active = true ;
						}
						appleColor.renderer.material.color = colors [1];
						foreach( GameObject trigger in enemyTriggers  ){
							trigger.active = true ;
						}
						Physics.IgnoreLayerCollision (9, 10, false);
					}
				}
				// Spiders follow the same path as worms and knives.
				if ( hit.gameObject.tag == "EnemySpider" && canHit   ){
					NoHit ();
					controllerScript.OnDeath ();
					if ( hitCount < 3  ){
						this.audio.PlayOneShot (audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision (9, 10, true);
						appleColor.renderer.material.color = colors [0];
						redapple.animation ["RedHit"].wrapMode = WrapMode.Once;
						redapple.animation.Play ("RedHit");
						redapple.animation ["RedHit"].speed = 1.0f / Time.timeScale;
						foreach( GameObject trigger in enemyTriggers  ){
							trigger.active = false ;
						}
						Invoke ("CanHit", 3);
						if ( pauseButton != null  ){
							pauseButton.active = false ;
						}
						yield return new WaitForSeconds( 1 * Time.timeScale );
						Time.timeScale = 1.0f;
						yield return new WaitForSeconds ( 2.0f );
						if ( pauseButton != null  ){
							pauseButton.active = true ;
						}
						appleColor.renderer.material.color = colors [1];
						foreach( GameObject trigger in enemyTriggers  ){
							trigger.active = true ;
						}
						Physics.IgnoreLayerCollision (9, 10, false);
					}
				}
				// Bullets differ only in that the bullet object is destroyed before OnDeath is
				// called.
				if ( hit.gameObject.tag == "bullet1" && canHit   ){
					NoHit ();
					Destroy (hit.gameObject);
					controllerScript.OnDeath ();
					if ( hitCount < 3  ){
						this.audio.PlayOneShot (audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision (9, 10, true);
						appleColor.renderer.material.color = colors [0];
						redapple.animation ["RedHit"].wrapMode = WrapMode.Once;
						redapple.animation.Play ("RedHit");
						redapple.animation ["RedHit"].speed = 1.0f / Time.timeScale;
						foreach( GameObject trigger in enemyTriggers  ){
							trigger.active = false ;
						}
						Invoke ("CanHit", 3);
						if ( pauseButton != null  ){
							pauseButton.active = false ;
						}
						yield return new WaitForSeconds( 1 * Time.timeScale );
						Time.timeScale = 1.0f;
						yield return new WaitForSeconds ( 2.0f );
						if ( pauseButton != null  ){
							pauseButton.active = true ;
						}
						appleColor.renderer.material.color = colors [1];
						foreach( GameObject trigger in enemyTriggers  ){
							trigger.active = true ;
						}
						Physics.IgnoreLayerCollision (9, 10, false);
					}
				}
			}
			// The yellow branches mirror the red ones but act on objects tagged Player2 and
			// ColorFlash2 and use colors[2] and colors[3].
			if ( yellow  ){
				// Looked up on each call rather than cached in Awake. FindWithTag returns null
				// when no active object has the tag, so the flash and animation lines below need
				// both objects to exist.
				appleColor2 = GameObject.FindWithTag ("ColorFlash2");
				yellowapple = GameObject.FindWithTag ("Player2");
				if ( hit.gameObject.tag == "EnemyWorm" && canHit   ){
					NoHit ();
					controllerScript.OnDeath ();
					if ( hitCount < 3  ){
						this.audio.PlayOneShot (audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision (9, 10, true);
						appleColor2.renderer.material.color = colors [2];
						// The yellow model must also carry a clip named RedHit, since its wrap
						// mode is set here on every hit.
						yellowapple.animation ["RedHit"].wrapMode = WrapMode.Once;
						yellowapple.animation.Play ("RedHit");
						// Same 10000 speed adjustment as on the red model, so the clip runs at
						// real-time speed during the freeze.
						yellowapple.animation ["RedHit"].speed = 1.0f / Time.timeScale;
						foreach( GameObject trigger in enemyTriggers  ){
							trigger.active = false ;
						}
						// Same three-second scaled delay before canHit is restored as in the red
						// branches.
						Invoke ("CanHit", 3);
						if ( pauseButton != null  ){
							pauseButton.active = false ;
						}
						yield return new WaitForSeconds( 1 * Time.timeScale );
						Time.timeScale = 1.0f;
						yield return new WaitForSeconds ( 2.0f );
						if ( pauseButton != null  ){
							pauseButton.active = true ;
						}
						// Applied after the two normal-speed seconds, returning the yellow flash
						// object to its resting colour.
						appleColor2.renderer.material.color = colors [3];
						foreach( GameObject trigger in enemyTriggers  ){
							trigger.active = true ;
						}
						Physics.IgnoreLayerCollision (9, 10, false);
					}
				}
				if ( hit.gameObject.tag == "ChefKnife" && canHit   ){
					NoHit ();
					controllerScript.OnDeath ();
					if ( hitCount < 3  ){
						this.audio.PlayOneShot (audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision (9, 10, true);
						appleColor2.renderer.material.color = colors [2];
						yellowapple.animation ["RedHit"].wrapMode = WrapMode.Once;
						yellowapple.animation.Play ("RedHit");
						yellowapple.animation ["RedHit"].speed = 1.0f / Time.timeScale;
						foreach( GameObject trigger in enemyTriggers  ){
							trigger.active = false ;
						}
						Invoke ("CanHit", 3);
						if ( pauseButton != null  ){
							pauseButton.active = false ;
						}
						yield return new WaitForSeconds( 1 * Time.timeScale );
						Time.timeScale = 1.0f;
						yield return new WaitForSeconds ( 2.0f );
						if ( pauseButton != null  ){
							pauseButton.active = true ;
						}
						appleColor2.renderer.material.color = colors [3];
						foreach( GameObject trigger in enemyTriggers  ){
							trigger.active = true ;
						}
						Physics.IgnoreLayerCollision (9, 10, false);
					}
				}
				if ( hit.gameObject.tag == "Danger" && canHit   ){
					NoHit ();
					controllerScript.OnDeath ();
					if ( hitCount < 3  ){
						this.audio.PlayOneShot (audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision (9, 10, true);
						appleColor2.renderer.material.color = colors [2];
						yellowapple.animation ["RedHit"].wrapMode = WrapMode.Once;
						yellowapple.animation.Play ("RedHit");
						yellowapple.animation ["RedHit"].speed = 1.0f / Time.timeScale;
						foreach( GameObject trigger in enemyTriggers  ){
							trigger.active = false ;
						}
						Invoke ("CanHit", 3);
						if ( pauseButton != null  ){
							pauseButton.active = false ;
						}
						yield return new WaitForSeconds( 1 * Time.timeScale );
						Time.timeScale = 1.0f;
						yield return new WaitForSeconds ( 2.0f );
						if ( pauseButton != null  ){
							pauseButton.active = true ;
						}
						appleColor2.renderer.material.color = colors [3];
						foreach( GameObject trigger in enemyTriggers  ){
							trigger.active = true ;
						}
						Physics.IgnoreLayerCollision (9, 10, false);
					}
				}
				if ( hit.gameObject.tag == "EnemySpider" && canHit   ){
					NoHit ();
					controllerScript.OnDeath ();
					if ( hitCount < 3  ){
						this.audio.PlayOneShot (audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision (9, 10, true);
						appleColor2.renderer.material.color = colors [2];
						yellowapple.animation ["RedHit"].wrapMode = WrapMode.Once;
						yellowapple.animation.Play ("RedHit");
						yellowapple.animation ["RedHit"].speed = 1.0f / Time.timeScale;
						foreach( GameObject trigger in enemyTriggers  ){
							trigger.active = false ;
						}
						Invoke ("CanHit", 3);
						if ( pauseButton != null  ){
							pauseButton.active = false ;
						}
						yield return new WaitForSeconds( 1 * Time.timeScale );
						Time.timeScale = 1.0f;
						yield return new WaitForSeconds ( 2.0f );
						if ( pauseButton != null  ){
							pauseButton.active = true ;
						}
						appleColor2.renderer.material.color = colors [3];
						foreach( GameObject trigger in enemyTriggers  ){
							trigger.active = true ;
						}
						Physics.IgnoreLayerCollision (9, 10, false);
					}
				}
				if ( hit.gameObject.tag == "bullet1" && canHit   ){
					NoHit ();
					// The bullet is removed here too, before OnDeath, just as in the red block.
					Destroy (hit.gameObject);
					controllerScript.OnDeath ();
					if ( hitCount < 3  ){
						this.audio.PlayOneShot (audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision (9, 10, true);
						appleColor2.renderer.material.color = colors [2];
						yellowapple.animation ["RedHit"].wrapMode = WrapMode.Once;
						yellowapple.animation.Play ("RedHit");
						yellowapple.animation ["RedHit"].speed = 1.0f / Time.timeScale;
						foreach( GameObject trigger in enemyTriggers  ){
							trigger.active = false ;
						}
						Invoke ("CanHit", 3);
						if ( pauseButton != null  ){
							pauseButton.active = false ;
						}
						yield return new WaitForSeconds( 1 * Time.timeScale );
						Time.timeScale = 1.0f;
						yield return new WaitForSeconds ( 2.0f );
						if ( pauseButton != null  ){
							pauseButton.active = true ;
						}
						appleColor2.renderer.material.color = colors [3];
						foreach( GameObject trigger in enemyTriggers  ){
							trigger.active = true ;
						}
						// Final step for yellow hits as well; after it, only the pending CanHit
						// call remains before another hit can be taken.
						Physics.IgnoreLayerCollision (9, 10, false);
					}
				}
			}
		}
	}

	public virtual void Main (){
	}
}
