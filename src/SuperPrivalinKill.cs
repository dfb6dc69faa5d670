using System;
using UnityEngine;

/// <summary>
/// Lets the player tap "leftArrow" targets while privalin2 is active, storing up to five in
/// savedLocation in the order they were tapped.
/// </summary>
[Serializable]
public class SuperPrivalinKill : MonoBehaviour {
	private DashVampireController dashController;
	public bool canTap1 ;
	public bool canTap2;
	public bool canTap3;
	public bool canTap4;
	public bool canTap5;
	public AudioClip popSound;
	public GameObject[] enemyTargets;
	
	public SuperPrivalinKill (){
		canTap1 = true;
		canTap2 = true;
		canTap3 = true;
		canTap4 = true;
		canTap5 = true;
	}
	
	public virtual void Start (){
		dashController = (DashVampireController)GetComponent(typeof( DashVampireController));
		// Targets are gathered once and include only objects active at Start.
		enemyTargets = GameObject.FindGameObjectsWithTag("leftArrow");
	}
	
	public virtual void Update (){
		foreach (GameObject enemyTarget in enemyTargets){
			// Targets are solid and visible only while privalin2 is active. Otherwise they are
			// hidden and become triggers.
			if(dashController.privalin2.active){
				
				enemyTarget.collider.isTrigger = false;
				enemyTarget.renderer.enabled = true;
			} else {
				
				enemyTarget.renderer.enabled = false;
				enemyTarget.collider.isTrigger = true;
			}
			// The raycast is repeated for each target on a click while privalin2 is active; only the
			// target it hits matches.
			if(Input.GetMouseButtonDown(0) && dashController.privalin2.active){
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit = new RaycastHit ();
				if(Physics.Raycast(ray,out hit) && hit.collider.gameObject == enemyTarget) {
					// A tap fills the first empty slot whose flag is still set. Once a flag is
					// cleared, that slot is never filled again. tapCount is raised only for the
					// first slot.
					if(dashController.savedLocation[0] == null && canTap1) {
						canTap1 = false;
						dashController.savedLocation[0] = enemyTarget.transform;
						dashController.tapCount+=1;
						audio.PlayOneShot(popSound);
						enemyTarget.SetActiveRecursively(false);
					} else if (dashController.savedLocation[1] ==null && canTap2){
						canTap2 =false;
						dashController.savedLocation[1] =enemyTarget.transform;
						audio.PlayOneShot(popSound);
						enemyTarget.SetActiveRecursively(false);
					}else if(dashController.savedLocation[2]==null && canTap3){
						canTap3 = false;
						dashController.savedLocation[2] = enemyTarget.transform;
						audio.PlayOneShot(popSound);
						enemyTarget.SetActiveRecursively(false);
					}else if(dashController.savedLocation[3]==null && canTap4){
						canTap4 = false;
						dashController.savedLocation[3]= enemyTarget.transform;
						audio.PlayOneShot(popSound);
						enemyTarget.SetActiveRecursively(false);
					}else if(dashController.savedLocation[4] ==null && canTap5){
						canTap5=false;
						dashController.savedLocation[4]=enemyTarget.transform;
						audio.PlayOneShot(popSound);
						enemyTarget.SetActiveRecursively(false);
					}
				}
			}
		}
		
		
	}
	
	public virtual void Main (){
	}
}
