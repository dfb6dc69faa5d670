/*
 * Groups a character's movement and jump settings and runtime state into two serializable classes,
 * so a component holding them shows each as an editable group in the inspector. Fields marked
 * NonSerialized are runtime state that the inspector neither shows nor saves.
 */
using UnityEngine;

[System.Serializable]
public class PinkControllerMovement {
	public float walkSpeed = 15.0f;
	public float inAirControlAcceleration = 1.0f;
	public float gravity = 60.0f;
	public float maxFallSpeed = 20.0f;
	public float pinkFallSpeed = 5.0f;

	public float speedSmoothing = 5.0f;
	public float rotationSmoothing;

	[System.NonSerialized]
	public Vector3 direction = Vector3.zero;

	[System.NonSerialized]
	public float verticalSpeed;

	[System.NonSerialized]
	public float speed;

	[System.NonSerialized]
	public bool isMoving;

	[System.NonSerialized]
	public CollisionFlags collisionFlags;

	[System.NonSerialized]
	public Vector3 velocity;

	[System.NonSerialized]
	public Vector3 inAirVelocity = Vector3.zero;

	[System.NonSerialized]
	public float hangTime;
}

[System.Serializable]
public class PinkControllerJumping {
	/// <summary>
	/// This enabled is a plain field of the data class, not a component's enabled flag.
	/// </summary>
	public bool enabled = true;
	public float height = 5.0f;
	public float doubleJumpHeight = 5.0f;

	[System.NonSerialized]
	public float repeatTime = 0.15f;

	[System.NonSerialized]
	public float timeout = 0.01f;

	[System.NonSerialized]
	public bool jumping;

	[System.NonSerialized]
	public bool doubleJumping;

	[System.NonSerialized]
	public bool canDoubleJump;

	[System.NonSerialized]
	public bool reachedApex;

	[System.NonSerialized]
	public float lastButtonTime = -10.0f;

	[System.NonSerialized]
	public float lastTime = -1.0f;

	[System.NonSerialized]
	public float lastStartHeight = 0.0f;
}
