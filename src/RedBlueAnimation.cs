/*
 * Drives animations for two apples from a BlueController on this object. While red is set, the
 * apple tagged Player walks or idles. While blue is set, the apple tagged Player2 crossfades
 * between blueMoving and blueIdle. Awake loops the first apple and scales its Moving clip speed
 * once by walkAnimationSpeedModifier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RedBlueAnimation : MonoBehaviour
{
	public float walkAnimationSpeedModifier = 1.5f;
	
	private GameObject apple;
	private GameObject blueapple;

	public bool red = true;
	public bool blue;
	
	public virtual void Awake()
	{
		apple = GameObject.FindWithTag("Player");
		apple.animation.wrapMode = WrapMode.Loop;
		
		AnimationState state = apple.animation["Moving"];
		state.speed *= walkAnimationSpeedModifier;
	}
	
	public virtual void Update()
	{
		BlueController controller = (BlueController)GetComponent(typeof(BlueController));
		
		
			if(red)
			{
				// Red takes priority: whenever red is set, blue is cleared in the same frame, so
				// the blue branch below never runs.
				blue=false;
				if( controller.IsMoving()) {
				StartCoroutine(SpeedUp());
				
			
				}else{
				apple.animation.CrossFade("RedIdle", 0.5f);
				
				}
			}
			if(blue)
			{
				// Player2 is searched for every frame while blue is set, and a missing object is
				// skipped instead of failing.
				blueapple = GameObject.FindWithTag("Player2");
					if( blueapple!=null)
					{
					blueapple.animation.wrapMode= WrapMode.Loop;
					if( controller.IsMoving()) {
					blueapple.animation.CrossFade("blueMoving");
				
					}else{
					blueapple.animation.CrossFade("blueIdle");
					}
					}
			
			}	
	}
	
		
	
	/// <summary>
	/// Crossfades to Moving and steps the modifier through 0.5, 1.0 and 1.5 at half-second
	/// intervals.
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
