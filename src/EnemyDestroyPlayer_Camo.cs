/// <summary>
/// Reacts to the character controller running into objects tagged EnemyWorm, ChefKnife, Danger or
/// bullet1 by calling OnDeath on a CamoController on the same object and, while hitCount is below
/// 3, playing a hit sequence. The sequence nearly freezes game time, turns off collisions between
/// layers 9 and 10, deactivates every EnemyDeathTrigger object and the GameController-tagged
/// object, plays a hit animation at real-time speed, then restores it all a few real seconds later.
/// The red and camo flags choose the look: the Player-tagged object's RedHit clip plus a color
/// flash, or the Player2-tagged object's CamoHit clip. canHit gates every branch; NoHit clears it
/// on each handled hit and a delayed Invoke of CanHit sets it again. Awake has to run first, since
/// the handler uses the objects it finds by tag without null checks, apart from the pause button.
/// </summary>
[System.Serializable]
public class EnemyDestroyPlayer_Camo : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Object found by the ColorFlash tag; its material color is set to colors[0] during a red hit
	/// and to colors[1] afterwards.
	/// </summary>
	private UnityEngine.GameObject appleColor;

	/// <summary>
	/// Sized to two by the constructor: index 0 is the flash color while the red hit plays, index 1
	/// is the color applied once it ends.
	/// </summary>
	public UnityEngine.Color[] colors;

	/// <summary>
	/// Object tagged Player that carries the RedHit animation, looked up once in Awake.
	/// </summary>
	private UnityEngine.GameObject redapple;

	/// <summary>
	/// Object tagged Player2 that carries the CamoHit animation; it is looked up again on every
	/// collision while camo is set, not in Awake.
	/// </summary>
	private UnityEngine.GameObject camoapple;

	/// <summary>
	/// Both flags are checked one after the other, so if both are true a single hit is handled by
	/// the red branch only, because it clears canHit before the camo checks run.
	/// </summary>
	public bool red;

	public bool camo;

	/// <summary>
	/// Read but never changed in this class; at 3 or more a hit still clears canHit and calls
	/// OnDeath, but skips the hit sequence, including the Invoke that sets canHit back to true.
	/// </summary>
	public int hitCount;

	/// <summary>
	/// Guards against handling several hits at once; it stays false from the first handled hit
	/// until CanHit runs.
	/// </summary>
	public bool canHit;

	public UnityEngine.AudioClip audioHit;

	private UnityEngine.GameObject pauseButton;

	/// <summary>
	/// Defaults: two colors, the red look active and hits accepted.
	/// </summary>
	public EnemyDestroyPlayer_Camo()
	{
		this.colors = new UnityEngine.Color[2];
		this.red = true;
		this.canHit = true;
	}

	public virtual void Awake()
	{
		this.pauseButton = UnityEngine.GameObject.FindWithTag("GameController");
		this.redapple = UnityEngine.GameObject.FindWithTag("Player");
		// Sets RedHit to play once; each red hit sets this again before playing the clip.
		this.redapple.animation["RedHit"].wrapMode = UnityEngine.WrapMode.Once;
		this.appleColor = UnityEngine.GameObject.FindWithTag("ColorFlash");
	}

	public virtual void NoHit()
	{
		this.canHit = false;
	}

	public virtual void CanHit()
	{
		this.canHit = true;
	}

	/// <summary>
	/// Unity runs this collision message as a coroutine because it returns IEnumerator, so the
	/// waits below suspend it across frames while other collisions can still start new runs, which
	/// canHit then turns away.
	/// </summary>
	public virtual System.Collections.IEnumerator OnControllerColliderHit(UnityEngine.ControllerColliderHit hit)
	{
		if (this.enabled)
		{
			// Captured before the triggers are switched off, so the same array can turn them back
			// on later; objects that are already inactive are not found and so are not touched.
			UnityEngine.GameObject[] enemyTriggers = UnityEngine.GameObject.FindGameObjectsWithTag("EnemyDeathTrigger");
			// Assumed to be on the same GameObject; it is used without a null check.
			CamoController camoController = (CamoController)this.GetComponent(typeof(CamoController));
			if (this.red)
			{
				// The four tag checks are separate ifs, not else-ifs, but only the first match
				// runs its sequence, since NoHit clears canHit before the next check is reached.
				if (hit.gameObject.tag == "EnemyWorm" && this.canHit)
				{
					this.NoHit();
					camoController.OnDeath();
					if (this.hitCount < 3)
					{
						this.audio.PlayOneShot(this.audioHit);
						// At 0.0001, one scaled second lasts about 10000 real seconds, so the game
						// is effectively frozen while the hit animation plays.
						UnityEngine.Time.timeScale = 0.0001f;
						UnityEngine.Physics.IgnoreLayerCollision(9, 10, true);
						this.appleColor.renderer.material.color = this.colors[0];
						this.redapple.animation["RedHit"].wrapMode = UnityEngine.WrapMode.Once;
						this.redapple.animation.Play("RedHit");
						// 1 / 0.0001 gives a speed of 10000, which cancels the slowed time scale
						// so the clip plays at normal real-time pace.
						this.redapple.animation["RedHit"].speed = 1f / UnityEngine.Time.timeScale;
						int i = 0;
						int l = enemyTriggers.Length;
						while (i < l)
						{
							enemyTriggers[i].active = false;
							i++;
						}
						// Invoke counts scaled time: about 0.0001 scaled seconds pass during the
						// first real second, then 2 during the normal-speed wait, so CanHit fires
						// roughly one more second after the triggers come back, about four real
						// seconds after the hit.
						this.Invoke("CanHit", 3f);
						if (this.pauseButton != null)
						{
							this.pauseButton.active = false;
						}
						// A 1 * 0.0001 scaled-second wait under a 0.0001 time scale lasts about
						// one real second, which is how long the freeze holds.
						yield return new UnityEngine.WaitForSeconds(1f * UnityEngine.Time.timeScale);
						UnityEngine.Time.timeScale = 1f;
						// Time runs normally again here, but collisions with layers 9 and 10 and
						// the enemy triggers stay off for two more seconds.
						yield return new UnityEngine.WaitForSeconds(2f);
						if (this.pauseButton != null)
						{
							this.pauseButton.active = true;
						}
						// Only the red branches restore the flash color; the camo branches never
						// change appleColor.
						this.appleColor.renderer.material.color = this.colors[1];
						int j = 0;
						int m = enemyTriggers.Length;
						while (j < m)
						{
							enemyTriggers[j].active = true;
							j++;
						}
						UnityEngine.Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				// Same sequence as the EnemyWorm branch above.
				if (hit.gameObject.tag == "ChefKnife" && this.canHit)
				{
					this.NoHit();
					camoController.OnDeath();
					if (this.hitCount < 3)
					{
						this.audio.PlayOneShot(this.audioHit);
						UnityEngine.Time.timeScale = 0.0001f;
						UnityEngine.Physics.IgnoreLayerCollision(9, 10, true);
						this.appleColor.renderer.material.color = this.colors[0];
						this.redapple.animation["RedHit"].wrapMode = UnityEngine.WrapMode.Once;
						this.redapple.animation.Play("RedHit");
						this.redapple.animation["RedHit"].speed = 1f / UnityEngine.Time.timeScale;
						int i = 0;
						int l = enemyTriggers.Length;
						while (i < l)
						{
							enemyTriggers[i].active = false;
							i++;
						}
						this.Invoke("CanHit", 3f);
						if (this.pauseButton != null)
						{
							this.pauseButton.active = false;
						}
						yield return new UnityEngine.WaitForSeconds(1f * UnityEngine.Time.timeScale);
						UnityEngine.Time.timeScale = 1f;
						yield return new UnityEngine.WaitForSeconds(2f);
						if (this.pauseButton != null)
						{
							this.pauseButton.active = true;
						}
						this.appleColor.renderer.material.color = this.colors[1];
						int j = 0;
						int m = enemyTriggers.Length;
						while (j < m)
						{
							enemyTriggers[j].active = true;
							j++;
						}
						UnityEngine.Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				if (hit.gameObject.tag == "Danger" && this.canHit)
				{
					this.NoHit();
					camoController.OnDeath();
					if (this.hitCount < 3)
					{
						this.audio.PlayOneShot(this.audioHit);
						UnityEngine.Time.timeScale = 0.0001f;
						UnityEngine.Physics.IgnoreLayerCollision(9, 10, true);
						this.appleColor.renderer.material.color = this.colors[0];
						this.redapple.animation["RedHit"].wrapMode = UnityEngine.WrapMode.Once;
						this.redapple.animation.Play("RedHit");
						this.redapple.animation["RedHit"].speed = 1f / UnityEngine.Time.timeScale;
						int i = 0;
						int l = enemyTriggers.Length;
						while (i < l)
						{
							enemyTriggers[i].active = false;
							i++;
						}
						this.Invoke("CanHit", 3f);
						if (this.pauseButton != null)
						{
							this.pauseButton.active = false;
						}
						yield return new UnityEngine.WaitForSeconds(1f * UnityEngine.Time.timeScale);
						UnityEngine.Time.timeScale = 1f;
						yield return new UnityEngine.WaitForSeconds(2f);
						if (this.pauseButton != null)
						{
							this.pauseButton.active = true;
						}
						this.appleColor.renderer.material.color = this.colors[1];
						int j = 0;
						int m = enemyTriggers.Length;
						while (j < m)
						{
							enemyTriggers[j].active = true;
							j++;
						}
						UnityEngine.Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				// Unlike the other tags, the hitting bullet object is destroyed before OnDeath is
				// called.
				if (hit.gameObject.tag == "bullet1" && this.canHit)
				{
					this.NoHit();
					UnityEngine.Object.Destroy(hit.gameObject);
					camoController.OnDeath();
					if (this.hitCount < 3)
					{
						this.audio.PlayOneShot(this.audioHit);
						UnityEngine.Time.timeScale = 0.0001f;
						UnityEngine.Physics.IgnoreLayerCollision(9, 10, true);
						this.appleColor.renderer.material.color = this.colors[0];
						this.redapple.animation["RedHit"].wrapMode = UnityEngine.WrapMode.Once;
						this.redapple.animation.Play("RedHit");
						this.redapple.animation["RedHit"].speed = 1f / UnityEngine.Time.timeScale;
						int i = 0;
						int l = enemyTriggers.Length;
						while (i < l)
						{
							enemyTriggers[i].active = false;
							i++;
						}
						this.Invoke("CanHit", 3f);
						if (this.pauseButton != null)
						{
							this.pauseButton.active = false;
						}
						yield return new UnityEngine.WaitForSeconds(1f * UnityEngine.Time.timeScale);
						UnityEngine.Time.timeScale = 1f;
						yield return new UnityEngine.WaitForSeconds(2f);
						if (this.pauseButton != null)
						{
							this.pauseButton.active = true;
						}
						this.appleColor.renderer.material.color = this.colors[1];
						int j = 0;
						int m = enemyTriggers.Length;
						while (j < m)
						{
							enemyTriggers[j].active = true;
							j++;
						}
						UnityEngine.Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
			}
			// Mirrors the red branch but animates the Player2-tagged object with CamoHit and
			// leaves the flash color alone.
			if (this.camo)
			{
				// Found anew on each collision so the current Player2-tagged object is used; a
				// null result would fail at the animation call below.
				this.camoapple = UnityEngine.GameObject.FindWithTag("Player2");
				if (hit.gameObject.tag == "EnemyWorm" && this.canHit)
				{
					this.NoHit();
					camoController.OnDeath();
					if (this.hitCount < 3)
					{
						this.audio.PlayOneShot(this.audioHit);
						UnityEngine.Time.timeScale = 0.0001f;
						UnityEngine.Physics.IgnoreLayerCollision(9, 10, true);
						this.camoapple.animation["CamoHit"].wrapMode = UnityEngine.WrapMode.Once;
						this.camoapple.animation.Play("CamoHit");
						this.camoapple.animation["CamoHit"].speed = 1f / UnityEngine.Time.timeScale;
						int i = 0;
						int l = enemyTriggers.Length;
						while (i < l)
						{
							enemyTriggers[i].active = false;
							i++;
						}
						this.Invoke("CanHit", 3f);
						if (this.pauseButton != null)
						{
							this.pauseButton.active = false;
						}
						yield return new UnityEngine.WaitForSeconds(1f * UnityEngine.Time.timeScale);
						UnityEngine.Time.timeScale = 1f;
						yield return new UnityEngine.WaitForSeconds(2f);
						if (this.pauseButton != null)
						{
							this.pauseButton.active = true;
						}
						// The pause object and enemy triggers are restored in the same order as in
						// the red branch, with layer collisions re-enabled last.
						int j = 0;
						int m = enemyTriggers.Length;
						while (j < m)
						{
							enemyTriggers[j].active = true;
							j++;
						}
						UnityEngine.Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				if (hit.gameObject.tag == "ChefKnife" && this.canHit)
				{
					this.NoHit();
					camoController.OnDeath();
					if (this.hitCount < 3)
					{
						this.audio.PlayOneShot(this.audioHit);
						UnityEngine.Time.timeScale = 0.0001f;
						UnityEngine.Physics.IgnoreLayerCollision(9, 10, true);
						this.camoapple.animation["CamoHit"].wrapMode = UnityEngine.WrapMode.Once;
						this.camoapple.animation.Play("CamoHit");
						this.camoapple.animation["CamoHit"].speed = 1f / UnityEngine.Time.timeScale;
						int i = 0;
						int l = enemyTriggers.Length;
						while (i < l)
						{
							enemyTriggers[i].active = false;
							i++;
						}
						this.Invoke("CanHit", 3f);
						if (this.pauseButton != null)
						{
							this.pauseButton.active = false;
						}
						yield return new UnityEngine.WaitForSeconds(1f * UnityEngine.Time.timeScale);
						UnityEngine.Time.timeScale = 1f;
						yield return new UnityEngine.WaitForSeconds(2f);
						if (this.pauseButton != null)
						{
							this.pauseButton.active = true;
						}
						int j = 0;
						int m = enemyTriggers.Length;
						while (j < m)
						{
							enemyTriggers[j].active = true;
							j++;
						}
						UnityEngine.Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				if (hit.gameObject.tag == "Danger" && this.canHit)
				{
					this.NoHit();
					camoController.OnDeath();
					if (this.hitCount < 3)
					{
						this.audio.PlayOneShot(this.audioHit);
						UnityEngine.Time.timeScale = 0.0001f;
						UnityEngine.Physics.IgnoreLayerCollision(9, 10, true);
						this.camoapple.animation["CamoHit"].wrapMode = UnityEngine.WrapMode.Once;
						this.camoapple.animation.Play("CamoHit");
						this.camoapple.animation["CamoHit"].speed = 1f / UnityEngine.Time.timeScale;
						int i = 0;
						int l = enemyTriggers.Length;
						while (i < l)
						{
							enemyTriggers[i].active = false;
							i++;
						}
						this.Invoke("CanHit", 3f);
						if (this.pauseButton != null)
						{
							this.pauseButton.active = false;
						}
						yield return new UnityEngine.WaitForSeconds(1f * UnityEngine.Time.timeScale);
						UnityEngine.Time.timeScale = 1f;
						yield return new UnityEngine.WaitForSeconds(2f);
						if (this.pauseButton != null)
						{
							this.pauseButton.active = true;
						}
						int j = 0;
						int m = enemyTriggers.Length;
						while (j < m)
						{
							enemyTriggers[j].active = true;
							j++;
						}
						UnityEngine.Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
				if (hit.gameObject.tag == "bullet1" && this.canHit)
				{
					this.NoHit();
					UnityEngine.Object.Destroy(hit.gameObject);
					camoController.OnDeath();
					if (this.hitCount < 3)
					{
						this.audio.PlayOneShot(this.audioHit);
						UnityEngine.Time.timeScale = 0.0001f;
						UnityEngine.Physics.IgnoreLayerCollision(9, 10, true);
						this.camoapple.animation["CamoHit"].wrapMode = UnityEngine.WrapMode.Once;
						this.camoapple.animation.Play("CamoHit");
						this.camoapple.animation["CamoHit"].speed = 1f / UnityEngine.Time.timeScale;
						int i = 0;
						int l = enemyTriggers.Length;
						while (i < l)
						{
							enemyTriggers[i].active = false;
							i++;
						}
						this.Invoke("CanHit", 3f);
						if (this.pauseButton != null)
						{
							this.pauseButton.active = false;
						}
						yield return new UnityEngine.WaitForSeconds(1f * UnityEngine.Time.timeScale);
						UnityEngine.Time.timeScale = 1f;
						yield return new UnityEngine.WaitForSeconds(2f);
						if (this.pauseButton != null)
						{
							this.pauseButton.active = true;
						}
						int j = 0;
						int m = enemyTriggers.Length;
						while (j < m)
						{
							enemyTriggers[j].active = true;
							j++;
						}
						UnityEngine.Physics.IgnoreLayerCollision(9, 10, false);
					}
				}
			}
			// Ends the coroutine after at most one hit sequence has run for this collision.
			yield break;
		}
		yield break;
	}

	public virtual void Main()
	{
	}
}
