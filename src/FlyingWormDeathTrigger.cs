/*
 * Kills a flying worm when the Parent-tagged player touches it. The player bounces through
 * RedController.SuperJump and the worm plays its death animation. After one second a pop sound and
 * star particles play, and then the worm's parent is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FlyingWormDeathTrigger : MonoBehaviour {
	
	public float jumpHeight = 5;
	public object controller;
	public Transform wormStarParticles;
	public GameObject worm;
	public GameObject wormParent;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	
	public virtual IEnumerator OnTriggerEnter (Collider col) {
	
		RedController controller = (RedController)col.GetComponent(typeof(RedController));
		if(col.CompareTag ("Parent"))
		{
			// Without a RedController there is no sound or bounce, but the worm still dies.
			if(controller != null)
			{
				((AudioSource)wormParent.GetComponent(typeof(AudioSource))).enabled = false;
				// The clip plays 5 units along z from the main camera, not at the worm.
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0,0,5));
				controller.SuperJump(jumpHeight);
			}
			worm.animation.Play("BookDeath");
			((EnemyDestroyPlayer)col.GetComponent(typeof(EnemyDestroyPlayer))).enabled = false;
			yield return new WaitForSeconds (1);
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0,0,5));
			Instantiate(wormStarParticles,worm.transform.position + new Vector3(0,2,0), wormStarParticles.transform.rotation);
			Destroy(wormParent);
			((EnemyDestroyPlayer)col.GetComponent(typeof(EnemyDestroyPlayer))).enabled = true;
		}

	}
}
