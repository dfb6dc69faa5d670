/*
 * Plain serializable data holder for jump, double-jump and flying settings and per-jump state; it
 * has no behaviour of its own.
 */
using System;
using UnityEngine;

[System.Serializable]
public class VampireControllerJumping
{
    public bool enabled= true;
    public float height= 5;
    public float doubleJumpHeight= 5;
    public float maxFlyTime= 5;
    public float currentFlyTime;
    public float flyingSpeed= 1;

    /// <summary>
    /// Fields from here down are runtime-only: NonSerialized keeps Unity from storing or exposing
    /// them, so they start from these initializers.
    /// </summary>
    [NonSerialized]
    public float repeatTime= 0.05f;
    [NonSerialized]
    public float timeout= 0.15f;
    [NonSerialized]
    public bool jumping;
    [NonSerialized]
    public bool doubleJumping;
    [NonSerialized]
    public bool canDoubleJump;
    [NonSerialized]
    public bool canFly;
    [NonSerialized]
    public bool flying;
    [NonSerialized]
    public bool reachedApex;
    [NonSerialized]
    public float lastButtonTime= -10f;
    [NonSerialized]
    public float lastTime= -1f;
    [NonSerialized]
    public float lastStartHeight;
}
