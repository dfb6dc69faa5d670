/*
 * Animates the apple tagged Player and, when pink is set, the apple tagged Player2, from a
 * PinkController on the same object. The red branch reads controller.movement.isMoving, while the
 * pink branch calls controller.IsMoving(). Both flags may be set together, and then both branches
 * run. Awake stops and loops the first apple and scales its Moving clip speed by
 * walkAnimationSpeedModifier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RedPinkAnimation : MonoBehaviour
{
	public float walkAnimationSpeedModifier = 1.5f;
	
	private GameObject apple;
	private GameObject pinkApple;

	public bool red = true;
	public bool pink;
	
	/// <summary>
	/// Awake runs before any Start, so the apple is already set up when other components start.
	/// </summary>
	public virtual void Awake()
	{
		apple = GameObject.FindWithTag("Player");
		apple.animation.Stop();
		apple.animation.wrapMode = WrapMode.Loop;
		
		AnimationState state = apple.animation["Moving"];
		state.speed *= walkAnimationSpeedModifier;
		
	}
	
	public virtual void Update()
	{
		PinkController controller = (PinkController)GetComponent(typeof(PinkController));
		
		
		if(red)
		{
		if( controller.movement.isMoving)
		{
			StartCoroutine(SpeedUp());
		}
		else{
			apple.animation.CrossFade("RedIdle", 0.5f);
		}
		}
		
		if(pink)
		{
		// Looked up every frame with no null check, so an object tagged Player2 must exist while
		// pink is set.
		pinkApple = GameObject.FindWithTag("Player2");
		pinkApple.animation.wrapMode = WrapMode.Loop;
		if( controller.IsMoving())
		{
			pinkApple.animation.CrossFade("PinkMoving");
		}
		else
		{	
			// The 5-second fade eases the pink apple into idle slowly, while the move crossfade
			// uses the default 0.3 seconds.
			pinkApple.animation.CrossFade("PinkIdle", 5);
		}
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
