using System;
using UnityEngine;

/// <summary>
/// Serializable lets Unity save and edit the tuning fields when this class is a field of a
/// component.
/// </summary>
[Serializable]
public class KnightControllerMovement
{
	public float walkSpeed = 15.0f;
	
	public float inAirControlAcceleration = 1.0f;

	// The gravity in meters/second^2
	public float gravity = 60.0f;

	// Acceleration caused by gravity is never applied beyond the max fall speed
	public float maxFallSpeed = 20.0f;

	// We will accelerate towards the target speed with the following values. This is much nicer feeling when using analogue sticks (partial stick tilt)
	public float speedSmoothing = 5.0f;
	// When the knight is not movin in the air, we will rotate slower towards the target direction set by the users input
	public float rotationSmoothing = 10.0f;

    /// <summary>
    /// Live state is NonSerialized so Unity neither saves it nor shows it in the inspector with the
    /// tuning values.
    /// </summary>
    [NonSerialized]
	public Vector3 direction = Vector3.zero;
    [NonSerialized]
	public float verticalSpeed = 0.0f;
    [NonSerialized]
	public float speed = 0.0f;
    [NonSerialized]
	public bool isMoving = false;
    [NonSerialized]
	public CollisionFlags collisionFlags;
    [NonSerialized]
    public Vector3 velocity;
    [NonSerialized]
	public Vector3 inAirVelocity = Vector3.zero;
    [NonSerialized]
    public float hangTime;
}
