/*
 * Handles the player being struck while using a CharacterController: each hit from a worm, spider,
 * knife, danger object or bullet1 calls OnDeath on the PinkController component, then runs a short
 * recovery. The recovery flashes a colour, plays a hit animation, nearly freezes game time for
 * about one real second, then restores it. During recovery it turns off layer collisions, every
 * EnemyDeathTrigger and the pause object. The canHit flag, cleared by NoHit and set again by a
 * delayed CanHit, keeps one hit from being counted twice. The red and pink flags choose which
 * apple and colour pair is used.
 */
using System.Collections;
using UnityEngine;

public class EnemyDestroyPlayer_Pink : MonoBehaviour {
	private GameObject appleColor;
	private GameObject appleColor2;
	/// <summary>
	/// Index 0 is the red flash and 1 restores it; index 2 is the pink flash and 3 restores it, so
	/// the array needs at least four entries.
	/// </summary>
	public Color[] colors = new Color[4];
	private GameObject redapple;
	private GameObject pinkapple;
	public bool red = true;
	public bool pink = false;
	/// <summary>
	/// Nothing in this class changes hitCount; the recovery below runs only while it is below 3.
	/// </summary>
	public int hitCount;
	/// <summary>
	/// Cleared on the first accepted hit, so later tags tested in the same call, and later calls,
	/// are skipped until CanHit runs.
	/// </summary>
	public bool canHit = true;
	public AudioClip audioHit;
	private GameObject pauseButton;
	/// <summary>
	/// Caches the objects tagged GameController, Player and ColorFlash; a missing Player or
	/// ColorFlash makes the next lines or the red recovery fail with a null reference.
	/// </summary>
	public virtual void Awake () {
		red = true;
		pauseButton = GameObject.FindWithTag("GameController");
		redapple = GameObject.FindWithTag("Player");
		// WrapMode.Once stops the clip after a single play instead of looping; it is set again
		// before each play below.
		redapple.animation["RedHit"].wrapMode = WrapMode.Once;
		appleColor = GameObject.FindWithTag("ColorFlash");
	}
	public virtual void NoHit () {
		canHit = false;
	}
	public virtual void CanHit () {
		canHit = true;
	}
	/// <summary>
	/// Returns an IEnumerator so the recovery can yield waits between its freeze, unfreeze and
	/// restore steps.
	/// </summary>
	public virtual IEnumerator OnControllerColliderHit ( ControllerColliderHit hit  ) {
		// A disabled component ignores hits entirely.
		if(enabled) {
			// Collected once per hit so the same triggers that are switched off are later switched
			// back on.
			var enemyTriggers = GameObject.FindGameObjectsWithTag("EnemyDeathTrigger");
			var controllerScript = (PinkController) GetComponent(typeof(PinkController));
			// The red and pink blocks are checked one after the other, but once a red hit clears
			// canHit the pink tests also fail.
			if(red) {
				if(hit.gameObject.tag == "EnemyWorm" && canHit) {
					NoHit();
					controllerScript.OnDeath();
					// OnDeath has already been called; with hitCount at 3 or more no effects play
					// and canHit stays false, because CanHit is only scheduled inside this block.
					if(hitCount<3) {
						audio.PlayOneShot(audioHit);
						// Scaled time then advances 0.0001 seconds per real second, which freezes
						// gameplay.
						Time.timeScale = 0.0001f;
						// Layers 9 and 10 stop colliding with each other until the end of
						// recovery.
						Physics.IgnoreLayerCollision(9,10,true);
						appleColor.renderer.material.color = colors[0];
						redapple.animation["RedHit"].wrapMode = WrapMode.Once;
						redapple.animation.Play("RedHit");
						// Compensates for the freeze: 1 / 0.0001 gives a speed of 10000, so the
						// clip plays at its normal real-time pace.
						redapple.animation["RedHit"].speed = 1.0f/Time.timeScale;
						foreach(var y in enemyTriggers)y.active = false;
						// Invoke counts scaled time. About 0.0001 passes during the freeze and 2
						// more during the wait, so CanHit fires roughly one real second after the
						// colours are restored.
						Invoke("CanHit",3);
						// Checked for null because no object tagged GameController may exist.
						if(pauseButton!=null)pauseButton.active = false;
						// Time.timeScale is still 0.0001 here, so this waits 0.0001 scaled
						// seconds, which is about one real second.
						yield return new WaitForSeconds(1*Time.timeScale);
						Time.timeScale = 1f;
						// With time back at normal speed this is two ordinary seconds, and the
						// player stays protected from collisions.
						yield return new WaitForSeconds(2);
						if(pauseButton!=null)pauseButton.active = true;
						// Restores the red flash object's colour once recovery ends.
						appleColor.renderer.material.color = colors[1];
						foreach(var y in enemyTriggers)y.active = true;
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				// Same sequence as the worm hit; only the tag differs.
				if(hit.gameObject.tag == "EnemySpider" && canHit) {
					NoHit();
					controllerScript.OnDeath();
					if(hitCount<3) {
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9,10,true);
						appleColor.renderer.material.color = colors[0];
						redapple.animation["RedHit"].wrapMode = WrapMode.Once;
						redapple.animation.Play("RedHit");
						redapple.animation["RedHit"].speed = 1.0f/Time.timeScale;
						foreach(var y in enemyTriggers)y.active = false;
						Invoke("CanHit",3);
						if(pauseButton!=null)pauseButton.active = false;
						yield return new WaitForSeconds(1*Time.timeScale);
						Time.timeScale = 1f;
						yield return new WaitForSeconds(2);
						if(pauseButton!=null)pauseButton.active = true;
						appleColor.renderer.material.color = colors[1];
						foreach(var y in enemyTriggers)y.active = true;
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				// Same sequence as the worm hit, for ChefKnife.
				if(hit.gameObject.tag == "ChefKnife" && canHit) {
					NoHit();
					controllerScript.OnDeath();
					if(hitCount<3) {
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9,10,true);
						appleColor.renderer.material.color = colors[0];
						redapple.animation["RedHit"].wrapMode = WrapMode.Once;
						redapple.animation.Play("RedHit");
						redapple.animation["RedHit"].speed = 1.0f/Time.timeScale;
						foreach(var y in enemyTriggers)y.active = false;
						Invoke("CanHit",3);
						if(pauseButton!=null)pauseButton.active = false;
						yield return new WaitForSeconds(1*Time.timeScale);
						Time.timeScale = 1f;
						yield return new WaitForSeconds(2);
						if(pauseButton!=null)pauseButton.active = true;
						appleColor.renderer.material.color = colors[1];
						foreach(var y in enemyTriggers)y.active = true;
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				// Same sequence as the worm hit, for Danger.
				if(hit.gameObject.tag == "Danger" && canHit) {
					NoHit();
					controllerScript.OnDeath();
					if(hitCount<3) {
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9,10,true);
						appleColor.renderer.material.color = colors[0];
						redapple.animation["RedHit"].wrapMode = WrapMode.Once;
						redapple.animation.Play("RedHit");
						redapple.animation["RedHit"].speed = 1.0f/Time.timeScale;
						foreach(var y in enemyTriggers)y.active = false;
						Invoke("CanHit",3);
						if(pauseButton!=null)pauseButton.active = false;
						yield return new WaitForSeconds(1*Time.timeScale);
						Time.timeScale = 1f;
						yield return new WaitForSeconds(2);
						if(pauseButton!=null)pauseButton.active = true;
						appleColor.renderer.material.color = colors[1];
						foreach(var y in enemyTriggers)y.active = true;
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				if(hit.gameObject.tag == "bullet1" && canHit) {
					NoHit();
					// The bullet is destroyed before OnDeath, so it is removed even when hitCount
					// already blocks the effects.
					Destroy(hit.gameObject);
					controllerScript.OnDeath();
					if(hitCount<3) {
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9,10,true);
						appleColor.renderer.material.color = colors[0];
						redapple.animation["RedHit"].wrapMode = WrapMode.Once;
						redapple.animation.Play("RedHit");
						redapple.animation["RedHit"].speed = 1.0f/Time.timeScale;
						foreach(var y in enemyTriggers)y.active = false;
						Invoke("CanHit",3);
						if(pauseButton!=null)pauseButton.active = false;
						yield return new WaitForSeconds(1*Time.timeScale);
						Time.timeScale = 1f;
						yield return new WaitForSeconds(2);
						if(pauseButton!=null)pauseButton.active = true;
						appleColor.renderer.material.color = colors[1];
						foreach(var y in enemyTriggers)y.active = true;
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
			}
			if(pink) {
				// Looked up again on every pink hit rather than cached in Awake; a missing
				// ColorFlash2 or Player2 fails only when a matching pink hit arrives.
				appleColor2 = GameObject.FindWithTag("ColorFlash2");
				pinkapple = GameObject.FindWithTag("Player2");
				if(hit.gameObject.tag == "EnemyWorm" && canHit) {
					NoHit();
					controllerScript.OnDeath();
					if(hitCount<3) {
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9,10,true);
						// Pink uses colour 2 for the flash and colour 3 to restore, on the second
						// flash object.
						appleColor2.renderer.material.color = colors[2];
						pinkapple.animation["RedHit"].wrapMode = WrapMode.Once;
						// The pink apple plays a clip that is also named RedHit, so that clip must
						// exist on the Player2 object's Animation.
						pinkapple.animation.Play("RedHit");
						pinkapple.animation["RedHit"].speed = 1.0f/Time.timeScale;
						foreach(var y in enemyTriggers)y.active = false;
						Invoke("CanHit",3);
						if(pauseButton!=null)pauseButton.active = false;
						// As in the red branch, this is about one real second, because timeScale
						// is still 0.0001.
						yield return new WaitForSeconds(1*Time.timeScale);
						Time.timeScale = 1f;
						yield return new WaitForSeconds(2);
						if(pauseButton!=null)pauseButton.active = true;
						// Restores the pink flash colour; enemy triggers and the collision between
						// layers 9 and 10 come back right after.
						appleColor2.renderer.material.color = colors[3];
						foreach(var y in enemyTriggers)y.active = true;
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				// Same pink sequence for EnemySpider.
				if(hit.gameObject.tag == "EnemySpider" && canHit) {
					NoHit();
					controllerScript.OnDeath();
					if(hitCount<3) {
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9,10,true);
						appleColor2.renderer.material.color = colors[2];
						pinkapple.animation["RedHit"].wrapMode = WrapMode.Once;
						pinkapple.animation.Play("RedHit");
						pinkapple.animation["RedHit"].speed = 1.0f/Time.timeScale;
						foreach(var y in enemyTriggers)y.active = false;
						Invoke("CanHit",3);
						if(pauseButton!=null)pauseButton.active = false;
						yield return new WaitForSeconds(1*Time.timeScale);
						Time.timeScale = 1f;
						yield return new WaitForSeconds(2);
						if(pauseButton!=null)pauseButton.active = true;
						appleColor2.renderer.material.color = colors[3];
						foreach(var y in enemyTriggers)y.active = true;
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				// Same pink sequence for ChefKnife.
				if(hit.gameObject.tag == "ChefKnife" && canHit) {
					NoHit();
					controllerScript.OnDeath();
					if(hitCount<3) {
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9,10,true);
						appleColor2.renderer.material.color = colors[2];
						pinkapple.animation["RedHit"].wrapMode = WrapMode.Once;
						pinkapple.animation.Play("RedHit");
						pinkapple.animation["RedHit"].speed = 1.0f/Time.timeScale;
						foreach(var y in enemyTriggers)y.active = false;
						Invoke("CanHit",3);
						if(pauseButton!=null)pauseButton.active = false;
						yield return new WaitForSeconds(1*Time.timeScale);
						Time.timeScale = 1f;
						yield return new WaitForSeconds(2);
						if(pauseButton!=null)pauseButton.active = true;
						appleColor2.renderer.material.color = colors[3];
						foreach(var y in enemyTriggers)y.active = true;
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				// Same pink sequence for Danger.
				if(hit.gameObject.tag == "Danger" && canHit) {
					NoHit();
					controllerScript.OnDeath();
					if(hitCount<3) {
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9,10,true);
						appleColor2.renderer.material.color = colors[2];
						pinkapple.animation["RedHit"].wrapMode = WrapMode.Once;
						pinkapple.animation.Play("RedHit");
						pinkapple.animation["RedHit"].speed = 1.0f/Time.timeScale;
						foreach(var y in enemyTriggers)y.active = false;
						Invoke("CanHit",3);
						if(pauseButton!=null)pauseButton.active = false;
						yield return new WaitForSeconds(1*Time.timeScale);
						Time.timeScale = 1f;
						yield return new WaitForSeconds(2);
						if(pauseButton!=null)pauseButton.active = true;
						appleColor2.renderer.material.color = colors[3];
						foreach(var y in enemyTriggers)y.active = true;
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				if(hit.gameObject.tag == "bullet1" && canHit) {
					NoHit();
					// As in the red branch, the bullet is destroyed before OnDeath and before the
					// hitCount check.
					Destroy(hit.gameObject);
					controllerScript.OnDeath();
					if(hitCount<3) {
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9,10,true);
						appleColor2.renderer.material.color = colors[2];
						pinkapple.animation["RedHit"].wrapMode = WrapMode.Once;
						pinkapple.animation.Play("RedHit");
						pinkapple.animation["RedHit"].speed = 1.0f/Time.timeScale;
						foreach(var y in enemyTriggers)y.active = false;
						Invoke("CanHit",3);
						if(pauseButton!=null)pauseButton.active = false;
						yield return new WaitForSeconds(1*Time.timeScale);
						Time.timeScale = 1f;
						yield return new WaitForSeconds(2);
						if(pauseButton!=null)pauseButton.active = true;
						appleColor2.renderer.material.color = colors[3];
						foreach(var y in enemyTriggers)y.active = true;
						// Layers 9 and 10 collide again only after the whole three-second
						// recovery, so contacts during that time are not reported.
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
			}
		}
	}
}
