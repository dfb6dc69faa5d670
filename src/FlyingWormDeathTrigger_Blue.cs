/*
 * Runs the same stomp-to-kill sequence as the red version, but for a player with BlueController
 * and EnemyDestroyPlayer_Blue, and with null checks on the worm objects.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FlyingWormDeathTrigger_Blue : MonoBehaviour {
	
	public float jumpHeight = 5;
	public object controller;
	public Transform wormStarParticles;
	public GameObject worm;
	public GameObject wormParent;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	
	public virtual IEnumerator OnTriggerEnter (Collider col) {
		BlueController controller = (BlueController)col.GetComponent(typeof(BlueController));
		if(col.CompareTag ("Parent"))
		{
			// Sound and bounce are skipped if the player lacks a BlueController or wormParent has
			// already been destroyed.
			if(controller != null && wormParent != null)
			{
				((AudioSource)wormParent.GetComponent(typeof(AudioSource))).enabled = false;
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0,0,5));
				controller.SuperJump(jumpHeight);
			}
			// When worm is null, the animation, the one-second pause, the pop, the particles and
			// the destroy are all skipped.
			if (worm != null) {
			
				worm.animation.Play("BookDeath");
				((EnemyDestroyPlayer_Blue)col.GetComponent(typeof(EnemyDestroyPlayer_Blue))).enabled = false;
				yield return new WaitForSeconds (1);
				AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0,0,5));
				Instantiate(wormStarParticles,worm.transform.position + new Vector3(0,2,0), wormStarParticles.transform.rotation);
				Destroy(wormParent);
				((EnemyDestroyPlayer_Blue)col.GetComponent(typeof(EnemyDestroyPlayer_Blue))).enabled = true;
			}
		}

	}
}
