using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class PirateWormDeathTrigger_Stone : MonoBehaviour
{
	public float jumpHeight = 5.0f;
	public object controller;

	public Transform wormStarParticles;
	
	public GameObject worm;
	public GameObject pirateParent;
	
	public AudioClip wormHit;
	public AudioClip enemyPop;
	
	/// <summary>
	/// Same sequence for the stone controller, with a longer delay before the pop.
	/// </summary>
	public IEnumerator OnTriggerEnter(Collider col)
	{	
		StoneController controller;
		controller = (StoneController)col.GetComponent(typeof(StoneController)); // get controller object
		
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
			
			((EnemyDestroyPlayer_Stone) col.GetComponent(typeof(EnemyDestroyPlayer_Stone))).enabled = false;
			
			// One second here, longer than the other controllers' 0.7, before the worm bursts.
			yield return new WaitForSeconds (1.0f); // wait a while until the worm has "dug" through ground
			
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5)); // do an enemy pop here
			// The particles spawn two units above the worm, using the prefab's rotation.
			Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation); // instantiate worm particles
			Destroy(pirateParent); // destroy the parent rather than just the worm
			
			((EnemyDestroyPlayer_Stone) col.GetComponent(typeof(EnemyDestroyPlayer_Stone))).enabled = true;
		
		}
	}
}
