/*
 * Drives the character's Animation clips from frame to frame, and also holds the jump and flight
 * settings class. While privalin is set, each frame starts VampAnimation on the "Player" object;
 * superPrivalin does the same with VampAnimation2 on "Player2". Each pass crossfades to flight or
 * idle depending on DashVampireController.IsMoving. Setting bloodGulp plays BloodCollect and pulls
 * the CameraScrolling distance in to 10 for one second, then back to 25.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DashVampireAnimation : MonoBehaviour
{

	private GameObject privalin1;

	private GameObject privalin2;

	public bool privalin;

	public bool superPrivalin;

	public bool bloodGulp;

	private DashVampireController controller;

	public DashVampireAnimation()
	{
		this.privalin = true;
	}

	public virtual void Start()
	{
		this.controller = (DashVampireController)this.GetComponent(typeof(DashVampireController));
		this.privalin1 = GameObject.FindWithTag("Player");
		// Loop is the default wrap mode, and the one-shot clips are set to Once on each pass.
		this.privalin1.animation.wrapMode = WrapMode.Loop;
	}

	public virtual void Update()
	{
		// Both flags can be set at the same time, and then both characters are animated every
		// frame.
		if (this.privalin)
		{
			this.StartCoroutine(this.VampAnimation());
		}
		if (this.superPrivalin)
		{
			this.StartCoroutine(this.VampAnimation2());
		}
		return;
	}

	public virtual IEnumerator VampAnimation()
	{
		this.privalin1.animation.wrapMode = WrapMode.Loop;
		this.privalin1.animation["VampireHit"].wrapMode = WrapMode.Once;
		this.privalin1.animation["AppleCollect"].wrapMode = WrapMode.Once;
		this.privalin1.animation["BloodCollect"].wrapMode = WrapMode.Once;
		if (this.controller.IsMoving())
		{
			this.privalin1.animation.CrossFade("VampireFlight");
		}
		else
		{
			this.privalin1.animation.CrossFade("VampireIdle");
		}
		// bloodGulp stays true during the one-second wait and is cleared only after the camera
		// distance returns to 25.
		if (this.bloodGulp)
		{
			this.privalin1.animation.Play("BloodCollect");
			((CameraScrolling)Camera.main.GetComponent(typeof(CameraScrolling))).distance = 10;
			yield return new WaitForSeconds((float)1);
			((CameraScrolling)Camera.main.GetComponent(typeof(CameraScrolling))).distance = 25;
			this.bloodGulp = false;
		}
		yield break;
	}

	public virtual IEnumerator VampAnimation2()
	{
		// The lookup runs on every call, so an object tagged Player2 with an Animation must exist
		// while superPrivalin is on.
		this.privalin2 = GameObject.FindWithTag("Player2");
		this.privalin2.animation.wrapMode = WrapMode.Loop;
		this.privalin2.animation["VampireHit"].wrapMode = WrapMode.Once;
		this.privalin2.animation["AppleCollect"].wrapMode = WrapMode.Once;
		this.privalin2.animation["BloodCollect"].wrapMode = WrapMode.Once;
		if (this.controller.IsMoving())
		{
			this.privalin2.animation.CrossFade("VampireFlight");
		}
		else
		{
			this.privalin2.animation.CrossFade("VampireIdle");
		}
		if (this.bloodGulp)
		{
			this.privalin2.animation.Play("BloodCollect");
			((CameraScrolling)Camera.main.GetComponent(typeof(CameraScrolling))).distance = 10;
			yield return new WaitForSeconds((float)1);
			((CameraScrolling)Camera.main.GetComponent(typeof(CameraScrolling))).distance = 25;
			this.bloodGulp = false;
		}
		yield break;
	}

	public virtual void Main()
	{
	}

}

/// <summary>
/// Jump and flight settings: the serialized fields are tunable heights, fly time and speed, and the
/// NonSerialized fields are runtime state that is never saved.
/// </summary>
[Serializable]
public class DashVampireControllerJumping
{
	public bool enabled;

	public float height;

	public float doubleJumpHeight;

	public float maxFlyTime;

	public float currentFlyTime;

	public float flyingSpeed;

	[NonSerialized]
	public float repeatTime;

	[NonSerialized]
	public float timeout;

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
	public float lastButtonTime;

	[NonSerialized]
	public float lastTime;

	[NonSerialized]
	public float lastStartHeight;

	public DashVampireControllerJumping()
	{
		this.enabled = true;
		this.height = 5f;
		this.doubleJumpHeight = 5f;
		this.maxFlyTime = 5f;
		this.flyingSpeed = 1f;
		this.repeatTime = 0.05f;
		this.timeout = 0.15f;
		// Both times start below zero, which is earlier than any Time.time reading from the start
		// of the game.
		this.lastButtonTime = -10f;
		this.lastTime = -1f;
	}
}
