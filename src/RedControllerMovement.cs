/*
 * Holds movement tuning values that Unity serializes for editing, with runtime movement state
 * marked NonSerialized so it is not saved and starts at its field defaults.
 */
using System;
using UnityEngine;

[Serializable]
public class RedControllerMovement {
    
    public float walkSpeed = 15;
    public float inAirControlAcceleration = 1;
    public float gravity = 60;
    public float maxFallSpeed = 20;
    [NonSerialized]
    public Vector3 direction = Vector3.zero;
    [NonSerialized]
    public float verticalSpeed;
    [NonSerialized]
    public float speed;
    [NonSerialized]
    public bool isMoving;
    [NonSerialized]
    public CollisionFlags collisionFlags;
    [NonSerialized]
    public Vector3 velocity;
    [NonSerialized]
    public Vector3 inAirVelocity = Vector3.zero;
    [NonSerialized]
    public float hangTime;
    
    /// <summary>
    /// rotationSmoothing has no initializer, so it starts at zero unless set elsewhere.
    /// </summary>
    public float speedSmoothing = 5;
    public float rotationSmoothing;
}
