/*
 * Plain serializable data holder with movement tuning values for walking, air control, gravity,
 * fall speed and smoothing, plus runtime motion state.
 */
using System;
using UnityEngine;

[System.Serializable]
public class VampireControllerMovement
{
    public float walkSpeed= 15f;
    public float inAirControlAcceleration= 1f;
    public float gravity= 60f;
    public float maxFallSpeed= 20f;
    public float speedSmoothing= 5f;
    public float rotationSmoothing= 10f;
    /// <summary>
    /// Runtime-only state excluded from serialization, so each instance starts from these defaults;
    /// collisionFlags uses Unity's CharacterController flag type.
    /// </summary>
    [NonSerialized]
    public Vector3 direction= Vector3.zero;
    [NonSerialized]
    public float verticalSpeed= 0f;
    [NonSerialized]
    public float speed= 0;
    [NonSerialized]
    public bool isMoving= false;
    [NonSerialized]
    public CollisionFlags collisionFlags;
    [NonSerialized]
    public Vector3 velocity;
    [NonSerialized]
    public Vector3 inAirVelocity= Vector3.zero;
    [NonSerialized]
    public float hangTime= 0;
}
