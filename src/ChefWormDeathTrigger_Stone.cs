/*
 * Kills the chef worm when the Parent-tagged object enters this trigger, bouncing it if it has a
 * StoneController, then playing chef_die, waiting one second, spawning star particles and
 * destroying the worm.
 */
using UnityEngine;
using System.Collections;

public class ChefWormDeathTrigger_Stone : MonoBehaviour {
	
	public float jumpHeight = 5.0f;
	public System.Object controller;
	public Transform wormStarParticles;
	public GameObject chefWorm;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	
	public IEnumerator OnTriggerEnter ( Collider col  ) {
		StoneController controller = (StoneController)col.GetComponent(typeof(StoneController));
				
		
		// The death sequence needs only the Parent tag; the sound, the muted worm audio and
		// SuperJump also need a StoneController on the collider.
		if(col.CompareTag("Parent"))
		{
			if(controller){
			
			chefWorm.audio.enabled = false;
			
			AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));
			
			controller.SuperJump (jumpHeight);
				
				
		}
		
		chefWorm.animation.Play("chef_die");
		((EnemyDestroyPlayer_Stone)col.GetComponent(typeof(EnemyDestroyPlayer_Stone))).enabled = false;
		
		yield return new WaitForSeconds(1);
		
		AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
		
		Instantiate(wormStarParticles, chefWorm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
		Destroy (chefWorm);
		((EnemyDestroyPlayer_Stone)col.GetComponent(typeof(EnemyDestroyPlayer_Stone))).enabled = true;
		
		}
	}
}
