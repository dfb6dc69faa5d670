/*
 * Runs the chef worm's death when a Parent-tagged collider enters this trigger: a PinkController
 * on it gets the hit sound and a bounce, then the worm plays chef_die, and a second later pops
 * into star particles and is destroyed.
 */
using UnityEngine;
using System.Collections;

public class ChefWormDeathTrigger_Pink : MonoBehaviour {
	
	public float jumpHeight = 5.0f;
	public System.Object controller;
	public Transform wormStarParticles;
	public GameObject chefWorm;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	
	public IEnumerator OnTriggerEnter ( Collider col  ) {
		PinkController controller = (PinkController)col.GetComponent(typeof(PinkController));
				
		
		if(col.CompareTag("Parent"))
		{
			if(controller){
			
			chefWorm.audio.enabled = false;
			
			AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));
			
			controller.SuperJump (jumpHeight);
				
				
		}
		
		chefWorm.animation.Play("chef_die");
		((EnemyDestroyPlayer_Pink)col.GetComponent(typeof(EnemyDestroyPlayer_Pink))).enabled = false;
		
		// Unity runs this trigger method as a coroutine, so only the steps below wait the second.
		yield return new WaitForSeconds(1);
		
		AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
		
		Instantiate(wormStarParticles, chefWorm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
		Destroy (chefWorm);
		((EnemyDestroyPlayer_Pink)col.GetComponent(typeof(EnemyDestroyPlayer_Pink))).enabled = true;
		
		}
	}
}
