/*
 * Plays walk or idle on the apple tagged Player, depending on whether the RedController on this
 * object reports movement. Start multiplies the Moving clip's speed once by
 * walkAnimationSpeedModifier (1.5 by default). SpeedUp crossfades to Moving and steps the modifier
 * through 0.5, 1.0 and 1.5 over one second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RedAnimation : MonoBehaviour
{
	public float walkAnimationSpeedModifier = 1.5f;
	
	private GameObject apple;
	
	private bool jumping;
	
	public virtual void Start()
	{
		apple = GameObject.FindWithTag("Player");
		apple.animation.Stop();
		apple.animation.wrapMode = WrapMode.Loop;
		AnimationState state = apple.animation["Moving"];
		state.speed *= walkAnimationSpeedModifier;
	}
	
	public virtual void Update()
	{
		// Looked up every frame, so this object must carry a RedController.
		RedController controller = (RedController)GetComponent(typeof(RedController));
		
		if( controller.IsMoving()) {
			StartCoroutine(SpeedUp());
		}else{
			// Fades to idle over half a second.
			apple.animation.CrossFade("RedIdle", 0.5f);
		}
	}
	
	public virtual IEnumerator SpeedUp()
	{
		apple.animation.CrossFade("Moving");
		walkAnimationSpeedModifier = 0.5f;
		yield return new WaitForSeconds (0.5f);
		walkAnimationSpeedModifier = 1.0f;
		yield return new WaitForSeconds (0.5f);
		walkAnimationSpeedModifier = 1.5f;
	}
	
	public virtual void Main()
	{
	}
	
}
