/*
 * Kills a worm when an object tagged Parent enters this trigger, running as a coroutine with a
 * one-second pause. Awake finds the Parent-tagged object, and Start reads its score, hazard and
 * controller components plus the worm's patrol, so both must run before any trigger. On entry the
 * player jumps, and the worm stops and plays its death clip. After the pause the worm is
 * deactivated, particles may spawn and the score may add a kill.
 */
using UnityEngine;
using System.Collections;

public class WormDeathTrigger_DashVampire : MonoBehaviour {
	
	public float jumpHeight;
	public Transform wormStarParticles;
	public Transform RedStarParticles;
	public GameObject worm;
	private GameObject apple;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	private DashScore_Privalin dashScore;
	private Dash_EnemyDestroyPlayer_Vampire enemyDestroyPlayer;
	
	private WormPatrol wormPatrol;
	
	private DashVampireController controller; 
	
	/// <summary>
	/// Set on the first qualifying entry and never cleared here, so each trigger kills its worm at
	/// most once.
	/// </summary>
	private bool dying;
	
	public WormDeathTrigger_DashVampire (){
		
		this.jumpHeight = 5f;
	}
	
	public virtual void Awake (){
		
		this.apple = GameObject.FindWithTag("Parent");
		
	}
	
	public virtual void Start (){
		
		this.dashScore =  ((DashScore_Privalin) this.apple.GetComponent(typeof(DashScore_Privalin)));
		this.enemyDestroyPlayer =  ((Dash_EnemyDestroyPlayer_Vampire) this.apple.GetComponent(typeof(Dash_EnemyDestroyPlayer_Vampire)));
		this.wormPatrol =  ((WormPatrol) this.worm.GetComponent(typeof(WormPatrol)));
		this.controller =  ((DashVampireController) this.apple.GetComponent(typeof(DashVampireController)));
		 
		
	}
	
	public virtual IEnumerator OnTriggerEnter ( Collider col  ){
		
			if(col.CompareTag("Parent") && !dying)
			{
				dying = true;
				if( this.controller != null ) 
				{
					(( AudioSource)this.worm.GetComponent(typeof(AudioSource))).enabled = false;
					
					// The clip plays at a point 5 units ahead of the main camera on z, not at the
					// worm.
					AudioSource.PlayClipAtPoint(this.wormHit, Camera.main.transform.position + new Vector3(0,0,5));	
					
					this.controller.SuperJump(this.jumpHeight);
					
					
				}
					this.wormPatrol.enabled = false;
					
					this.worm.animation.Play("wormdie");
					
					// Stays off for the one-second death window and is re-enabled only after the
					// worm is deactivated.
					this.enemyDestroyPlayer.enabled = false;
					
					
					yield return new WaitForSeconds(1);
				 
					AudioSource.PlayClipAtPoint(this.enemyPop, Camera.main.transform.position + new Vector3(0,0,5));
					
					// Without the controller, or if neither privalin object is active, no particles
					// spawn but the worm still dies and the kill still counts.
					if (this.controller != null && this.controller.privalin1.active)
					{
						GameObject.Instantiate(this.wormStarParticles, this.worm.transform.position + new Vector3(0,2,0),wormStarParticles.transform.rotation);
					}
					
					else if (this.controller != null && this.controller.privalin2.active)
					{
						// red
						GameObject.Instantiate(this.RedStarParticles, this.worm.transform.position + new Vector3(0,2,0),RedStarParticles.transform.rotation);
					}
					
					
					this.worm.SetActiveRecursively(false); 
					
					this.enemyDestroyPlayer.enabled = true;
					
					this.dashScore.canAddKill = true;
				
			}
	}
	
	public virtual void Main (){
	}
	
}
