/*
 * Kills the chef worm when the Parent-tagged object enters this trigger, with a hit sound and
 * SuperJump if it has a PlatformerController, then chef_die, a one-second pause, star particles
 * and destruction.
 */
using UnityEngine;
using System.Collections;

public class Chef_Worm_Death_Trigger_Platformer : MonoBehaviour {
	
	public float jumpHeight = 5.0f;
	public System.Object controller;
	public Transform wormStarParticles;
	public GameObject chefWorm;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	
	public IEnumerator OnTriggerEnter ( Collider col  ) {
		PlatformerController controller = (PlatformerController)col.GetComponent(typeof(PlatformerController));
				
		
		if(col.CompareTag("Parent"))
		{
			if(controller){
			
			chefWorm.audio.enabled = false;
			
			AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));
			
			controller.SuperJump (jumpHeight);
				
				
		}
		
		// Platformer_EnemyDestroyPlayer on the entrant stays off through the one-second death
		// sequence and is switched back on after the worm is destroyed.
		chefWorm.animation.Play("chef_die");
		((Platformer_EnemyDestroyPlayer)col.GetComponent(typeof(Platformer_EnemyDestroyPlayer))).enabled = false;
		
		yield return new WaitForSeconds(1);
		
		AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
		
		// Particles appear 2 units above the worm, using the prefab's own rotation.
		Instantiate(wormStarParticles, chefWorm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
		Destroy (chefWorm);
		((Platformer_EnemyDestroyPlayer)col.GetComponent(typeof(Platformer_EnemyDestroyPlayer))).enabled = true;
		
		}
	}
}
