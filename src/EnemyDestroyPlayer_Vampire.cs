/*
 * Reacts to the player's character controller touching a hazard. The hazard can be a worm, a
 * knife, something tagged "Danger", or a "bullet1" projectile. Each hit clears canHit and reports
 * the death to the VampireController. While hitCount is below 3, it also plays a hit sequence:
 * nearly frozen time, a flash colour, a hit animation, enemy death triggers and the pause control
 * switched off, and layers 9 and 10 set not to collide. After about three seconds it restores
 * everything. The red and vampire flags choose which character's animation and flash object react,
 * and canHit guards against repeated hits until CanHit runs again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyDestroyPlayer_Vampire : MonoBehaviour
{
	private GameObject appleColor;
	private GameObject appleColor2;
	/// <summary>
	/// Four colours in pairs. Index 0 is the red flash and 1 restores it; index 2 is the vampire
	/// flash and 3 restores it.
	/// </summary>
	public Color [] colors = new Color [4];
	private GameObject redapple;
	private GameObject vampireapple;
	public bool red = true;
	public bool vampire = false;
	/// <summary>
	/// Only read here, as the gate for the hit sequence; the sequence runs while it is below 3.
	/// </summary>
	public int hitCount;
	/// <summary>
	/// Cleared by NoHit on each accepted hit and set again by CanHit through Invoke, so further
	/// contacts are ignored in between.
	/// </summary>
	public bool canHit = true;
	public AudioClip audioHit;
	private GameObject pauseButton;

	public virtual void Awake()
	{
		// FindWithTag returns null when nothing has this tag, which is why every later use of
		// pauseButton checks for null first.
		pauseButton = GameObject.FindWithTag("GameController");
		redapple = GameObject.FindWithTag("Player");
		// RedHit is looked up by name, so the Player-tagged object must have an animation with a
		// clip called RedHit when this runs.
		redapple.animation["RedHit"].wrapMode =  WrapMode.Once;
		appleColor = GameObject.FindWithTag("ColorFlash");
	}

	public virtual void NoHit()
	{
		canHit = false;
	}
	
	public virtual void CanHit()
	{
		canHit = true;
	}

	public virtual IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (this.enabled)
		{
			// Collected on every contact, so the triggers switched off during the sequence are the
			// same objects that are switched back on at its end.
			GameObject [] enemyTriggers = GameObject.FindGameObjectsWithTag("EnemyDeathTrigger");
			VampireController controllerScript = (VampireController)GetComponent(typeof(VampireController));
			if (red)
			{
				// Each tag test also needs canHit. The first match clears it, and the Invoke that
				// restores it fires after the later tests in this call have run, so one contact
				// causes at most one reaction, even when both red and vampire are true.
				if (hit.gameObject.tag == "EnemyWorm" && canHit)
				{
					NoHit();
					// OnDeath runs whether or not hitCount is below 3; the count only decides
					// whether the slowed-time effect plays.
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						// At a scale of 0.0001, scaled time runs ten thousand times slower than
						// real time, so the world nearly stops while the hit plays.
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9,10,true);
						appleColor.renderer.material.color = colors[0];
						redapple.animation["RedHit"].wrapMode =  WrapMode.Once;
						redapple.animation.Play("RedHit");
						// Compensates for the frozen clock: 1 / 0.0001 = 10000, so the clip plays
						// at about its normal real-time speed.
						redapple.animation["RedHit"].speed = 1 / Time.timeScale;
						for (int i  = 0; i < enemyTriggers.Length; i ++)
						{
							enemyTriggers[i].active = false;
						}
						// Invoke counts scaled time. About 0.0001 scaled seconds pass in the first
						// real second, then 2 more after the wait below, so CanHit fires roughly
						// one real second after the triggers come back.
						Invoke("CanHit", 3.0f);
						if (pauseButton != null)
						{
							pauseButton.active = false;
						}
						// WaitForSeconds also counts scaled time, so 1 × 0.0001 = 0.0001 scaled
						// seconds lasts about one real second at this scale.
						yield return new WaitForSeconds(1 * Time.timeScale);
						Time.timeScale = 1;
						// With time back at normal speed, this waits two ordinary seconds before
						// the pause control, colour and triggers are restored.
						yield return new WaitForSeconds(2 * 1);
						if (pauseButton != null)
						{
							pauseButton.active = true;
						}
						appleColor.renderer.material.color = colors[1];
						for (int i  = 0; i < enemyTriggers.Length; i ++)
						{
							enemyTriggers[i].active = true;
						}
						// Turned off last, so collisions between these layers resume only after
						// the triggers and colour are back.
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				// Same sequence as for EnemyWorm, triggered by a knife.
				if (hit.gameObject.tag == "ChefKnife" && canHit)
				{
					NoHit();
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9,10,true);
						appleColor.renderer.material.color = colors[0];
						redapple.animation["RedHit"].wrapMode =  WrapMode.Once;
						redapple.animation.Play("RedHit");
						redapple.animation["RedHit"].speed = 1 / Time.timeScale;
						for (int i  = 0; i < enemyTriggers.Length; i ++)
						{
							enemyTriggers[i].active = false;
						}
						Invoke("CanHit", 3.0f);
						if (pauseButton != null)
						{
							pauseButton.active = false;
						}
						yield return new WaitForSeconds(1 * Time.timeScale);
						Time.timeScale = 1;
						yield return new WaitForSeconds(2 * 1);
						if (pauseButton != null)
						{
							pauseButton.active = true;
						}
						appleColor.renderer.material.color = colors[1];
						for (int i  = 0; i < enemyTriggers.Length; i ++)
						{
							enemyTriggers[i].active = true;
						}
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				// Same sequence again, for anything tagged "Danger".
				if (hit.gameObject.tag == "Danger" && canHit)
				{
					NoHit();
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9,10,true);
						appleColor.renderer.material.color = colors[0];
						redapple.animation["RedHit"].wrapMode =  WrapMode.Once;
						redapple.animation.Play("RedHit");
						redapple.animation["RedHit"].speed = 1 / Time.timeScale;
						for (int i  = 0; i < enemyTriggers.Length; i ++)
						{
							enemyTriggers[i].active = false;
						}
						Invoke("CanHit", 3.0f);
						if (pauseButton != null)
						{
							pauseButton.active = false;
						}
						yield return new WaitForSeconds(1 * Time.timeScale);
						Time.timeScale = 1;
						yield return new WaitForSeconds(2 * 1);
						if (pauseButton != null)
						{
							pauseButton.active = true;
						}
						appleColor.renderer.material.color = colors[1];
						for (int i  = 0; i < enemyTriggers.Length; i ++)
						{
							enemyTriggers[i].active = true;
						}
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				if (hit.gameObject.tag == "bullet1" && canHit)
				{
					NoHit();
					// Only the projectile is destroyed; worms, knives and "Danger" objects stay in
					// the scene.
					Destroy(hit.gameObject);
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9,10,true);
						appleColor.renderer.material.color = colors[0];
						redapple.animation["RedHit"].wrapMode =  WrapMode.Once;
						redapple.animation.Play("RedHit");
						redapple.animation["RedHit"].speed = 1 / Time.timeScale;
						for (int i  = 0; i < enemyTriggers.Length; i ++)
						{
							enemyTriggers[i].active = false;
						}
						Invoke("CanHit", 3.0f);
						if (pauseButton != null)
						{
							pauseButton.active = false;
						}
						yield return new WaitForSeconds(1 * Time.timeScale);
						Time.timeScale = 1;
						yield return new WaitForSeconds(2 * 1);
						if (pauseButton != null)
						{
							pauseButton.active = true;
						}
						appleColor.renderer.material.color = colors[1];
						for (int i  = 0; i < enemyTriggers.Length; i ++)
						{
							enemyTriggers[i].active = true;
						}
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
			}
			// Checked separately from red, with no else between them. If red also matched first,
			// canHit is already false and none of these tests pass.
			if (vampire)
			{
				// Looked up on every contact, unlike the red objects, which are cached in Awake.
				vampireapple = GameObject.FindWithTag("Player2");
				appleColor2 = GameObject.FindWithTag("ColorFlash2");
				if (hit.gameObject.tag == "EnemyWorm" && canHit)
				{
					NoHit();
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9,10,true);
						// The vampire branch flashes colors[2] and later restores colors[3],
						// instead of indices 0 and 1.
						appleColor2.renderer.material.color = colors[2];
						// Wrap mode is set on each hit here, because Awake only prepares the red
						// clip.
						vampireapple.animation["VampireHit"].wrapMode =  WrapMode.Once;
						vampireapple.animation.Play("VampireHit");
						vampireapple.animation["VampireHit"].speed = 1 / Time.timeScale;
						for (int i  = 0; i < enemyTriggers.Length; i ++)
						{
							enemyTriggers[i].active = false;
						}
						Invoke("CanHit", 3.0f);
						if (pauseButton != null)
						{
							pauseButton.active = false;
						}
						yield return new WaitForSeconds(1 * Time.timeScale);
						Time.timeScale = 1;
						yield return new WaitForSeconds(2 * 1);
						if (pauseButton != null)
						{
							pauseButton.active = true;
						}
						appleColor2.renderer.material.color = colors[3];
						for (int i  = 0; i < enemyTriggers.Length; i ++)
						{
							enemyTriggers[i].active = true;
						}
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				// Knife case for the vampire, matching the red branch apart from the objects and
				// colours.
				if (hit.gameObject.tag == "ChefKnife" && canHit)
				{
					NoHit();
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9,10,true);
						appleColor2.renderer.material.color = colors[2];
						vampireapple.animation["VampireHit"].wrapMode =  WrapMode.Once;
						vampireapple.animation.Play("VampireHit");
						vampireapple.animation["VampireHit"].speed = 1 / Time.timeScale;
						for (int i  = 0; i < enemyTriggers.Length; i ++)
						{
							enemyTriggers[i].active = false;
						}
						Invoke("CanHit", 3.0f);
						if (pauseButton != null)
						{
							pauseButton.active = false;
						}
						yield return new WaitForSeconds(1 * Time.timeScale);
						Time.timeScale = 1;
						yield return new WaitForSeconds(2 * 1);
						if (pauseButton != null)
						{
							pauseButton.active = true;
						}
						appleColor2.renderer.material.color = colors[3];
						for (int i  = 0; i < enemyTriggers.Length; i ++)
						{
							enemyTriggers[i].active = true;
						}
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				// "Danger" case for the vampire, with the same timing as the other branches.
				if (hit.gameObject.tag == "Danger" && canHit)
				{
					NoHit();
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9,10,true);
						appleColor2.renderer.material.color = colors[2];
						vampireapple.animation["VampireHit"].wrapMode =  WrapMode.Once;
						vampireapple.animation.Play("VampireHit");
						vampireapple.animation["VampireHit"].speed = 1 / Time.timeScale;
						for (int i  = 0; i < enemyTriggers.Length; i ++)
						{
							enemyTriggers[i].active = false;
						}
						Invoke("CanHit", 3.0f);
						if (pauseButton != null)
						{
							pauseButton.active = false;
						}
						yield return new WaitForSeconds(1 * Time.timeScale);
						Time.timeScale = 1;
						yield return new WaitForSeconds(2 * 1);
						if (pauseButton != null)
						{
							pauseButton.active = true;
						}
						appleColor2.renderer.material.color = colors[3];
						for (int i  = 0; i < enemyTriggers.Length; i ++)
						{
							enemyTriggers[i].active = true;
						}
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
				if (hit.gameObject.tag == "bullet1" && canHit)
				{
					NoHit();
					// Destroyed before OnDeath, as in the red bullet case.
					Destroy(hit.gameObject);
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9,10,true);
						appleColor2.renderer.material.color = colors[2];
						vampireapple.animation["VampireHit"].wrapMode =  WrapMode.Once;
						vampireapple.animation.Play("VampireHit");
						vampireapple.animation["VampireHit"].speed = 1 / Time.timeScale;
						for (int i  = 0; i < enemyTriggers.Length; i ++)
						{
							enemyTriggers[i].active = false;
						}
						Invoke("CanHit", 3.0f);
						if (pauseButton != null)
						{
							pauseButton.active = false;
						}
						yield return new WaitForSeconds(1 * Time.timeScale);
						Time.timeScale = 1;
						yield return new WaitForSeconds(2 * 1);
						if (pauseButton != null)
						{
							pauseButton.active = true;
						}
						appleColor2.renderer.material.color = colors[3];
						for (int i  = 0; i < enemyTriggers.Length; i ++)
						{
							enemyTriggers[i].active = true;
						}
						// Restores the layer collisions, ending the vampire hit sequence just as
						// the red one ends.
						Physics.IgnoreLayerCollision(9,10,false);
					}
				}
			}
		}
	}
}
