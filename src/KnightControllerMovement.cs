/*
 * Holds the movement tuning and per-frame motion state for the character controller. Serialized
 * fields come from the inspector, while the NonSerialized ones, such as velocity, verticalSpeed
 * and collisionFlags, are rewritten by StoneController during play.
 */
using System;
using UnityEngine;

[Serializable]
public class KnightControllerMovement {
	public float gravity ;
	public float speedSmoothing ;
	public float rotationSmoothing ;
	
	public float walkSpeed ;
	public float inAirControlAcceleration;
	public float maxFallSpeed;
	
	public bool canMove  ;
	public bool enableRotation ;
	public bool jumpRopeMode ;
	public bool useFixedUpdate  ;
	
	[NonSerialized]
	public float hangTime;
	[NonSerialized]
	public Vector3 velocity  ;
	[NonSerialized]
	public Vector3 direction ;
	[NonSerialized]
	public Vector3 inAirVelocity ;
	[NonSerialized]
	public float verticalSpeed ;
	[NonSerialized]
	public float speed ;
	[NonSerialized]
	public CollisionFlags collisionFlags ;
	[NonSerialized]
	public bool isMoving ;
	[NonSerialized]
	public bool forcedCrouch ;
	
	public KnightControllerMovement (){
		// Gravity also sets jump speed: a 5-unit jump with gravity 20 starts at sqrt(2*5*20),
		// about 14.1 units per second.
		gravity = 20.0f;
		verticalSpeed = 0.0f;
		walkSpeed = 6.0f;
		canMove = true;
		hangTime = 0.0f;
		
		speedSmoothing = 10.0f;
		rotationSmoothing = 5.0f;
		
		inAirControlAcceleration = 3.0f;
		maxFallSpeed = 20.0f;
		enableRotation = false;
		jumpRopeMode = false;
		
		useFixedUpdate = true;
		
	}
}
