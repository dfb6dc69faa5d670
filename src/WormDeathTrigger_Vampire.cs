/*
 * Kills a worm when a collider tagged Parent enters. If the collider has a VampireController, the
 * worm is silenced, the hit clip plays and the controller super-jumps. The patrol and the
 * collider's EnemyDestroyPlayer_Vampire are disabled for a one-second wait. Then the pop clip
 * plays, star particles appear 2 units above the worm, and the worm is destroyed.
 */
using UnityEngine;
using System.Collections;

public class WormDeathTrigger_Vampire : MonoBehaviour {
	
	public float jumpHeight;
	public object controller;
	public Transform wormStarParticles;
	public GameObject worm;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	
	public WormDeathTrigger_Vampire (){
		
		this.jumpHeight = 5f;
	}
	
	public virtual IEnumerator OnTriggerEnter ( Collider col  ){
		
		VampireController controller = ((VampireController)col.GetComponent(typeof(VampireController)));
		
		
			if(col.CompareTag("Parent"))
			{
				if( controller != null ) 
				{
					(( AudioSource)this.worm.GetComponent(typeof(AudioSource))).enabled = false;
				
					AudioSource.PlayClipAtPoint(this.wormHit, Camera.main.transform.position + new Vector3(0,0,5));	
					controller.SuperJump(this.jumpHeight);
				}
					
					(( WormPatrol) this.worm.GetComponent(typeof(WormPatrol))).enabled = false;
					
					this.worm.animation.Play("wormdie");
					(( EnemyDestroyPlayer_Vampire) col.GetComponent(typeof(EnemyDestroyPlayer_Vampire))).enabled = false;
					
						 
					yield return new WaitForSeconds(1);
					
					
					AudioSource.PlayClipAtPoint(this.enemyPop, Camera.main.transform.position + new Vector3(0,0,5));
					
					GameObject.Instantiate(this.wormStarParticles, this.worm.transform.position + new Vector3(0,2,0),wormStarParticles.transform.rotation);
					
					// The component is re-enabled after the destroy, on the collider that entered
					// rather than on the worm.
					GameObject.Destroy(this.worm); 
					
					(( EnemyDestroyPlayer_Vampire) col.GetComponent(typeof(EnemyDestroyPlayer_Vampire))).enabled = true;
				
			}
	}
	
	public virtual void Main (){
	}
	
}
