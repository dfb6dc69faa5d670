/*
 * Kills the chef worm when the "Parent"-tagged object enters this trigger. A `RedController` on
 * that object gets a super jump and the worm's own sound is silenced. Its `EnemyDestroyPlayer` is
 * disabled for the one-second death animation, then the worm pops into star particles, is
 * destroyed, and the component is re-enabled.
 */
using System.Collections;

[System.Serializable]
public class ChefWormDeathTrigger : UnityEngine.MonoBehaviour
{
	public float jumpHeight;

	public object controller;

	public UnityEngine.Transform wormStarParticles;

	public UnityEngine.GameObject chefWorm;

	public UnityEngine.AudioClip wormHit;

	public UnityEngine.AudioClip enemyPop;
	public ChefWormDeathTrigger() {
		this.jumpHeight = 5.0f;
	}
	
	public virtual IEnumerator OnTriggerEnter(UnityEngine.Collider col)
	{
		// Read before the tag check. It is null if the entering collider has no `RedController`,
		// which skips only the jump and hit sound.
		RedController controller = (RedController)col.GetComponent(typeof(RedController));
		if (col.CompareTag("Parent"))
		{
			if (controller != null)
			{
				((UnityEngine.AudioSource)this.chefWorm.GetComponent(typeof(UnityEngine.AudioSource))).enabled = false;
				// One-shot clips play five units along world z from the main camera, independent
				// of the worm's position.
				UnityEngine.AudioSource.PlayClipAtPoint(this.wormHit, UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0, 0, 5));
				controller.SuperJump(this.jumpHeight);
			}
			
			this.chefWorm.animation.Play("chef_die");
			((EnemyDestroyPlayer)col.GetComponent(typeof(EnemyDestroyPlayer))).enabled = false;
			yield return new UnityEngine.WaitForSeconds(1.0f);
			UnityEngine.AudioSource.PlayClipAtPoint(this.enemyPop, UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0, 0, 5));
			// Particles spawn two units above the worm, using the prefab's own rotation.
			UnityEngine.Object.Instantiate(this.wormStarParticles, this.chefWorm.transform.position + new UnityEngine.Vector3(0, 2, 0), this.wormStarParticles.transform.rotation);
			// `Destroy` takes effect at the end of the frame, so the re-enable below still runs.
			UnityEngine.Object.Destroy(this.chefWorm);
			((EnemyDestroyPlayer)col.GetComponent(typeof(EnemyDestroyPlayer))).enabled = true;
		}
		
	}
	
	public virtual void Main()
	{
	}
}
