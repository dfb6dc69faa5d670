/*
 * Drives a CharacterController runner that moves along +x at a smoothed speed while control is on,
 * with gravity, buffered jumps, a double jump, moving-platform carry and super jumps started from
 * outside. Each Update computes horizontal speed, then gravity, then jumping, moves the controller
 * and resolves landing. Collision callbacks during that Move record the platform, push ice blocks
 * and set jump-pad and boost values for later frames. Touching the object tagged Powerup swaps the
 * red apple model for the yellow one; from then on Update marks the sibling life, enemy and
 * animation components as yellow, and jump sounds follow the active model.
 */
using System;
using UnityEngine;
using System.Collections;

// Require a character controller to be attached to the same game object
[System.Serializable]
[RequireComponent(typeof (CharacterController))]

public class DashController_Lightning : MonoBehaviour
{

	public Transform spawnPoint;
	public bool canControl = true;

	public AudioClip jumpSound;
	public AudioClip doubleJumpSound;
	public AudioClip hitGround;
	public AudioClip speedBoost;	
	public AudioClip yellowSong;
	public GameObject gameMusic;
	public GameObject levelBounds;
	public AudioClip appleFalling;
	public bool canPlayDeath = true;
	public AudioClip yellowJump;
	public AudioClip yellowDoubleJump;
	private bool canAlwaysDoubleJump = false;

	/**
	 * MovementSettings
	 */
	public PlatformerControllerMovement movement;

	/**
	 * JumpingSettings
	 */
	public PlatformerControllerJumping jump;

	private CharacterController controller;
	/// <summary>
	/// Platform hit from above during the last Move; Update clears it before each Move, so it only
	/// lasts while contact continues.
	/// </summary>
	private Transform activePlatform;
	/// <summary>
	/// Character position in platform space and world space, stored after the Move; next frame the
	/// gap between the re-transformed local point and the stored world point is the platform's own
	/// movement.
	/// </summary>
	private Vector3 activeLocalPlatformPoint;
	private Vector3 activeGlobalPlatformPoint;
	private Vector3 lastPlatformVelocity;
	private bool areEmittersOn = false;
	/// <summary>
	/// Which of the two models is active picks the speed target, the jump sounds and whether Update
	/// marks sibling components as yellow.
	/// </summary>
	private GameObject yellowapple;
	private GameObject redapple;
	private GameObject powerup;
	
	private AppleLife_Dash appleLife;
	private Dash_EnemyDestroyPlayer enemyDestroyPlayer;
	private DashAnimation dashAnimation;

	public float LightpushPower = 5.0f;
	/// <summary>
	/// Only rigidbodies on layers in this mask get pushed; -1 sets every bit, so all layers pass by
	/// default.
	/// </summary>
	public LayerMask pushLayers = -1;
/////////////////////////////////////////////////////////////////////////

	public void Awake()
	{
		movement.direction = transform.TransformDirection(Vector3.forward);
		controller = GetComponent (typeof (CharacterController)) as CharacterController;
		SpawnPoint();
		// FindWithTag only finds active objects, so both apple models must be active in the scene
		// when Awake runs; the yellow one is hidden right after.
		powerup = GameObject.FindWithTag("Powerup");
		yellowapple = GameObject.FindWithTag("Player2");
		redapple = GameObject.FindWithTag("Player");
		yellowapple.SetActiveRecursively(false);
		redapple.SetActiveRecursively(true);

	}
	public void Start()
	{
		// Update and OnDeath dereference these, so the three components must sit on this same
		// GameObject.
		appleLife = GetComponent(typeof(AppleLife_Dash)) as AppleLife_Dash;
		enemyDestroyPlayer = GetComponent(typeof(Dash_EnemyDestroyPlayer)) as Dash_EnemyDestroyPlayer;
		dashAnimation = GetComponent(typeof(DashAnimation)) as DashAnimation;
	
	}
/////////////////////////////////////////////////////////////////////////
	public void SpawnPoint()
	{
		// Zeroing both speeds stops the run from carrying momentum to the spawn point; in-air
		// drift is left as it is.
		movement.verticalSpeed = 0;
		movement.speed = 0;
		transform.position = spawnPoint.position;
	}

	public IEnumerator FallToDeath()
	{
		// Removes the bounds object, plays the falling clip only on the first call, stops control
		// and faces the camera, then after one second sets life to zero.
		Destroy(levelBounds);
		if(canPlayDeath)
		{
			audio.volume = .4f;
			audio.clip = appleFalling;
			audio.Play();
			canPlayDeath = false;
		}
		canControl = false;
		transform.LookAt(Camera.main.transform);
		yield return new WaitForSeconds(1);
		appleLife.currentLife = 0;	

	}

	public void OnDeath()
	{
		appleLife.currentLife -= 1;
		enemyDestroyPlayer.hitCount += 1;
	}

	public void UpdateSmoothedMovementDirection ()
	{
		// While control is on, h is forced to 1, so the raw axis value is discarded and the
		// character always runs toward +x; with control off h is 0, the target speed becomes 0 and
		// speed eases down to it.
		float h = Input.GetAxisRaw("Horizontal");
		if(canControl == false) h = 0;
		movement.isMoving = Mathf.Abs (h) > 0.1f || Mathf.Abs(h) <-0.1f;
		if(canControl)
		{
			h = 1;
			movement.isMoving = true;
		}
	
		movement.direction = new Vector3(h, 0 , 0) ;
		
		
		transform.eulerAngles = new Vector3(0, 90, 0);
		// Speed closes a fixed fraction of the gap each frame: from 0 toward walkSpeed 10 with
		// speedSmoothing 10 and a 0.02 s frame, t is 0.2, giving 2, then 3.6 the next frame.
		float curSmooth = movement.speedSmoothing * Time.deltaTime;
		
		float walkSpeed = Mathf.Min(Mathf.Abs(h), 1);
		walkSpeed *= movement.walkSpeed;
		
		
		float yellowSpeed = Mathf.Min(Mathf.Abs(h), 1);
		yellowSpeed *= movement.yellowSpeed;
		
		
		// The active model picks the target, walkSpeed for red and yellowSpeed for yellow; with
		// neither active the speed is left unchanged.
		if (redapple.active)
		{
			movement.speed = Mathf.Lerp(movement.speed, walkSpeed, curSmooth);
		}
		if (controller.isGrounded) movement.hangTime = 0;
		if (yellowapple.active)
		{
			movement.speed = Mathf.Lerp(movement.speed, yellowSpeed, curSmooth);
		}
		if (controller.isGrounded) movement.hangTime = 0;
		
		if (!controller.isGrounded) movement.hangTime += Time.deltaTime;
		if (movement.isMoving)
		{
			// Air drift builds along the sign of h even on the ground; Update zeroes it on every
			// grounded frame.
			movement.inAirVelocity += new Vector3(Mathf.Sign(h), 0, 0) * Time.deltaTime * movement.inAirControlAcceleration;
		}
	}
/////////////////////////////////////////////////////////////////////////
   public void FixedUpdate()
   {
      Vector3 newPos = transform.position;
      // Undoes any z drift each physics step so the character stays on the z = 0 track.
      newPos.z = 0;
      transform.position = newPos;
   }
/////////////////////////////////////////////////////////////////////////
	public void ApplyJumping ()
	{
		// lastTime is set by DidJump and DidSuperJump, so jumps are at least repeatTime seconds
		// apart.
		if (jump.lastTime + jump.repeatTime > Time.time)
			return;
		// Prevent jumping too fast after each other
		
		if (controller.isGrounded && jump.enabled && Time.time < jump.lastButtonTime + jump.timeout) 
		{
			// Jump
			// - Only when pressing the button down
			// - With a timeout so you can press the button slightly before landing   
			movement.verticalSpeed = CalculateJumpVerticalSpeed (jump.height);
			movement.inAirVelocity = Vector3.zero;
			// DidJump on this same component receives the message, plays the sound and consumes
			// the buffered press.
			SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
		}
	}
	
/////////////////////////////////////////////////////////////////////////
	public void ApplyGravity ()
	{	
		bool jumpButton = Input.GetButton("Jump");
		if(canControl == false) jumpButton = false;
		// When we reach the apex of the jump we send out a message
		if (jump.jumping && !jump.reachedApex && movement.verticalSpeed <= 0.0f)
		{
			jump.reachedApex = true;
			SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
		}
		// Arms the double jump when the button is released during a first jump, or when falling
		// faster than 12 units per second without having jumped, as after running off a ledge.
		if((jump.jumping && cInput.GetButtonUp("Jump") && !jump.doubleJumping) || (!controller.isGrounded && !jump.jumping && !jump.doubleJumping && movement.verticalSpeed < -12.0f)) 
		{
			jump.canDoubleJump = true;
		}
		
		// Uses the collision flags from the previous Move, so no double jump while the head
		// touches a ceiling.
		if(jump.canDoubleJump && canControl && cInput.GetButtonDown("Jump") && !IsTouchingCeiling())
		{
			jump.doubleJumping = true;
			if(redapple.active)
			audio.PlayOneShot(doubleJumpSound);
			else
			{
				audio.PlayOneShot(yellowDoubleJump);
			}
			movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.doubleJumpHeight);
			jump.canDoubleJump = false;
		}
		// On the ground, one frame of downward gravity keeps the controller pressed into the floor
		// so isGrounded stays true; in the air gravity accumulates, capped at maxFallSpeed.
		if (controller.isGrounded) 
			movement.verticalSpeed = -movement.gravity * Time.deltaTime; 
	else 
		movement.verticalSpeed -= movement.gravity * Time.deltaTime;
	movement.verticalSpeed = Mathf.Max (movement.verticalSpeed,	-movement.maxFallSpeed);
	}
/////////////////////////////////////////////////////////////////////////
	public float CalculateJumpVerticalSpeed (float  targetJumpHeight)
	{
		// From v² = 2gh: height 5 with gravity 20 gives sqrt(200) ≈ 14.1, and the jump pad's
		// height 40 gives sqrt(1600) = 40.
		return Mathf.Sqrt(2 * targetJumpHeight * movement.gravity);
	}
/////////////////////////////////////////////////////////////////////////
	public void DidJump ()
	{
		// panLevel 0 plays clips as 2D sound; the 0.4 volume set on the yellow path stays for
		// later clips.
		audio.panLevel = 0f;
		if(redapple.active)
		audio.PlayOneShot(jumpSound);
		else
		{
			audio.PlayOneShot(yellowJump);
			audio.volume = .4f;
		}
		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		jump.lastStartHeight = transform.position.y;
		// -10 puts the last press far outside jump.timeout, so the same press cannot start another
		// jump.
		jump.lastButtonTime = -10;
	}

	/// <summary>
	/// Sets the same state as DidJump without a sound and arms the double jump at once, so no
	/// button release is needed first.
	/// </summary>
	public void DidSuperJump ()
	{
		jump.jumping = true;
		jump.reachedApex = false;		jump.lastTime = Time.time;
		jump.lastStartHeight = transform.position.y;
		jump.lastButtonTime = -10;

		canAlwaysDoubleJump = true;
		jump.canDoubleJump = true; 
	}
/////////////////////////////////////////////////////////////////////////
	public void Update ()
	{	
		if(yellowapple.active)
		{
			enemyDestroyPlayer.red = false;
			enemyDestroyPlayer.yellow = true;
			appleLife.red = false;
			appleLife.yellow = true;
			dashAnimation.red = false;
			dashAnimation.yellow = true;
		}
		// Check to see if the jump button has been pressed		
		if(cInput.GetButtonDown("Jump") && canControl)
		{
			// Recording the press time lets ApplyJumping accept a press made up to jump.timeout
			// seconds before landing.
			jump.lastButtonTime = Time.time;
		}
	
		// Order matters: ApplyGravity sets a small negative speed on the ground, which would
		// overwrite a jump speed set earlier in the same frame.
		UpdateSmoothedMovementDirection ();
		
		// Apply gravity
		ApplyGravity ();
		// Apply jumping logic
		ApplyJumping ();

		// Moving platform support
		if (activePlatform != null)
		{
			Vector3 newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
			Vector3 moveDistance = newGlobalPlatformPoint - activeGlobalPlatformPoint;
			transform.position = transform.position + moveDistance;
			lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
		}
		else
		{
			lastPlatformVelocity = Vector3.zero;
		}
		// Set again only if this frame's Move lands on something from above.
		activePlatform = null;

		// Save the position before moving for the velocity calculation
		Vector3 lastPosition = transform.position;

		// Calculate actual motion
		Vector3 movementCurrentFrame = (movement.direction * movement.speed + new Vector3 (0, movement.verticalSpeed, 0) + movement.inAirVelocity);
		movementCurrentFrame *= Time.deltaTime;

		// These flags feed IsTouchingCeiling in the next frame's double-jump check.
		movement.collisionFlags = controller.Move(movementCurrentFrame);
		
		// Calculate the velocity based on the current and previous position.  
		// This means our velocity will only be the amount the character actually moved as a result of collisions.
		movement.velocity = (transform.position - lastPosition)/ Time.deltaTime;
		if (activePlatform != null) 
		{
			activeGlobalPlatformPoint = transform.position;
			activeLocalPlatformPoint = activePlatform.InverseTransformPoint (transform.position);
		}

		// We were grounded but just landed on something
		if (controller.isGrounded) 
		{
			movement.inAirVelocity = Vector3.zero;
			jump.canDoubleJump = false;
			
			if (jump.jumping || jump.doubleJumping )
			{
				// Only landings from a jump or double jump play hitGround and send DidLand.
				audio.PlayOneShot(hitGround);
				jump.jumping = false;
				jump.doubleJumping = false;
				jump.canDoubleJump = false;
				canAlwaysDoubleJump = false;
				SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);

				Vector3 jumpMoveDirection = movement.direction * movement.speed + movement.inAirVelocity;
				
				// Keeps the old direction when the landing motion is nearly zero (squared length
				// 0.01, length 0.1).
				if (jumpMoveDirection.sqrMagnitude > 0.01f)
				movement.direction = jumpMoveDirection.normalized;
		
			}
			
		}
		
		
	}
	
	/// <summary>
	/// Clearing the collision flags makes IsTouchingCeiling read false until the next Move;
	/// DidSuperJump then sets the jump state.
	/// </summary>
	public void SuperJump(float height) {
		movement.verticalSpeed = CalculateJumpVerticalSpeed (height);
		movement.collisionFlags = CollisionFlags.None;
		
		SendMessage("DidSuperJump", SendMessageOptions.DontRequireReceiver);
	}

	public void SuperJump(float height, Vector3 jumpVelocity) {
		movement.verticalSpeed = CalculateJumpVerticalSpeed (height);
		// Replaces air drift with jumpVelocity, which is added to the motion every frame until
		// landing zeroes it.
		movement.inAirVelocity = jumpVelocity;
		movement.collisionFlags = CollisionFlags.None;
		
		SendMessage("DidSuperJump", SendMessageOptions.DontRequireReceiver);
	}
	
/////////////////////////////////////////////////////////////////////////
	public void OnControllerColliderHit (ControllerColliderHit hit)
	{	

		// Requires YellowCameraScrolling on the main camera; deactivating the powerup keeps this
		// from running again.
		if(hit.gameObject == powerup)
		{
			((YellowCameraScrolling)Camera.main.GetComponent(typeof(YellowCameraScrolling))).distance = 40;
			audio.PlayOneShot(speedBoost);
			redapple.SetActiveRecursively(false);
			yellowapple.SetActiveRecursively(true);
			powerup.SetActiveRecursively(false);
			gameMusic.audio.clip = yellowSong;
			gameMusic.audio.Play();	
			gameMusic.audio.volume = .4f;
		}
		
		
		
		// Hits while moving upward stop here, so platforms, pushes, jump pads and boosts react
		// only to sideways or downward contact.
		if (hit.moveDirection.y > .01f)
		return;
		
		if (hit.moveDirection.y < -0.9f && hit.normal.y > 0.9f)
			activePlatform = hit.collider.transform;
		
		Rigidbody body = hit.collider.attachedRigidbody;

		if(hit.gameObject.tag == "iceblock")
		{
			
			if (body == null || body.isKinematic)
        	return;
			// One bit per layer: a body on layer 8 gives mask 256, which must also be set in
			// pushLayers.
			int bodyLayerMask = 1 << body.gameObject.layer;
			if ((bodyLayerMask & pushLayers.value) == 0)
			return;
		
			// Steep downward contact, such as standing on the block, does not push it; velocity is
			// then set horizontally rather than added.
			if(hit.moveDirection.y < -0.3f)
			return;
			Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z); 
			body.velocity = pushDir * LightpushPower;
		
		}
		
		// Any other non-upward hit resets jump height to 5, so the pad's height of 40 lasts until
		// the next contact with something else.
		if(hit.gameObject.tag == "jumpPad")
		{
			jump.height = 40;
		}
		else
		jump.height = 5;


		if(hit.gameObject.tag == "boost")
		{
			// Speed jumps to 120 while currentBoostSpeed, grown by frame time per contact, is
			// under maxBoostSpeed, then to 40 once it is reached; smoothing eases it back
			// afterwards.
			if(movement.currentBoostSpeed < movement.maxBoostSpeed)
			{
			movement.currentBoostSpeed += Time.deltaTime;
			movement.speed = 120;
			audio.PlayOneShot(speedBoost);
			}
		}
	
		if(hit.gameObject.tag == "boost" && movement.currentBoostSpeed >= movement.maxBoostSpeed)
			movement.speed = 40;
		
	}
/////////////////////////////////////////////////////////////////////////

	public float GetSpeed()
	{
		return movement.speed;
	}

	public Vector3 GetVelocity()
	{
		return movement.velocity;
	}

	public bool IsMoving()
	{
		return movement.isMoving;
	}

	public bool IsJumping()
	{
		return jump.jumping;
	}

	public bool IsTouchingCeiling ()
	{
		return (movement.collisionFlags & CollisionFlags.Above) != 0;
	}

	public Vector3 GetDirection()
	{
		return movement.direction;
	}

	public float GetHangTime()
	{
		return movement.hangTime;
	}

	public void Reset()
	{
		gameObject.tag = "Player";
	}

	public void SetControllable(bool controllable)
	{
		// With control off, h becomes 0 and new jump presses are not recorded.
		canControl = controllable;
	}
/////////////////////////////////////////////////////////////////////////
}
