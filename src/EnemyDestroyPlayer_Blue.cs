/*
 * Handles what happens when this object's CharacterController bumps into tagged hazards, in one of
 * two modes set by the red and blue flags. In red mode a hazard hit calls OnDeath on the sibling
 * BlueController. While hitCount is below 3 it also runs a hit sequence: the game clock nearly
 * freezes for about a real second, the hit animation and colour flash play, and enemy death
 * triggers, the GameController object and collisions between layers 9 and 10 are switched off.
 * After two further normal seconds these are restored, and the Invoked CanHit reopens hits. In
 * blue mode, while a Player2-tagged object exists, touched hazards are destroyed with a sound and
 * an explosion prefab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class EnemyDestroyPlayer_Blue : MonoBehaviour
{
	/// <summary>
	/// Found once in Awake; snowball and snowMan hits in blue mode place an explosion at its
	/// position and destroy it.
	/// </summary>
	private GameObject snowMan;
	private int jumpHeight;
	/// <summary>
	/// Player-tagged object whose RedHit clip plays on each red-mode hit; Awake reads its animation
	/// at once, so that object and clip must exist by then.
	/// </summary>
	private GameObject redapple;
	private GameObject blueapple;
	public Transform wormExplosion;
	public Transform snowExplosion;
	public Transform redExplosion;
	/// <summary>
	/// Its renderer's material colour is set to colors[0] when a hit starts and to colors[1] when
	/// the sequence ends.
	/// </summary>
	private GameObject appleColor;
	/// <summary>
	/// Two entries from the constructor. Index 0 is the hit flash and index 1 the colour restored
	/// afterwards, so at least two are needed.
	/// </summary>
	public Color[] colors;
	/// <summary>
	/// Gates the hit sequence: at 3 or more, a hit still calls OnDeath but nothing is slowed,
	/// flashed or disabled. Nothing in this class changes it.
	/// </summary>
	public int hitCount;
	/// <summary>
	/// The red and blue branches are tested separately, so with both set a single collision runs
	/// both.
	/// </summary>
	public bool red;
	public bool blue;
	/// <summary>
	/// Cleared by NoHit at the start of a red-mode hit and set again by the Invoked CanHit, so hits
	/// landing in between are ignored.
	/// </summary>
	public bool canHit;
	public AudioClip audioHit;
	public AudioClip enemyHit;
	private GameObject pauseButton;

	/// <summary>
	/// Defaults that Unity applies before serialized Inspector values overwrite them.
	/// </summary>
	public EnemyDestroyPlayer_Blue()
	{
		jumpHeight = 5;
		colors = new Color[2];
		red = true;
		canHit = true;
	}

	public virtual void Awake()
	{
		// FindWithTag returns null when nothing active has the tag; pauseButton is null-checked
		// later, but redapple is used on the next line.
		pauseButton = GameObject.FindWithTag("GameController");
		redapple = GameObject.FindWithTag("Player");
		redapple.animation["RedHit"].wrapMode = WrapMode.Once;
		appleColor = GameObject.FindWithTag("ColorFlash");
		snowMan = GameObject.FindWithTag("snowMan");
	}

	public virtual void NoHit()
	{
		canHit = false;
	}

	public virtual void CanHit()
	{
		canHit = true;
	}

	/// <summary>
	/// Unity runs this collision message as a coroutine because it returns IEnumerator, so the
	/// yields below spread one hit across several frames.
	/// </summary>
	public virtual IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (enabled)
		{
			// Looked up on every collision. FindGameObjectsWithTag only returns active objects,
			// and this same array is used later to turn back on exactly the triggers this hit
			// turned off.
			var enemyTriggers = GameObject.FindGameObjectsWithTag("EnemyDeathTrigger");
			var controllerScript = (BlueController)GetComponent(typeof(BlueController));
			if (red)
			{
				if (hit.gameObject.tag==("EnemyWorm") && canHit)
				{
					NoHit();
					// Runs before the hitCount test, so it is called even when the hit sequence is
					// skipped.
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						// Time.timeScale is global: the whole game runs 10000 times slower until
						// it is reset to 1.
						Time.timeScale = 0.0001f;
						// Switched back on at the end of the sequence; the setting is global to
						// the physics engine.
						Physics.IgnoreLayerCollision(9, 10, true);
						appleColor.renderer.material.color = colors[0];
						redapple.animation["RedHit"].wrapMode = WrapMode.Once;
						redapple.animation.Play("RedHit");
						// 1 / 0.0001 = 10000, so at the slowed clock the clip still plays at its
						// normal real-time rate.
						redapple.animation["RedHit"].speed = 1f / Time.timeScale;
						{
							for (var i = 0; i < enemyTriggers.Length; ++i)
							{
								var trigger = enemyTriggers[i];
								trigger.active = false;
							}
						}
						// Invoke counts scaled time, so the 3 seconds barely advance during the
						// slow phase. CanHit fires about 3 seconds after the clock returns to 1,
						// roughly a second after this sequence finishes.
						Invoke("CanHit", 3f);
						if (pauseButton!=null)
						{
							pauseButton.active = false;
						}
						// 1 * 0.0001 = 0.0001 scaled seconds, which at timeScale 0.0001 lasts
						// about one real second.
						yield return new WaitForSeconds(1 * Time.timeScale);
						Time.timeScale = 1f;
						yield return new WaitForSeconds(2);
						if (pauseButton!=null)
						{
							pauseButton.active = true;
						}
						appleColor.renderer.material.color = colors[1];
						{
							// Re-enables only the triggers captured at the start of this hit.
							for (var i = 0; i < enemyTriggers.Length; ++i)
							{
								var trigger = enemyTriggers[i];
								trigger.active = true;
							}
						}
						Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				// Same sequence as the EnemyWorm branch, for redWorm hits.
				if (hit.gameObject.tag==("redWorm") && canHit)
				{
					NoHit();
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9, 10, true);
						appleColor.renderer.material.color = colors[0];
						redapple.animation["RedHit"].wrapMode = WrapMode.Once;
						redapple.animation.Play("RedHit");
						redapple.animation["RedHit"].speed = 1f / Time.timeScale;
						{
							for (var i = 0; i < enemyTriggers.Length; ++i)
							{
								var trigger = enemyTriggers[i];
								trigger.active = false;
							}
						}
						Invoke("CanHit", 3f);
						if (pauseButton!=null)
						{
							pauseButton.active = false;
						}
						yield return new WaitForSeconds(1 * Time.timeScale);
						Time.timeScale = 1f;
						yield return new WaitForSeconds(2);
						if (pauseButton!=null)
						{
							pauseButton.active = true;
						}
						appleColor.renderer.material.color = colors[1];
						{
							for (var i = 0; i < enemyTriggers.Length; ++i)
							{
								var trigger = enemyTriggers[i];
								trigger.active = true;
							}
						}
						Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				// Same sequence for ChefKnife hits.
				if (hit.gameObject.tag==("ChefKnife") && canHit)
				{
					NoHit();
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9, 10, true);
						appleColor.renderer.material.color = colors[0];
						redapple.animation["RedHit"].wrapMode = WrapMode.Once;
						redapple.animation.Play("RedHit");
						redapple.animation["RedHit"].speed = 1f / Time.timeScale;
						{
							for (var i = 0; i < enemyTriggers.Length; ++i)
							{
								var trigger = enemyTriggers[i];
								trigger.active = false;
							}
						}
						Invoke("CanHit", 3f);
						if (pauseButton!=null)
						{
							pauseButton.active = false;
						}
						yield return new WaitForSeconds(1 * Time.timeScale);
						Time.timeScale = 1f;
						yield return new WaitForSeconds(2);
						if (pauseButton!=null)
						{
							pauseButton.active = true;
						}
						appleColor.renderer.material.color = colors[1];
						{
							for (var i = 0; i < enemyTriggers.Length; ++i)
							{
								var trigger = enemyTriggers[i];
								trigger.active = true;
							}
						}
						Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				// Same sequence for Danger hits.
				if (hit.gameObject.tag==("Danger") && canHit)
				{
					NoHit();
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9, 10, true);
						appleColor.renderer.material.color = colors[0];
						redapple.animation["RedHit"].wrapMode = WrapMode.Once;
						redapple.animation.Play("RedHit");
						redapple.animation["RedHit"].speed = 1f / Time.timeScale;
						{
							for (var i = 0; i < enemyTriggers.Length; ++i)
							{
								var trigger = enemyTriggers[i];
								trigger.active = false;
							}
						}
						Invoke("CanHit", 3f);
						if (pauseButton!=null)
						{
							pauseButton.active = false;
						}
						yield return new WaitForSeconds(1 * Time.timeScale);
						Time.timeScale = 1f;
						yield return new WaitForSeconds(2);
						if (pauseButton!=null)
						{
							pauseButton.active = true;
						}
						appleColor.renderer.material.color = colors[1];
						{
							for (var i = 0; i < enemyTriggers.Length; ++i)
							{
								var trigger = enemyTriggers[i];
								trigger.active = true;
							}
						}
						Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				// Same sequence for bullet1 hits, except that the bullet itself is also destroyed.
				if (hit.gameObject.tag==("bullet1") && canHit)
				{
					NoHit();
					UnityEngine.Object.Destroy(hit.gameObject);
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9, 10, true);
						appleColor.renderer.material.color = colors[0];
						redapple.animation["RedHit"].wrapMode = WrapMode.Once;
						redapple.animation.Play("RedHit");
						redapple.animation["RedHit"].speed = 1f / Time.timeScale;
						{
							for (var i = 0; i < enemyTriggers.Length; ++i)
							{
								var trigger = enemyTriggers[i];
								trigger.active = false;
							}
						}
						Invoke("CanHit", 3f);
						if (pauseButton!=null)
						{
							pauseButton.active = false;
						}
						yield return new WaitForSeconds(1 * Time.timeScale);
						Time.timeScale = 1f;
						yield return new WaitForSeconds(2);
						if (pauseButton!=null)
						{
							pauseButton.active = true;
						}
						appleColor.renderer.material.color = colors[1];
						{
							for (var i = 0; i < enemyTriggers.Length; ++i)
							{
								var trigger = enemyTriggers[i];
								trigger.active = true;
							}
						}
						Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
			}
			// Blue mode ignores canHit and hitCount, so every matching contact destroys the
			// hazard.
			if (blue)
			{
				// Looked up again on each collision; with no Player2-tagged object present, blue
				// mode does nothing.
				blueapple = GameObject.FindWithTag("Player2");
				if (blueapple!=null)
				{
					if (hit.gameObject.tag==("EnemyWorm"))
					{
						audio.PlayOneShot(enemyHit);
						// Object.Destroy takes effect at the end of the frame, so hit.transform is
						// still readable for the explosion on the next line.
						UnityEngine.Object.Destroy(hit.gameObject);
						UnityEngine.Object.Instantiate(wormExplosion, hit.transform.position, wormExplosion.transform.rotation);
					}
					if (hit.gameObject.tag==("snowBall") && hit.gameObject!=null)
					{
						audio.PlayOneShot(enemyHit);
						UnityEngine.Object.Destroy(hit.gameObject);
						// A snowball hit also destroys the snowMan found in Awake, if it is still there.
						// One explosion appears at each position.
						if (snowMan != null)
							UnityEngine.Object.Instantiate(snowExplosion, snowMan.transform.position, snowExplosion.transform.rotation);
						UnityEngine.Object.Instantiate(snowExplosion, hit.transform.position, snowExplosion.transform.rotation);
						UnityEngine.Object.Destroy(snowMan);
					}
					// Unlike the snowBall branch, the explosion uses the snowMan stored in Awake,
					// not the touched object.
					if (hit.gameObject.tag==("snowMan") && hit.gameObject!=null)
					{
						audio.PlayOneShot(enemyHit);
						UnityEngine.Object.Destroy(hit.gameObject);
						UnityEngine.Object.Instantiate(snowExplosion, snowMan.transform.position, snowExplosion.transform.rotation);
						UnityEngine.Object.Destroy(snowMan);
					}
					if (hit.gameObject.tag==("ChefKnife"))
					{
						audio.PlayOneShot(enemyHit);
						UnityEngine.Object.Destroy(hit.gameObject);
						UnityEngine.Object.Instantiate(wormExplosion, hit.transform.position, wormExplosion.transform.rotation);
					}
					if (hit.gameObject.tag==("redWorm"))
					{
						audio.PlayOneShot(enemyHit);
						UnityEngine.Object.Destroy(hit.gameObject);
						UnityEngine.Object.Instantiate(redExplosion, hit.transform.position, redExplosion.transform.rotation);
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
