/*
 * Kills a pirate enemy when an object tagged "Parent" enters this trigger. If that object has a
 * BlueController, the pirate's audio is muted, a hit sound plays, and the player is launched with
 * SuperJump. In every case the patrol stops and the death animation plays. After a 0.7 second
 * coroutine pause, a pop sound plays, star particles spawn above the worm, and the pirate object
 * is destroyed.
 */
using System;
using System.Collections;

[Serializable]
public class PirateDeathTrigger_Blue : UnityEngine.MonoBehaviour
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
		BlueController controller = (BlueController) col.GetComponent(typeof(BlueController));
		if (col.CompareTag("Parent"))
		{
			if (controller != null)
			{
				((UnityEngine.AudioSource) this.pirateParent.GetComponent(typeof(UnityEngine.AudioSource))).enabled = false;
				UnityEngine.AudioSource.PlayClipAtPoint(this.wormHit, UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0f, 0f, 5f));
				controller.SuperJump(this.jumpHeight);
			}
			((PirateWormPatrol) this.pirateParent.GetComponent(typeof(PirateWormPatrol))).enabled = false;
			this.worm.animation.Play("PirateDeath");
			((EnemyDestroyPlayer_Blue) col.GetComponent(typeof(EnemyDestroyPlayer_Blue))).enabled = false;
			// The player's EnemyDestroyPlayer_Blue stays disabled for this wait and is re-enabled
			// only after the pirate is destroyed.
			yield return new UnityEngine.WaitForSeconds(0.7f);
			UnityEngine.AudioSource.PlayClipAtPoint(this.enemyPop, UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0f, 0f, 5f));
			UnityEngine.Object.Instantiate(this.wormStarParticles, this.worm.transform.position + new UnityEngine.Vector3(0f, 2f, 0f), this.wormStarParticles.transform.rotation);
			UnityEngine.Object.Destroy(this.pirateParent);
			((EnemyDestroyPlayer_Blue) col.GetComponent(typeof(EnemyDestroyPlayer_Blue))).enabled = true;
		}
	}

	public virtual void Main()
	{
	}
}
