/*
 * Dash vampire variant of the chef worm kill. It caches `DashVampireController` and
 * `Dash_EnemyDestroyPlayer_Vampire` from the "Parent"-tagged object in `Start` instead of reading
 * them from the colliding collider. On entry it jumps the player, plays the death animation and
 * disables the cached component for one second. The worm is then deactivated rather than
 * destroyed.
 */
using System.Collections;

[System.Serializable]
public class ChefWormDeathTrigger_DashVampire : UnityEngine.MonoBehaviour
{
	public float jumpHeight;

	public UnityEngine.Transform wormStarParticles;

	public UnityEngine.GameObject chefWorm;

	public UnityEngine.AudioClip wormHit;

	public UnityEngine.AudioClip enemyPop;

	/// <summary>
	/// Taken from whichever object `FindWithTag` returns in `Start`, not from the collider that
	/// enters later.
	/// </summary>
	private DashVampireController controller;

	private UnityEngine.GameObject apple;

	private Dash_EnemyDestroyPlayer_Vampire enemyDestroyPlayer;
	public ChefWormDeathTrigger_DashVampire() {
		this.jumpHeight = 5.0f;
	}
	
	public virtual void Start()
	{
		this.apple = UnityEngine.GameObject.FindWithTag("Parent");
		// `Start` must find a "Parent"-tagged object; both cached components come from it.
		this.controller = (DashVampireController)this.apple.GetComponent(typeof(DashVampireController));
		this.enemyDestroyPlayer = (Dash_EnemyDestroyPlayer_Vampire)this.apple.GetComponent(typeof(Dash_EnemyDestroyPlayer_Vampire));
	}
	
	public virtual IEnumerator OnTriggerEnter(UnityEngine.Collider col)
	{
		if (col.tag == "Parent")
		{
			// Null if the tagged object has no `DashVampireController`, which skips only the hit
			// sound and jump.
			if (this.controller != null)
			{
				((UnityEngine.AudioSource)this.chefWorm.GetComponent(typeof(UnityEngine.AudioSource))).enabled = false;
				UnityEngine.AudioSource.PlayClipAtPoint(this.wormHit, UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0, 0, 5));
				this.controller.SuperJump(this.jumpHeight);
			}
			
			this.chefWorm.animation.Play("chef_die");
			this.enemyDestroyPlayer.enabled = false;
			yield return new UnityEngine.WaitForSeconds(1.0f);
			UnityEngine.AudioSource.PlayClipAtPoint(this.enemyPop, UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0, 0, 5));
			UnityEngine.Object.Instantiate(this.wormStarParticles, this.chefWorm.transform.position + new UnityEngine.Vector3(0, 2, 0), this.wormStarParticles.transform.rotation);
			// Deactivating keeps the worm and its children in the scene, inactive, instead of
			// destroying them.
			this.chefWorm.SetActiveRecursively(false);
			this.enemyDestroyPlayer.enabled = true;
		}
		
	}
	
	public virtual void Main()
	{
	}
}
