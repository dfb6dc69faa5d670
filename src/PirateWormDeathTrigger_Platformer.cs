using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class PirateWormDeathTrigger_Platformer : MonoBehaviour
{
	public float jumpHeight = 5.0f;
	public object controller;

	public Transform wormStarParticles;
	
	public GameObject worm;
	public GameObject pirateParent;
	
	public AudioClip wormHit;
	public AudioClip enemyPop;
	
	/// <summary>
	/// Same sequence as the Camo trigger, but for the platformer controller and its kill script.
	/// </summary>
	public IEnumerator OnTriggerEnter(Collider col)
	{	
		PlatformerController controller;
		controller = (PlatformerController)col.GetComponent(typeof(PlatformerController)); // get controller object
		
		if(col.CompareTag("Parent")) // only allow this trigger to work when player hits it
		{
			
			// Without this controller the hit sound and jump are skipped, yet the worm still dies
			// if the tag matches.
			if (controller != null)
			{
				((AudioSource) pirateParent.GetComponent(typeof(AudioSource))).enabled = false;
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5)); // play worm hit sound
				
				controller.SuperJump(jumpHeight); // call super jump for anim to play controller will still move forward
			}
			
			((PirateWormPatrol) pirateParent.GetComponent(typeof(PirateWormPatrol))).enabled = false;
			worm.animation.Play("PirateDeath"); // call the death anim here!
			
			((Platformer_EnemyDestroyPlayer) col.GetComponent(typeof(Platformer_EnemyDestroyPlayer))).enabled = false;
			
			// The pop, particles and removal wait for this delay so the death animation can
			// finish.
			yield return new WaitForSeconds (0.7f); // wait a while until the worm has "dug" through ground
			
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5)); // do an enemy pop here
			Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation); // instantiate worm particles
			// The parent holds the patrol and audio, so removing it clears the whole enemy, not
			// just the mesh.
			Destroy(pirateParent); // destroy the parent rather than just the worm
			
			((Platformer_EnemyDestroyPlayer) col.GetComponent(typeof(Platformer_EnemyDestroyPlayer))).enabled = true;
		
		}
	}
}
