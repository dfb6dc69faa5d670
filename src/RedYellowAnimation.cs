/*
 * Animates the red apple (tagged Player) and the yellow one (tagged Player2) from this object's
 * PlatformerController each frame. Moving fades to a walk clip and standing fades to an idle clip;
 * both branches run when red and yellow are both set.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]

public class RedYellowAnimation : MonoBehaviour 
{
public float walkAnimationSpeedModifier = 1.5f;
private GameObject apple;
private GameObject yellowApple;

public bool red = true;
public bool yellow = false;

public virtual void Awake () {
	apple = GameObject.FindWithTag("Player");
	apple.animation.wrapMode = WrapMode.Loop;
	// Applied once here, so the default makes the Moving clip 1.5 times as fast.
	apple.animation["Moving"].speed *= walkAnimationSpeedModifier;
}

	public virtual void Update () 
	{
		if(this.enabled){
			PlatformerController controller = GetComponent<PlatformerController>();
			
			if(red){

			// A new SpeedUp coroutine starts on every frame the apple moves.
			if(controller.movement.isMoving)
				StartCoroutine(SpeedUp());
				else
					apple.animation.CrossFade("RedIdle",.5f);
			
				
				}
			
			if(yellow){
			// The yellow apple is looked up again on each frame.
			yellowApple = GameObject.FindWithTag("Player2");
			yellowApple.animation.wrapMode = WrapMode.Loop;
			
			if(controller.IsMoving()){
				yellowApple.animation.CrossFade("YellowMoving");
				yellowApple.animation["YellowMoving"].speed = 5.0f;
				}
					else
						IdleYellow();
						
			}

			}

	}
	
	public virtual IEnumerator SpeedUp(){
		apple.animation.CrossFade("Moving");
		walkAnimationSpeedModifier=0.5f;
		yield return new WaitForSeconds(0.5f);
		walkAnimationSpeedModifier=1;
		yield return new WaitForSeconds(0.5f);
		walkAnimationSpeedModifier=1.5f;
	}
		
	public virtual void IdleYellow()
	{
	yellowApple.animation.CrossFade("YellowIdle1",5);
	yellowApple.animation.CrossFade("YellowIdle",5);
	}
}
