/*
 * Removes an ice worm once the object tagged "Parent" touches this trigger. If a CamoController is
 * present it bounces the player with SuperJump and plays a hit sound. The worm's patrol is
 * stopped, "wormdie" is played, and after one second a pop sound plays, stars appear 2 units above
 * the worm, and the worm and its children are deactivated. Start caches the components this needs,
 * so it has to run before any trigger.
 */
using System;
using System.Collections;

[Serializable]
public class IceWormDeathTrigger_Camo : UnityEngine.MonoBehaviour
{
	public float jumpHeight = 5f;

	public UnityEngine.Transform wormStarParticles;

	public UnityEngine.GameObject iceWorm;

	public UnityEngine.GameObject animatedWorm;

	public UnityEngine.AudioClip wormHit;

	public UnityEngine.AudioClip enemyPop;

	public CamoController controller;

	public UnityEngine.GameObject apple;

	public EnemyDestroyPlayer_Camo enemyDestroyPlayer;

	public IceWormPatrol iceWormPatrol;

	public virtual void Start()
	{
		apple = UnityEngine.GameObject.FindWithTag("Parent");
		controller = (CamoController)apple.GetComponent(typeof(CamoController));
		enemyDestroyPlayer = (EnemyDestroyPlayer_Camo)apple.GetComponent(typeof(EnemyDestroyPlayer_Camo));
		iceWormPatrol = (IceWormPatrol)iceWorm.GetComponent(typeof(IceWormPatrol));
	}

	/// <summary>
	/// This runs as a coroutine so the one-second wait below does not block the frame. Colliders
	/// other than the "Parent" object are ignored.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(UnityEngine.Collider col)
	{
		if (col.gameObject == apple)
		{
			// A missing CamoController only skips the sound and jump; the death sequence still
			// runs.
			if (controller != null)
			{
				((UnityEngine.AudioSource)iceWorm.GetComponent(typeof(UnityEngine.AudioSource))).enabled = false;
				UnityEngine.AudioSource.PlayClipAtPoint(wormHit, UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0f, 0f, 5f));
				controller.SuperJump(jumpHeight);
			}
			iceWormPatrol.enabled = false;
			animatedWorm.animation.Play("wormdie");
			// The player's EnemyDestroyPlayer_Camo is off during the death wait and is re-enabled
			// before iceWorm is deactivated.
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
