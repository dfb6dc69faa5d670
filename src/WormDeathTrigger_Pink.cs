/*
 * Runs the same death sequence as the other worm triggers, but the player's components come from
 * the entering collider and the whole wormParent is destroyed. The hit sound and jump run only
 * when that collider carries a PinkController. Patrol shutdown, the death animation, the
 * one-second wait, the pop sound and the particles happen regardless.
 */
using UnityEngine;
using System.Collections;

public class WormDeathTrigger_Pink : MonoBehaviour {
	
	public float jumpHeight;
	public Transform wormStarParticles;
	public GameObject worm;
	public GameObject wormParent;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	
	public WormDeathTrigger_Pink (){
		
		this.jumpHeight = 5f;
	}
	
	public virtual IEnumerator OnTriggerEnter ( Collider col  ){
		
		// Read before the tag check, so a collider without this component yields null and skips
		// the hit sound and jump.
		PinkController controller = ((PinkController)col.GetComponent(typeof(PinkController)));
		
		
			if(col.tag == "Parent")
			{
				if( controller != null ) {
					
					(( AudioSource)this.worm.GetComponent(typeof(AudioSource))).enabled = false;
					
					AudioSource.PlayClipAtPoint(this.wormHit, Camera.main.transform.position + new Vector3(0,0,5));	
					
					controller.SuperJump(this.jumpHeight);
				}
					
					(( WormPatrol) this.worm.GetComponent(typeof(WormPatrol))).enabled = false;
					
					this.worm.animation.Play("wormdie");
					
					(( EnemyDestroyPlayer_Pink) col.GetComponent(typeof(EnemyDestroyPlayer_Pink))).enabled = false;
					
						 
					yield return new WaitForSeconds(1);
					
					
					AudioSource.PlayClipAtPoint(this.enemyPop, Camera.main.transform.position + new Vector3(0,0,5));
					
					GameObject.Instantiate(this.wormStarParticles, this.worm.transform.position + new Vector3(0,2,0),wormStarParticles.transform.rotation);
					 
					GameObject.Destroy(this.wormParent);
					
					 
					
					(( EnemyDestroyPlayer_Pink) col.GetComponent(typeof(EnemyDestroyPlayer_Pink))).enabled = true;
					
				
			}
		
		
	}
	
	public virtual void Main (){
	}
	
}
