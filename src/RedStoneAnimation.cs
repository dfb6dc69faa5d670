/*
 * Animates the apple tagged Player and, when stone is set, the apple tagged Player2, from a
 * StoneController on the same object; both branches call controller.IsMoving(). Awake only finds
 * the first apple, and Start then stops it, loops it and scales its Moving clip speed by
 * walkAnimationSpeedModifier. With both flags set, both apples are updated in the same frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RedStoneAnimation : MonoBehaviour
{
	public float walkAnimationSpeedModifier = 1.5f;
	
	private GameObject apple;
	private GameObject stoneApple;

	public bool red = true;
	public bool stone;
	
	private bool jumping;
	
	/// <summary>
	/// Finding the apple in Awake means the reference exists before Start configures it.
	/// </summary>
	public virtual void Awake()
	{
		apple = GameObject.FindWithTag("Player");
	}
	
	public virtual void Start()
	{
		apple.animation.Stop();
		apple.animation.wrapMode = WrapMode.Loop;
		
		AnimationState state = apple.animation["Moving"];
		state.speed *= walkAnimationSpeedModifier;
	}
	
	public virtual void Update()
	{
		StoneController controller = (StoneController)GetComponent(typeof(StoneController));
		
		
		if(red)
		{
		if( controller.IsMoving()) {
			StartCoroutine(SpeedUp());
		}
		else{
			apple.animation.CrossFade("RedIdle", 0.5f);
		}
		}

		
		if(stone)
		{
		// Looked up every frame with no null check, so an object tagged Player2 must exist while
		// stone is set.
		stoneApple = GameObject.FindWithTag("Player2");
		stoneApple.animation.wrapMode = WrapMode.Loop;
		if( controller.IsMoving()) {
			stoneApple.animation.CrossFade("StoneMoving");
		}
		else{
		stoneApple.animation.CrossFade("StoneIdle", 0.5f);
		}
		}
	}
	
	/// <summary>
	/// Crossfades to Moving and steps walkAnimationSpeedModifier through 0.5, 1.0 and 1.5 at
	/// half-second intervals.
	/// </summary>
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
