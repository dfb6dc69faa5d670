/*
 * Drives the red and yellow apples' walk and idle animations from a DashController_Lightning on
 * the same object; Awake loops the Player-tagged apple and scales its Moving clip once, and Update
 * checks the red and yellow flags independently, so both can animate at once.
 */
using UnityEngine;
using System.Collections;

public class DashAnimation : MonoBehaviour
{
	public float walkAnimationSpeedModifier = 1.5f;
	
	private GameObject apple;
	private GameObject yellowApple;
	
	public bool red = true;
	public bool yellow = false;
	

    public virtual void Awake () {
		//find the apple!
		apple = GameObject.FindWithTag("Player");
		apple.animation.wrapMode = WrapMode.Loop;
		
		//adjusts speed of walk animation
		AnimationState WalkAnimation = apple.animation["Moving"];
		// With the default modifier of 1.5, a Moving clip at speed 1 plays at 1.5.
		WalkAnimation.speed *= walkAnimationSpeedModifier;
	}
	
	public virtual void Update () {
		if(enabled == true){
			
			DashController_Lightning controller = (DashController_Lightning)GetComponent(typeof(DashController_Lightning));
		
			if (red == true)
			{
				if (controller.movement.isMoving){
				// This runs every frame the controller reports movement, so a fresh SpeedUp starts
				// each such frame.
				StartCoroutine(SpeedUp());
				}
				else
				apple.animation.CrossFade ("RedIdle", 0.5f);
				
			}
			
			if (yellow == true)
			{
				yellowApple = GameObject.FindWithTag("Player2");
				yellowApple.animation.wrapMode = WrapMode.Loop;
				
				if (controller.IsMoving()){
				yellowApple.animation.CrossFade ("YellowMoving");
				yellowApple.animation["YellowMoving"].speed = 5;
				}
				else
				IdleYellow();
					
				
			}
			
		
		}
	
	}
	
	//Speed adjusting for changing speed with lightning power up
	public virtual IEnumerator SpeedUp (  ) {
		
		apple.animation.CrossFade("Moving");
		// Steps the modifier to 0.5, then 1, then back to its 1.5 default over one second of
		// scaled time.
		walkAnimationSpeedModifier = 0.5f;
		
		yield return new WaitForSeconds(0.5f);
		
		walkAnimationSpeedModifier = 1;
			
		yield return new WaitForSeconds(0.5f);
		
		walkAnimationSpeedModifier = 1.5f;
	}
	
	public virtual void IdleYellow (  ) {
			yellowApple.animation.CrossFade ("YellowIdle1", 5);
			yellowApple.animation.CrossFade ("YellowIdle", 5);
		
	}
	
	
}
