/*
 * Dash-mode worm kill trigger that gathers its components once in Start. The controller, damage
 * and score components come from the Parent-tagged object, and the patrol comes from the worm.
 * When a Parent-tagged collider enters, it runs the one-second death sequence. It then deactivates
 * the worm's hierarchy instead of destroying it and sets canAddKill on the score.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RedWormDeathTrigger_Dash : MonoBehaviour
{
	public float jumpHeight = 5.0f;
	public Transform wormStarParticles;
	public GameObject worm;

	public AudioClip wormHit;
	public AudioClip enemyPop;

	private GameObject apple;
	private DashVampireController controller;
	private RedWormPatrol redWormPatrol;
	private Dash_EnemyDestroyPlayer_Vampire enemyDestroyPlayer;
	private DashScore_Privalin dashScore;

	// Use this for initialization
	public void Start ()
	{
		// FindWithTag has to find an active Parent-tagged object at Start, or the GetComponent
		// calls on apple that follow will fail.
		apple = GameObject.FindWithTag("Parent");
		controller = apple.GetComponent(typeof(DashVampireController)) as DashVampireController;
		redWormPatrol = worm.GetComponent(typeof(RedWormPatrol)) as RedWormPatrol;
		enemyDestroyPlayer = apple.GetComponent(typeof(Dash_EnemyDestroyPlayer_Vampire)) as Dash_EnemyDestroyPlayer_Vampire;
		dashScore = apple.GetComponent(typeof(DashScore_Privalin)) as DashScore_Privalin;
	}

	public IEnumerator OnTriggerEnter (Collider col)
	{
		// From here on, the effects go to the components cached in Start, not to those on col.
		if(col.tag == "Parent")
		{
			if(controller != null)
			{
				(worm.GetComponent(typeof(AudioSource)) as AudioSource).enabled = false;
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0,0,5));
				controller.SuperJump(jumpHeight);
			}

			redWormPatrol.enabled = false;

			worm.animation.Play("wormdie");

			enemyDestroyPlayer.enabled = false;

			yield return new WaitForSeconds(1);

			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0,0,5));

			Instantiate(wormStarParticles, worm.transform.position + new Vector3(0,2,0), wormStarParticles.transform.rotation);

			// The worm and its children are made inactive, not destroyed.
			worm.SetActiveRecursively(false);

			enemyDestroyPlayer.enabled = true;

			// canAddKill is set only after the one-second delay, once the worm is inactive.
			dashScore.canAddKill = true;
		}
	}

}
