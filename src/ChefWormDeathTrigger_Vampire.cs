/*
 * Kills the chef worm on contact from the Parent-tagged object: a VampireController on it triggers
 * the hit sound and SuperJump, then the worm dies, pops into particles after one second and is
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class ChefWormDeathTrigger_Vampire : MonoBehaviour {
	
	public float jumpHeight = 5.0f;
	public System.Object controller;
	public Transform wormStarParticles;
	public GameObject chefWorm;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	
	public IEnumerator OnTriggerEnter ( Collider col  ) {
		VampireController controller = (VampireController)col.GetComponent(typeof(VampireController));
				
		
		if(col.CompareTag("Parent"))
		{
			if(controller){
			
			chefWorm.audio.enabled = false;
			
			// Plays the clip 5 world units along z from the camera, e.g. a camera at (0, 1, -10)
			// plays it at (0, 1, -5).
			AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));
			
			controller.SuperJump (jumpHeight);
				
				
		}
		
		chefWorm.animation.Play("chef_die");
		((EnemyDestroyPlayer_Vampire)col.GetComponent(typeof(EnemyDestroyPlayer_Vampire))).enabled = false;
		
		yield return new WaitForSeconds(1);
		
		AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
		
		Instantiate(wormStarParticles, chefWorm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
		Destroy (chefWorm);
		((EnemyDestroyPlayer_Vampire)col.GetComponent(typeof(EnemyDestroyPlayer_Vampire))).enabled = true;
		
		}
	}
}
