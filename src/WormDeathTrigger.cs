/*
 * When the object tagged "Parent" enters this trigger, the worm is killed. The player gets a
 * SuperJump, the worm's patrol stops and its death animation plays. One second later a pop sound
 * and star particles appear and the worm is destroyed. EnemyDestroyPlayer on the player is
 * disabled during that second and then re-enabled.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityScript.Lang;

[Serializable]
public class WormDeathTrigger : MonoBehaviour
{
	public float jumpHeight= 5f;
	public Transform wormStarParticles;
	public GameObject worm;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	public RedController controller;
	public GameObject apple;
	public EnemyDestroyPlayer enemyDestroyPlayer;
	public WormPatrol wormPatrol;
	public virtual void Start()
	{
		apple = GameObject.FindWithTag("Parent");
		controller = ((RedController)apple.GetComponent(typeof(RedController)));
		enemyDestroyPlayer = ((EnemyDestroyPlayer)apple.GetComponent(typeof(EnemyDestroyPlayer)));
		wormPatrol = ((WormPatrol)worm.GetComponent(typeof(WormPatrol)));
	}

	public virtual IEnumerator OnTriggerEnter(Collider col)
	{
		if (col.gameObject == apple)
		{
			if (controller != null)
			{
				((AudioSource)worm.GetComponent(typeof(AudioSource))).enabled = false;
				// Both clips play at a point 5 units along world z from the camera, not along its
				// facing.
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));
				controller.SuperJump(jumpHeight);
			}
			wormPatrol.enabled = false;
			worm.animation.Play("wormdie");
			enemyDestroyPlayer.enabled = false;
			yield return new WaitForSeconds(1);
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
			UnityEngine.Object.Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
			enemyDestroyPlayer.enabled = true;
			UnityEngine.Object.Destroy(worm);
		}
	}

	public virtual void Main()
	{
	}
}
