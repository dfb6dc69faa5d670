/*
 * Handles the player's collisions with hazards. Each hit on an object tagged EnemyWorm, ChefKnife,
 * Danger, EnemySpider or bullet1 calls OnDeath on the sibling DashVampireController. While
 * hitCount is below 3 it then runs a hit sequence: time nearly stops for about a real second while
 * the VampireHit animation plays at normal pace, and the ColorFlash object is tinted. During that
 * sequence the enemy death triggers, collisions between layers 9 and 10 and the GameController
 * object are switched off, then all of them are restored. The canHit flag is cleared by NoHit and
 * set again by a delayed CanHit, so one contact can't start overlapping sequences.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Dash_EnemyDestroyPlayer_Vampire : MonoBehaviour
{
	/// <summary>
	/// Its renderer is tinted to colors[0] during a hit and back to colors[1] afterwards. It is
	/// found by the ColorFlash tag in Awake.
	/// </summary>
	private GameObject appleColor;

	private GameObject appleColor2;

	/// <summary>
	/// Only indices 0 and 1 are read here, so the array needs at least two entries.
	/// </summary>
	public Color[] colors = new Color[4];

	private GameObject privalin1;

	/// <summary>
	/// While this is false, collisions in this component have no effect at all.
	/// </summary>
	public bool privalin = true;

	/// <summary>
	/// Compared against 3 before each hit sequence; nothing in this component changes it.
	/// </summary>
	public int hitCount;

	/// <summary>
	/// Cleared at the start of a hit and set back by the CanHit invoke 3 game seconds later, so
	/// further contacts in that window are ignored.
	/// </summary>
	public bool canHit = true;

	public AudioClip audioHit;

	/// <summary>
	/// May be null when no object carries the GameController tag; every use checks for that.
	/// </summary>
	private GameObject pauseButton;

	public void Awake ()
	{
		pauseButton = GameObject.FindWithTag("GameController");
		privalin1 = GameObject.FindWithTag("Player");
		// ClampForever makes the hit animation hold its last frame once it ends instead of
		// looping.
		privalin1.animation["VampireHit"].wrapMode = WrapMode.ClampForever;
		appleColor = GameObject.FindWithTag("ColorFlash");
	}

	public void NoHit ()
	{
		canHit = false;
	}

	/// <summary>
	/// Called by name through Invoke in the hit sequence, so renaming it silently stops canHit from
	/// coming back.
	/// </summary>
	public void CanHit ()
	{
		canHit = true;
	}

	/// <summary>
	/// Written as an iterator so the hit sequence can wait across frames between freezing and
	/// restoring the game.
	/// </summary>
	public IEnumerator OnControllerColliderHit (ControllerColliderHit hit)
	{
		if (enabled)
		{
			// Gathered before any trigger is switched off, because inactive objects can no longer
			// be found by tag; the same array is used to turn them back on.
			GameObject[] enemyTriggers = GameObject.FindGameObjectsWithTag("EnemyDeathTrigger");
			DashVampireController controllerScript = GetComponent(typeof(DashVampireController)) as DashVampireController;
			if (privalin)
			{
				// All five tag branches run the same sequence; only the bullet1 branch also
				// destroys what was hit.
				if (hit.gameObject.tag == "EnemyWorm" && canHit)
				{
					// Cleared first so that contacts in later frames skip every branch while the
					// sequence is running.
					NoHit();
					controllerScript.OnDeath();
					// OnDeath has already run even when hitCount is 3 or more; in that case only
					// the freeze-and-restore sequence is skipped.
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						// A near-zero scale rather than 0 lets the scaled wait below still finish.
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9, 10, true);
						appleColor.renderer.material.color = colors[0];
						privalin1.animation["VampireHit"].wrapMode = WrapMode.ClampForever;
						privalin1.animation.Play("VampireHit");
						// The speed is 1 / 0.0001 = 10000, which cancels the slowdown so the
						// animation plays at its normal real-time pace.
						privalin1.animation["VampireHit"].speed = 1 / Time.timeScale;
						foreach (GameObject enemyTrigger in enemyTriggers)
						{
							enemyTrigger.active = false;
						}
						// Invoke counts scaled time. With a hit at T, time stays frozen until
						// about T+0.0001, then runs 2 more seconds, so CanHit runs at T+3, about a
						// second after everything is restored.
						Invoke("CanHit", 3);
						if (pauseButton != null)
						{
							pauseButton.active = false;
						}
						// 1 * 0.0001 = 0.0001 game seconds, which at that scale takes about one
						// real second.
						yield return new WaitForSeconds(1 * Time.timeScale);
						Time.timeScale = 1;
						// Triggers, layer collisions and the pause control stay off for 2 more
						// seconds at normal speed.
						yield return new WaitForSeconds(2);
						if (pauseButton != null)
						{
							pauseButton.active = true;
						}
						appleColor.renderer.material.color = colors[1];
						foreach (GameObject enemyTrigger in enemyTriggers)
						{
							enemyTrigger.active = true;
						}
						Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				if (hit.gameObject.tag == "ChefKnife" && canHit)
				{
					NoHit();
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9, 10, true);
						appleColor.renderer.material.color = colors[0];
						privalin1.animation["VampireHit"].wrapMode = WrapMode.ClampForever;
						privalin1.animation.Play("VampireHit");
						privalin1.animation["VampireHit"].speed = 1 / Time.timeScale;
						foreach (GameObject enemyTrigger in enemyTriggers)
						{
							enemyTrigger.active = false;
						}
						Invoke("CanHit", 3);
						if (pauseButton != null)
						{
							pauseButton.active = false;
						}
						yield return new WaitForSeconds(1 * Time.timeScale);
						Time.timeScale = 1;
						yield return new WaitForSeconds(2);
						if (pauseButton != null)
						{
							pauseButton.active = true;
						}
						appleColor.renderer.material.color = colors[1];
						foreach (GameObject enemyTrigger in enemyTriggers)
						{
							enemyTrigger.active = true;
						}
						Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				if (hit.gameObject.tag == "Danger" && canHit)
				{
					NoHit();
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9, 10, true);
						appleColor.renderer.material.color = colors[0];
						privalin1.animation["VampireHit"].wrapMode = WrapMode.ClampForever;
						privalin1.animation.Play("VampireHit");
						privalin1.animation["VampireHit"].speed = 1 / Time.timeScale;
						foreach (GameObject enemyTrigger in enemyTriggers)
						{
							enemyTrigger.active = false;
						}
						Invoke("CanHit", 3);
						if (pauseButton != null)
						{
							pauseButton.active = false;
						}
						yield return new WaitForSeconds(1 * Time.timeScale);
						Time.timeScale = 1;
						yield return new WaitForSeconds(2);
						if (pauseButton != null)
						{
							pauseButton.active = true;
						}
						appleColor.renderer.material.color = colors[1];
						foreach (GameObject enemyTrigger in enemyTriggers)
						{
							enemyTrigger.active = true;
						}
						Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				if (hit.gameObject.tag == "EnemySpider" && canHit)
				{
					NoHit();
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9, 10, true);
						appleColor.renderer.material.color = colors[0];
						privalin1.animation["VampireHit"].wrapMode = WrapMode.ClampForever;
						privalin1.animation.Play("VampireHit");
						privalin1.animation["VampireHit"].speed = 1 / Time.timeScale;
						foreach (GameObject enemyTrigger in enemyTriggers)
						{
							enemyTrigger.active = false;
						}
						Invoke("CanHit", 3);
						if (pauseButton != null)
						{
							pauseButton.active = false;
						}
						yield return new WaitForSeconds(1 * Time.timeScale);
						Time.timeScale = 1;
						yield return new WaitForSeconds(2);
						if (pauseButton != null)
						{
							pauseButton.active = true;
						}
						appleColor.renderer.material.color = colors[1];
						foreach (GameObject enemyTrigger in enemyTriggers)
						{
							enemyTrigger.active = true;
						}
						Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				// Destroying the bullet keeps the same object from hitting again once canHit
				// returns.
				if (hit.gameObject.tag == "bullet1" && canHit)
				{
					NoHit();
					Destroy(hit.gameObject);
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9, 10, true);
						appleColor.renderer.material.color = colors[0];
						privalin1.animation["VampireHit"].wrapMode = WrapMode.ClampForever;
						privalin1.animation.Play("VampireHit");
						privalin1.animation["VampireHit"].speed = 1 / Time.timeScale;
						foreach (GameObject enemyTrigger in enemyTriggers)
						{
							enemyTrigger.active = false;
						}
						Invoke("CanHit", 3);
						if (pauseButton != null)
						{
							pauseButton.active = false;
						}
						yield return new WaitForSeconds(1 * Time.timeScale);
						Time.timeScale = 1;
						yield return new WaitForSeconds(2);
						if (pauseButton != null)
						{
							pauseButton.active = true;
						}
						appleColor.renderer.material.color = colors[1];
						foreach (GameObject enemyTrigger in enemyTriggers)
						{
							enemyTrigger.active = true;
						}
						Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
			}
		}
	}
}
