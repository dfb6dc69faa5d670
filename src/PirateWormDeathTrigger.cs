/*
 * Handles a pirate worm's death when an object tagged "Parent" enters this trigger, using
 * RedController and EnemyDestroyPlayer on the player. A player with a RedController gets the hit
 * sound and a SuperJump of jumpHeight. In every case the patrol is disabled and "PirateDeath"
 * plays. After 0.7 seconds, the pop sound and particles fire, and pirateParent is destroyed.
 */
using System;
using System.Collections;

[Serializable]
public class PirateWormDeathTrigger : UnityEngine.MonoBehaviour
{
	public float jumpHeight = 5f;

	public object controller;

	public UnityEngine.Transform wormStarParticles;

	public UnityEngine.GameObject worm;

	public UnityEngine.GameObject pirateParent;

	public UnityEngine.AudioClip wormHit;

	public UnityEngine.AudioClip enemyPop;

	public virtual IEnumerator OnTriggerEnter(UnityEngine.Collider col)
	{
		RedController controller = (RedController) col.GetComponent(typeof(RedController));
		if (col.CompareTag("Parent"))
		{
			if (controller != null)
			{
				((UnityEngine.AudioSource) this.pirateParent.GetComponent(typeof(UnityEngine.AudioSource))).enabled = false;
				// Both clips play at the main camera's position shifted 5 units along world z.
				UnityEngine.AudioSource.PlayClipAtPoint(this.wormHit, UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0f, 0f, 5f));
				controller.SuperJump(this.jumpHeight);
			}
			((PirateWormPatrol) this.pirateParent.GetComponent(typeof(PirateWormPatrol))).enabled = false;
			this.worm.animation.Play("PirateDeath");
			((EnemyDestroyPlayer) col.GetComponent(typeof(EnemyDestroyPlayer))).enabled = false;
			// EnemyDestroyPlayer remains disabled on the player across this delay and is turned
			// back on after the destroy call.
			yield return new UnityEngine.WaitForSeconds(0.7f);
			UnityEngine.AudioSource.PlayClipAtPoint(this.enemyPop, UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0f, 0f, 5f));
			UnityEngine.Object.Instantiate(this.wormStarParticles, this.worm.transform.position + new UnityEngine.Vector3(0f, 2f, 0f), this.wormStarParticles.transform.rotation);
			UnityEngine.Object.Destroy(this.pirateParent);
			((EnemyDestroyPlayer) col.GetComponent(typeof(EnemyDestroyPlayer))).enabled = true;
		}
	}

	public virtual void Main()
	{
	}
}
