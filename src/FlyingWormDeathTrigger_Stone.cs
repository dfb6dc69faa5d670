/*
 * Reacts when a collider tagged "Parent" enters this trigger. If that object has a
 * StoneController, it silences wormParent's audio, plays the hit sound and makes the controller
 * super-jump; the worm then plays its death animation. After one second it plays the pop sound,
 * spawns star particles and destroys wormParent.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FlyingWormDeathTrigger_Stone : MonoBehaviour
{
	public float jumpHeight = 5f;

	public object controller;

	public Transform wormStarParticles;

	public GameObject worm;

	public GameObject wormParent;

	public AudioClip wormHit;

	public AudioClip enemyPop;

	public virtual IEnumerator OnTriggerEnter(Collider col)
	{
		StoneController controller = (StoneController)col.GetComponent(typeof(StoneController));
		if (col.CompareTag("Parent"))
		{
			if (controller != null)
			{
				((AudioSource)wormParent.GetComponent(typeof(AudioSource)))
					.enabled = false;
				AudioSource.PlayClipAtPoint(wormHit, (Camera.main.transform.position + new Vector3(0, 0, 5)));
				controller.SuperJump(jumpHeight);
			}
			worm.animation.Play("BookDeath");
			((EnemyDestroyPlayer_Stone)col.GetComponent(typeof(EnemyDestroyPlayer_Stone)))
				.enabled = false;
			yield return new WaitForSeconds(1);
			AudioSource.PlayClipAtPoint(enemyPop, (Camera.main.transform.position + new Vector3(0, 0, 5)));
			// The stars appear 2 units above the worm and use the prefab's own rotation.
			Instantiate(wormStarParticles, (worm.transform.position + new Vector3(0, 2, 0)), wormStarParticles.transform.rotation);
			Destroy(wormParent);
			((EnemyDestroyPlayer_Stone)col.GetComponent(typeof(EnemyDestroyPlayer_Stone)))
				.enabled = true;
		}
	}

	public virtual void Main()
	{
	}
}
