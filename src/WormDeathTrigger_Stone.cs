/*
 * Kills a worm when a collider tagged Parent enters, bouncing the collider through its
 * StoneController when it has one. The worm's patrol and EnemyDestroyPlayer_Stone on the collider
 * are switched off and the death animation plays. After one second the pop sound plays, star
 * particles spawn 2 units above the worm, and the worm object is destroyed before the collider's
 * component is re-enabled.
 */
using UnityEngine;
using System.Collections;

public class WormDeathTrigger_Stone : MonoBehaviour {
	
	public float jumpHeight;
	public object controller;
	public Transform wormStarParticles;
	public GameObject worm;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	
	public WormDeathTrigger_Stone (){
		
		this.jumpHeight = 5f;
	}
	
	public virtual IEnumerator OnTriggerEnter ( Collider col  ){
		
		StoneController controller = ((StoneController)col.GetComponent(typeof(StoneController)));
		
		
			if(col.CompareTag("Parent"))
			{
				if( controller != null ) 
				{
					(( AudioSource)this.worm.GetComponent(typeof(AudioSource))).enabled = false;
					
					AudioSource.PlayClipAtPoint(this.wormHit, Camera.main.transform.position + new Vector3(0,0,5));	
					
					// SuperJump receives jumpHeight, which the constructor sets to 5.
					controller.SuperJump(this.jumpHeight);
				}
					(( WormPatrol) this.worm.GetComponent(typeof(WormPatrol))).enabled = false;
					this.worm.animation.Play("wormdie");
					(( EnemyDestroyPlayer_Stone) col.GetComponent(typeof(EnemyDestroyPlayer_Stone))).enabled = false;
					
						 
					yield return new WaitForSeconds(1);
					
					
					AudioSource.PlayClipAtPoint(this.enemyPop, Camera.main.transform.position + new Vector3(0,0,5));
				
					GameObject.Instantiate(this.wormStarParticles, this.worm.transform.position + new Vector3(0,2,0),wormStarParticles.transform.rotation);
					 
					GameObject.Destroy(this.worm);
					
					(( EnemyDestroyPlayer_Stone) col.GetComponent(typeof(EnemyDestroyPlayer_Stone))).enabled = true;
				
			}
	}
	
	public virtual void Main (){
	}
	
}
