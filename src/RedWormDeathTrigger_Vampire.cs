/*
 * Kills a red worm once something tagged Parent enters this trigger: the worm stops patrolling and
 * plays wormdie, then a second later pops into star particles two units above it and is destroyed.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]

public class RedWormDeathTrigger_Vampire : MonoBehaviour 
{
	public float jumpHeight = 5.0f;
	public object controller;
	public Transform wormStarParticles;
	public GameObject worm;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	private bool dying;
	
	public virtual IEnumerator OnTriggerEnter (Collider col)
	{		
		VampireController controller = col.GetComponent<VampireController>();
		if (col.CompareTag ("Parent") && !dying)
		{
			dying = true;
			// The mute, hit sound and SuperJump bounce happen only for a VampireController; the
			// rest of the death runs anyway.
			if(controller!=null)
			{
				worm.GetComponent<AudioSource>().enabled=false;
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0,0,5));
				controller.SuperJump(jumpHeight);
			}
			worm.GetComponent<RedWormPatrol>().enabled=false;
			worm.animation.Play("wormdie");
			// Kept off through the one-second wait and switched back on after Destroy.
			col.GetComponent<EnemyDestroyPlayer_Vampire>().enabled=false;
			yield return new WaitForSeconds(1);
		
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0,0,5));
			
			Instantiate (wormStarParticles, worm.transform.position + new Vector3(0,2,0), wormStarParticles.transform.rotation);
			Destroy(worm);
			col.GetComponent<EnemyDestroyPlayer_Vampire>().enabled=true;
			
		
		}
	}
}
