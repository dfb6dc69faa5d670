using System;
using UnityEngine;

[Serializable]
public class CamoControllerMovement
{
    // How fast the character moves, first variable is walkspeed
    public float walkSpeed = 15.0f;

    // How fast does the character change speeds?  Higher is faster.
    public float inAirControlAcceleration = 1.0f;

    // The gravity for the character
    public float gravity = 60.0f;
    /// <summary>
    /// Upper bound on downward speed, applied in ApplyGravity.
    /// </summary>
    public float maxFallSpeed = 20.0f;

    // For the next variables, [System.NonSerialized] tells Unity to not serialize the variable or show it in the inspector view.
    // Very handy for organization!

    [System.NonSerialized]
    public Vector3 direction = Vector3.zero;
    [System.NonSerialized]
    public float verticalSpeed = 0.0f;

    [System.NonSerialized]
    public Vector3 inAirVelocity = Vector3.zero;
    [System.NonSerialized]
    public float speed = 0.0f;

    [System.NonSerialized]
    public bool isMoving = false;

    // The last collision flags returned from controller.Move
    [System.NonSerialized]
    public CollisionFlags collisionFlags;

    /// <summary>
    /// Lerp rate per second from the current speed toward the target speed.
    /// </summary>
    public float speedSmoothing = 5.0f;
    /// <summary>
    /// Slerp rate per second for turning. A value of 0 leaves the character's rotation unchanged.
    /// </summary>
    public float rotationSmoothing;
    [System.NonSerialized]
    public Vector3 velocity;
    [System.NonSerialized]
    public float hangTime = 0.0f;
}

/// <summary>
/// The camo hero's jump settings: those of the pink hero.
/// </summary>
[Serializable]
public class CamoControllerJumping : PinkControllerJumping
{
}
