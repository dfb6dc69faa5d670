using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class PirateWormDeathTrigger_Camo : MonoBehaviour
{
	public float jumpHeight = 5.0f;
	public object controller;

	public Transform wormStarParticles;
	
	public GameObject worm;
	public GameObject pirateParent;
	
	public AudioClip wormHit;
	public AudioClip enemyPop;
	
	/// <summary>
	/// Runs as a coroutine, so the worm stays until the wait ends. Only colliders tagged "Parent"
	/// start the sequence, and a second entry before then starts another one.
	/// </summary>
	public IEnumerator OnTriggerEnter(Collider col)
	{	
		CamoController controller;
		controller = (CamoController)col.GetComponent(typeof(CamoController)); // get controller object
		
		// The tag check runs after the lookup, so a controller is only used when it sits on the
		// "Parent" collider itself.
		if(col.CompareTag("Parent")) // only allow this trigger to work when player hits it
		{
			
			if (controller != null)
			{
				((AudioSource) pirateParent.GetComponent(typeof(AudioSource))).enabled = false;
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5)); // play worm hit sound
				
				controller.SuperJump(jumpHeight); // call super jump for anim to play controller will still move forward
			}
			
			((PirateWormPatrol) pirateParent.GetComponent(typeof(PirateWormPatrol))).enabled = false;
			worm.animation.Play("PirateDeath"); // call the death anim here!
			
			((EnemyDestroyPlayer_Camo) col.GetComponent(typeof(EnemyDestroyPlayer_Camo))).enabled = false;
			
			// The pop, particles and removal wait for this delay so the death animation can play
			// first.
			yield return new WaitForSeconds (0.7f); // wait a while until the worm has "dug" through ground
			
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5)); // do an enemy pop here
			// The particles spawn two units above the worm and keep the prefab's own rotation.
			Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation); // instantiate worm particles
			Destroy(pirateParent); // destroy the parent rather than just the worm
			
			((EnemyDestroyPlayer_Camo) col.GetComponent(typeof(EnemyDestroyPlayer_Camo))).enabled = true;
		
		}
	}
}
