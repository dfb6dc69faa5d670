/*
 * Reacts to the character controller touching hazards by running a timed hit sequence as a
 * coroutine. Awake caches tagged scene objects, and each collision checks the other object's tag
 * against five hazard tags, once for the red setup and once for the yellow one. canHit is cleared
 * by NoHit and reset by a delayed CanHit, and it blocks repeat hits. A matching hit calls OnDeath
 * on the sibling PlatformerController. While hitCount is below 3 it also nearly freezes game time,
 * plays the "RedHit" clip at a compensating speed, tints a flash material, and turns off the
 * EnemyDeathTrigger objects and the pauseButton object. It ignores collisions between layers 9 and
 * 10, then restores all of these about three real seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Platformer_EnemyDestroyPlayer : MonoBehaviour 
{
	/// <summary>
	/// Renderer whose material is tinted colors[0] on a red hit and colors[1] afterwards; it is
	/// found by the ColorFlash tag in Awake.
	/// </summary>
	private GameObject appleColor;
	/// <summary>
	/// Yellow counterpart of appleColor, looked up by the ColorFlash2 tag on each collision while
	/// yellow is true, then tinted colors[2] and later colors[3].
	/// </summary>
	private GameObject appleColor2;
	/// <summary>
	/// Only indices 0 to 3 are read: 0 and 1 for the red flash and restore, 2 and 3 for the yellow
	/// one. An array resized in the inspector needs at least four entries when yellow is used.
	/// </summary>
	public Color[] colors = new Color[4];
	private GameObject redapple;
	private GameObject yellowapple;
	/// <summary>
	/// red and yellow are tested independently, so both can be true; the first block whose tag
	/// matches clears canHit, which makes every later tag check in the same call fail.
	/// </summary>
	public bool red = true;
	public bool yellow;
	/// <summary>
	/// In this class it is only read, as the hitCount &lt; 3 guard; at 3 or more a hit still clears
	/// canHit and calls OnDeath but skips the slow-motion sequence.
	/// </summary>
	public int hitCount;
	/// <summary>
	/// Stays false from NoHit until CanHit runs three scaled seconds later through Invoke; while
	/// false, no new hit is accepted.
	/// </summary>
	public bool canHit = true;
	public AudioClip audioHit;
	private GameObject pauseButton; 
	public virtual void Awake ()
	{
		// May be null; every use below checks for that first.
		pauseButton = GameObject.FindWithTag("GameController");
		redapple = GameObject.FindWithTag("Player");
		// FindWithTag returns null when nothing carries the Player tag, so this line requires such
		// an object with an Animation that has a "RedHit" state. Clamp makes the clip stop after
		// one pass rather than loop.
		redapple.animation["RedHit"].wrapMode = WrapMode.Clamp;
		appleColor = GameObject.FindWithTag("ColorFlash");
	}

	public virtual void NoHit ()
	{
		canHit = false;
	}

	/// <summary>
	/// Called by name through Invoke, so renaming it would stop the delayed reset without any
	/// compile error.
	/// </summary>
	public virtual void CanHit ()
	{
		canHit = true;
	}

	/// <summary>
	/// Because it returns IEnumerator, Unity runs it as a coroutine, so the waits below span frames
	/// while physics keeps sending collisions; canHit keeps those from starting a second sequence.
	/// </summary>
	public virtual IEnumerator OnControllerColliderHit (ControllerColliderHit hit)
	{
		// Collision messages still reach a disabled component, so this check is what makes
		// disabling the script turn hits off.
		if (enabled)
		{
			// Collected before anything is deactivated. FindGameObjectsWithTag returns only active
			// objects, so this same array is needed later to switch them back on.
			GameObject[] enemyTriggers = GameObject.FindGameObjectsWithTag("EnemyDeathTrigger");
			// OnDeath is called on this component for every accepted hit, whatever hitCount is.
			PlatformerController controllerScript = (PlatformerController) GetComponent(typeof(PlatformerController));
			if (red)
			{
				// The EnemyWorm, ChefKnife, Danger, EnemySpider and bullet1 blocks differ only in
				// that bullet1 also destroys the projectile.
				if (hit.gameObject.tag == "EnemyWorm" && canHit)
				{
					NoHit();
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						// A time scale of 0.0001 nearly stops gameplay; the waits and animation
						// speed below are worked out against this value.
						Time.timeScale = 0.0001f;
						// Collisions between layers 9 and 10 stay off until the end of the
						// sequence.
						Physics.IgnoreLayerCollision(9, 10, true);
						appleColor.renderer.material.color = colors[0];
						redapple.animation["RedHit"].wrapMode = WrapMode.Clamp;
						redapple.animation.Play("RedHit");
						// Speed 1 / 0.0001 = 10000 offsets the slowed clock, so the clip plays at
						// about its normal real-time pace.
						redapple.animation["RedHit"].speed = (1 / Time.timeScale);
						int i = 0;
						int l = enemyTriggers.Length;
						for (; i < l; i++)
						{
							enemyTriggers[i].active = false;
						}
						// Invoke counts scaled time. About 0.0001 passes in the first real second
						// and 2 in the next two, so the three-second delay ends roughly one real
						// second after this block finishes.
						Invoke("CanHit", 3);
						if (pauseButton != null)
						{
							pauseButton.active = false;
						}
						// 1 * 0.0001 scaled seconds at a time scale of 0.0001 lasts about one real
						// second, the near-frozen pause in which the hit clip plays.
						yield return new WaitForSeconds(1 * Time.timeScale);
						// Normal speed returns before the second wait, so its 2 seconds are also
						// real seconds.
						Time.timeScale = 1;
						yield return new WaitForSeconds(2);
						if (pauseButton != null)
						{
							pauseButton.active = true;
						}
						appleColor.renderer.material.color = colors[1];
						int j = 0;
						int m = enemyTriggers.Length;
						for (; j < m; j++)
						{
							enemyTriggers[j].active = true;
						}
						// Layer collisions come back only after the triggers are active again.
						Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				// Same sequence as the EnemyWorm block.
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
						redapple.animation["RedHit"].wrapMode = WrapMode.Clamp;
						redapple.animation.Play("RedHit");
						redapple.animation["RedHit"].speed = (1 / Time.timeScale);
						int i = 0;
						int l = enemyTriggers.Length;
						for (; i < l; i++)
						{
							enemyTriggers[i].active = false;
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
						int j = 0;
						int m = enemyTriggers.Length;
						for (; j < m; j++)
						{
							enemyTriggers[j].active = true;
						}
						Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				// Same sequence as the EnemyWorm block.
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
						redapple.animation["RedHit"].wrapMode = WrapMode.Clamp;
						redapple.animation.Play("RedHit");
						redapple.animation["RedHit"].speed = (1 / Time.timeScale);
						int i = 0;
						int l = enemyTriggers.Length;
						for (; i < l; i++)
						{
							enemyTriggers[i].active = false;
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
						int j = 0;
						int m = enemyTriggers.Length;
						for (; j < m; j++)
						{
							enemyTriggers[j].active = true;
						}
						Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				// Same sequence as the EnemyWorm block.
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
						redapple.animation["RedHit"].wrapMode = WrapMode.Clamp;
						redapple.animation.Play("RedHit");
						redapple.animation["RedHit"].speed = (1 / Time.timeScale);
						int i = 0;
						int l = enemyTriggers.Length;
						for (; i < l; i++)
						{
							enemyTriggers[i].active = false;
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
						int j = 0;
						int m = enemyTriggers.Length;
						for (; j < m; j++)
						{
							enemyTriggers[j].active = true;
						}
						Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				if (hit.gameObject.tag == "bullet1" && canHit)
				{
					NoHit();
					// The projectile is removed on any accepted hit, even when hitCount is 3 or
					// more.
					Destroy(hit.gameObject);
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9, 10, true);
						appleColor.renderer.material.color = colors[0];
						redapple.animation["RedHit"].wrapMode = WrapMode.Clamp;
						redapple.animation.Play("RedHit");
						redapple.animation["RedHit"].speed = (1 / Time.timeScale);
						int i = 0;
						int l = enemyTriggers.Length;
						for (; i < l; i++)
						{
							enemyTriggers[i].active = false;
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
						int j = 0;
						int m = enemyTriggers.Length;
						for (; j < m; j++)
						{
							enemyTriggers[j].active = true;
						}
						Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
			}
			if (yellow)
			{
				// These lookups run on every collision while yellow is true, even when no tag
				// matches. Objects tagged ColorFlash2 and Player2 must exist then.
				appleColor2 = GameObject.FindWithTag("ColorFlash2");
				yellowapple = GameObject.FindWithTag("Player2");
				if (hit.gameObject.tag == "EnemyWorm" && canHit)
				{
					NoHit();
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9, 10, true);
						// The yellow blocks mirror the red ones but tint appleColor2 with
						// colors[2] and animate yellowapple.
						appleColor2.renderer.material.color = colors[2];
						// The yellow object plays a state with the same "RedHit" name, so its
						// Animation must have one by that name.
						yellowapple.animation["RedHit"].wrapMode = WrapMode.Clamp;
						yellowapple.animation.Play("RedHit");
						yellowapple.animation["RedHit"].speed = (1 / Time.timeScale);
						int i = 0;
						int l = enemyTriggers.Length;
						for (; i < l; i++)
						{
							enemyTriggers[i].active = false;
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
						// colors[3] is the yellow tint restored after the flash.
						appleColor2.renderer.material.color = colors[3];
						int j = 0;
						int m = enemyTriggers.Length;
						for (; j < m; j++)
						{
							enemyTriggers[j].active = true;
						}
						Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				// Same sequence as the yellow EnemyWorm block.
				if (hit.gameObject.tag == "ChefKnife" && canHit)
				{
					NoHit();
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9, 10, true);
						appleColor2.renderer.material.color = colors[2];
						yellowapple.animation["RedHit"].wrapMode = WrapMode.Clamp;
						yellowapple.animation.Play("RedHit");
						yellowapple.animation["RedHit"].speed = (1 / Time.timeScale);
						int i = 0;
						int l = enemyTriggers.Length;
						for (; i < l; i++)
						{
							enemyTriggers[i].active = false;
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
						appleColor2.renderer.material.color = colors[3];
						int j = 0;
						int m = enemyTriggers.Length;
						for (; j < m; j++)
						{
							enemyTriggers[j].active = true;
						}
						Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				// Same sequence as the yellow EnemyWorm block.
				if (hit.gameObject.tag == "Danger" && canHit)
				{
					NoHit();
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9, 10, true);
						appleColor2.renderer.material.color = colors[2];
						yellowapple.animation["RedHit"].wrapMode = WrapMode.Clamp;
						yellowapple.animation.Play("RedHit");
						yellowapple.animation["RedHit"].speed = (1 / Time.timeScale);
						int i = 0;
						int l = enemyTriggers.Length;
						for (; i < l; i++)
						{
							enemyTriggers[i].active = false;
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
						appleColor2.renderer.material.color = colors[3];
						int j = 0;
						int m = enemyTriggers.Length;
						for (; j < m; j++)
						{
							enemyTriggers[j].active = true;
						}
						Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				// Same sequence as the yellow EnemyWorm block.
				if (hit.gameObject.tag == "EnemySpider" && canHit)
				{
					NoHit();
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9, 10, true);
						appleColor2.renderer.material.color = colors[2];
						yellowapple.animation["RedHit"].wrapMode = WrapMode.Clamp;
						yellowapple.animation.Play("RedHit");
						yellowapple.animation["RedHit"].speed = (1 / Time.timeScale);
						int i = 0;
						int l = enemyTriggers.Length;
						for (; i < l; i++)
						{
							enemyTriggers[i].active = false;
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
						appleColor2.renderer.material.color = colors[3];
						int j = 0;
						int m = enemyTriggers.Length;
						for (; j < m; j++)
						{
							enemyTriggers[j].active = true;
						}
						Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				if (hit.gameObject.tag == "bullet1" && canHit)
				{
					NoHit();
					// As in the red branch, the projectile is destroyed whatever hitCount is.
					Destroy(hit.gameObject);
					controllerScript.OnDeath();
					if (hitCount < 3)
					{
						audio.PlayOneShot(audioHit);
						Time.timeScale = 0.0001f;
						Physics.IgnoreLayerCollision(9, 10, true);
						appleColor2.renderer.material.color = colors[2];
						yellowapple.animation["RedHit"].wrapMode = WrapMode.Clamp;
						yellowapple.animation.Play("RedHit");
						yellowapple.animation["RedHit"].speed = (1 / Time.timeScale);
						int i = 0;
						int l = enemyTriggers.Length;
						for (; i < l; i++)
						{
							enemyTriggers[i].active = false;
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
						appleColor2.renderer.material.color = colors[3];
						int j = 0;
						int m = enemyTriggers.Length;
						for (; j < m; j++)
						{
							enemyTriggers[j].active = true;
						}
						Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Its body is empty, so calling it has no effect.
	/// </summary>
	public virtual void Main ()
	{
	}
}
