/*
 * When the Parent-tagged object enters this trigger, the linked worm dies once: its patrol stops,
 * its death animation plays, and after a second it vanishes and DashScore is allowed to count a
 * kill.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Dash_WormDeathTrigger : MonoBehaviour
{
	public float jumpHeight = 5;

	public Transform wormStarParticles;

	public GameObject worm;

	private GameObject apple;

	public AudioClip wormHit;

	public AudioClip enemyPop;

	private DashScore dashScore;

	private Dash_EnemyDestroyPlayer enemyDestroyPlayer;

	private WormPatrol wormPatrol;

	private DashController_Lightning controller;

	private bool dying;

	public void Awake ()
	{
		apple = GameObject.FindWithTag("Parent");
	}

	public void Start ()
	{
		// Start runs after Awake, so apple has already been found here.
		dashScore = apple.GetComponent(typeof(DashScore)) as DashScore;
		enemyDestroyPlayer = apple.GetComponent(typeof(Dash_EnemyDestroyPlayer)) as Dash_EnemyDestroyPlayer;
		wormPatrol = worm.GetComponent(typeof(WormPatrol)) as WormPatrol;
		controller = apple.GetComponent(typeof(DashController_Lightning)) as DashController_Lightning;
	}

	public IEnumerator OnTriggerEnter (Collider col)
	{
		// dying is never reset, so later entries do nothing.
		if (col.CompareTag("Parent") && !dying)
		{
			dying = true;
			// Without a DashController_Lightning, the sound and jump are skipped, but the worm
			// still dies.
			if (controller != null)
			{
				(worm.GetComponent(typeof(AudioSource)) as AudioSource).enabled = false;
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));
				controller.SuperJump(jumpHeight);
			}
			wormPatrol.enabled = false;
			worm.animation.Play("wormdie");
			// Turned off during the one-second death so the dying worm can't hurt the player, then
			// turned back on.
			enemyDestroyPlayer.enabled = false;
			yield return new WaitForSeconds(1);
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
			Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
			worm.SetActiveRecursively(false);
			enemyDestroyPlayer.enabled = true;
			dashScore.canAddKill = true;
		}
	}
}
