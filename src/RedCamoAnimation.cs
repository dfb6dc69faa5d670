/*
 * Animates the apple tagged Player and, when camo is set, the apple tagged Player2, from a
 * CamoController on the same object. The red branch reads controller.movement.isMoving, while the
 * camo branch calls controller.IsMoving(). Both flags can be set at once, and then both branches
 * run in the same frame. Start stops the first apple's animation, loops it and scales its Moving
 * clip speed by walkAnimationSpeedModifier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RedCamoAnimation : MonoBehaviour
{
	public float walkAnimationSpeedModifier = 1.5f;
	
	private GameObject apple;
	private GameObject camoApple;

	public bool red = true;
	public bool camo;
	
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
		CamoController controller = (CamoController)GetComponent(typeof(CamoController));
		
		if(red)
		{
		if(controller.movement.isMoving)
		{
			StartCoroutine(SpeedUp());
		}
		else{
			apple.animation.CrossFade("RedIdle", 0.5f);
		}
		}
		
		if(camo)
		{
		// The camo apple is looked up every frame with no null check, so camo must only be set
		// while an object tagged Player2 exists.
		camoApple = GameObject.FindWithTag("Player2");
		camoApple.animation.wrapMode = WrapMode.Loop;
		if( controller.IsMoving())
		{
			camoApple.animation.CrossFade("CamoMoving");
		}
		else
		{
			camoApple.animation.CrossFade("CamoIdle");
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
