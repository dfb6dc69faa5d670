/*
 * Kills an ice worm when the object tagged "Parent" enters this trigger. The player gets a super
 * jump, the worm's patrol stops and it plays its death animation, and one second later a pop sound
 * and star particles mark its removal. Start must run first, since it caches the BlueController
 * and EnemyDestroyPlayer_Blue from the "Parent" object and the IceWormPatrol from iceWorm.
 */
using System;
using System.Collections;

[Serializable]
public class IceWormDeathTrigger_Blue : UnityEngine.MonoBehaviour
{
	public float jumpHeight = 5f;

	public UnityEngine.Transform wormStarParticles;

	public UnityEngine.GameObject iceWorm;

	public UnityEngine.GameObject animatedWorm;

	public UnityEngine.AudioClip wormHit;

	public UnityEngine.AudioClip enemyPop;

	public BlueController controller;

	public UnityEngine.GameObject apple;

	public EnemyDestroyPlayer_Blue enemyDestroyPlayer;

	public IceWormPatrol iceWormPatrol;

	public virtual void Start()
	{
		apple = UnityEngine.GameObject.FindWithTag("Parent");
		controller = (BlueController)apple.GetComponent(typeof(BlueController));
		enemyDestroyPlayer = (EnemyDestroyPlayer_Blue)apple.GetComponent(typeof(EnemyDestroyPlayer_Blue));
		iceWormPatrol = (IceWormPatrol)iceWorm.GetComponent(typeof(IceWormPatrol));
	}

	/// <summary>
	/// Unity runs this as a coroutine because it returns IEnumerator. Only the "Parent" object
	/// counts; any other collider does nothing.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(UnityEngine.Collider col)
	{
		if (col.gameObject == apple)
		{
			// Without a BlueController there is no hit sound or jump, but the worm still dies
			// below.
			if (controller != null)
			{
				((UnityEngine.AudioSource)iceWorm.GetComponent(typeof(UnityEngine.AudioSource))).enabled = false;
				UnityEngine.AudioSource.PlayClipAtPoint(wormHit, UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0f, 0f, 5f));
				controller.SuperJump(jumpHeight);
			}
			iceWormPatrol.enabled = false;
			animatedWorm.animation.Play("wormdie");
			// EnemyDestroyPlayer_Blue on the "Parent" object stays off for the one-second wait and
			// is turned back on just before the worm is deactivated.
			enemyDestroyPlayer.enabled = false;
			yield return new UnityEngine.WaitForSeconds(1f);
			UnityEngine.AudioSource.PlayClipAtPoint(enemyPop, UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0f, 0f, 5f));
			UnityEngine.Object.Instantiate(wormStarParticles, iceWorm.transform.position + new UnityEngine.Vector3(0f, 2f, 0f), wormStarParticles.transform.rotation);
			enemyDestroyPlayer.enabled = true;
			iceWorm.SetActiveRecursively(false);
		}
	}

	public virtual void Main()
	{
	}
}
