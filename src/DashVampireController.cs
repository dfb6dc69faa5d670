/*
 * Drives a side-scrolling runner through a CharacterController. Each Update syncs form flags on
 * sibling components, sets a constant rightward run, applies gravity and held-button flight, then
 * buffered jumps, then carries the character along with any moving platform before moving it and
 * handling landing. Collision callbacks raised during the move collect pickups, jump pads and the
 * platform underfoot. A powerup starts the SuperPrivalin coroutine, which swaps privalin1 for
 * privalin2, slows time and, if tapCount is above zero, teleports through up to five savedLocation
 * entries. Jump events go out through SendMessage, so DidJump and DidSuperJump here are reached
 * that way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

[RequireComponent(typeof(CharacterController))]
[Serializable]
public class DashVampireController : MonoBehaviour
{
	public Transform spawnPoint;
	public bool canControl = true;
	public AudioClip vampireJumpSound;
	public AudioClip vampireDoubleJump;
	public AudioClip mustHaveBlood;
	public AudioClip drinkBlood;
	public AudioClip bloodBeMine;
	public AudioClip hitGround;
	public AudioClip vampireLaugh;
	public AudioClip popSound;
	public AudioClip powerupBoost;
	public AudioClip vampireSong;
	public GameObject gameMusic;
	public bool canPlaySound = true;
	private bool canAlwaysDoubleJump;
	public AudioClip appleFalling;
	public bool canPlayDeath = true;
	public GameObject levelBounds;
	public int tapCount;
	/// <summary>
	/// Needs at least five slots, because ResetSuperPrivalin writes indices 0 to 4.
	/// </summary>
	public Transform[] savedLocation;
	public Transform redStarParticles;
	public GameObject[] dashSpinBG;
	public GameObject pauseButton;
	/// <summary>
	/// Latches which form was last applied in Update, so each switch between privalin1 and
	/// privalin2 pushes the flags only once.
	/// </summary>
	private bool canChangeStatus = true;
	public DashVampireControllerMovement movement;
	public DashVampireControllerJumping jump;
	private CharacterController controller;
	/// <summary>
	/// Holds only a platform hit by the current frame's Move, because Update clears it before
	/// moving.
	/// </summary>
	private Transform activePlatform;
	private Vector3 activeLocalPlatformPoint;
	private Vector3 activeGlobalPlatformPoint;
	private Vector3 lastPlatformVelocity;
	public GameObject privalin1;
	public GameObject privalin2;
	private Dash_EnemyDestroyPlayer_Vampire enemyDestroyPlayer;
	private DashVampireAnimation dashVampireAnimation;
	private AppleLife_DashVampire appleLife;
	private DashScore_Privalin dashScore;
	private SuperPrivalinKill superPrivalinKill;
	
	public virtual void Awake ()
	{
		movement.direction = transform.TransformDirection (Vector3.forward);
		controller = (CharacterController)GetComponent (typeof(CharacterController));
		SpawnPoint ();
		// Both tagged objects must be active here, since FindWithTag does not find inactive
		// objects. Keeping the privalin2 reference is what lets it be reactivated later after it
		// is switched off.
		privalin2 = GameObject.FindWithTag ("Player2");
		privalin1 = GameObject.FindWithTag ("Player");
		privalin2.SetActiveRecursively (false);
		tapCount = 0;
	}
	
	public virtual void Start ()
	{
		// These components must sit on the same GameObject. Start runs after every Awake, so they
		// are ready by then.
		enemyDestroyPlayer = (Dash_EnemyDestroyPlayer_Vampire)GetComponent (typeof(Dash_EnemyDestroyPlayer_Vampire));
		dashVampireAnimation = (DashVampireAnimation)GetComponent (typeof(DashVampireAnimation));
		appleLife = (AppleLife_DashVampire)GetComponent (typeof(AppleLife_DashVampire));
		dashScore = (DashScore_Privalin)GetComponent (typeof(DashScore_Privalin));
		superPrivalinKill = (SuperPrivalinKill)GetComponent (typeof(SuperPrivalinKill));
		// dashSpinBG needs at least three entries, because SuperPrivalin also uses index 2.
		dashSpinBG [0].SetActiveRecursively (false);
		dashSpinBG [1].SetActiveRecursively (false);
	}
	
	public virtual void SpawnPoint ()
	{
		movement.verticalSpeed = 0;
		movement.speed = 0;
		transform.position = spawnPoint.position;
	}
	
	/// <summary>
	/// Must be run with StartCoroutine. The falling clip plays only on the first call because
	/// canPlayDeath is cleared, and life is zeroed after one second of scaled time.
	/// </summary>
	public virtual IEnumerator FallToDeath ()
	{
		Destroy (levelBounds);
		if (canPlayDeath == true) {
			audio.clip = appleFalling;
			audio.Play ();
			canPlayDeath = false;
		}
		canControl = false;
		transform.LookAt (Camera.main.transform);
		yield return new WaitForSeconds ((float)1);
		appleLife.currentLife = 0;
	}
	
	public virtual void OnDeath ()
	{
		// Each call costs one life and adds one to the enemy component's hitCount.
		appleLife.currentLife = appleLife.currentLife - 1;
		enemyDestroyPlayer.hitCount = enemyDestroyPlayer.hitCount + 1;
	}
	
	public virtual void UpdateSmoothedMovementDirection ()
	{
		float h = Input.GetAxisRaw ("Horizontal");
		// Without control, h stays 0, the target speed is 0 and speed eases down to a stop.
		if (!canControl) {
			h = 0;
		}
		movement.isMoving = Mathf.Abs (h) > 0.1f || (Mathf.Abs (h) < -0.1f);
		if (canControl) {
			// While controllable, input is overridden, so the character always runs toward +X at
			// walkSpeed and faces a fixed 90 degree yaw.
			h = 1;
			movement.isMoving = true;
		}
		movement.direction = new Vector3 (h, 0, 0);
		transform.eulerAngles = new Vector3 (0, 90, 0);
		// Smooth the speed based on the current target direction
		float curSmooth = movement.speedSmoothing * Time.deltaTime;
		// Choose target speed
		//* We want to support analog input but make sure you cant walk faster diagonally than just forward or sideways
		float targetSpeed = Mathf.Min (Mathf.Abs (h), 1.0f);
		targetSpeed *= movement.walkSpeed;
		// Lerp clamps its t to the range 0 to 1. With speed 0, walkSpeed 10 and curSmooth 0.1,
		// speed is 1 after the first frame and approaches 10 over later frames.
		movement.speed = Mathf.Lerp (movement.speed, targetSpeed, curSmooth);
		if (controller.isGrounded) {
			movement.hangTime = 0;
		} else {
			// hangTime counts seconds in the air and resets to 0 on any grounded frame.
			movement.hangTime = movement.hangTime + Time.deltaTime;
		}
	}

	public virtual void FixedUpdate ()
	{
		Vector3 position = transform.position;
        // Pins the character to z = 0 so every collision stays on the XY plane.
        position.z = 0;
		transform.position = position;
	}

	public virtual void  ApplyJumping ()
	{
		// Prevent jumping too fast after each other
		if (jump.lastTime + jump.repeatTime > Time.time) {
			return;
		}
		if (controller.isGrounded && jump.enabled) {
			// This is a jump buffer: a press within timeout seconds before landing still triggers.
			// DidJump then sets lastButtonTime to -10 so the same press cannot fire twice.
			if (Time.time < jump.lastButtonTime + jump.timeout) {
				// Jump
				// - Only when pressing the button down
				// - With a timeout so you can press the button slightly before landing		
				movement.verticalSpeed = CalculateJumpVerticalSpeed (jump.height);
				// The jump inherits the velocity of the platform it leaves.
				movement.inAirVelocity = lastPlatformVelocity;
				SendMessage ("DidJump", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public virtual void  ApplyGravity ()
	{
		
		bool jumpButton = cInput.GetButton ("Jump");
		if (!canControl) {
			jumpButton = false;
		}

		// When we reach the apex of the jump we send out a message
		if (jump.jumping && !jump.reachedApex && movement.verticalSpeed <= 0.0) {
			jump.reachedApex = true;
			SendMessage ("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
		}
		// Flight becomes available after a normal jump, or when falling faster than 12 units per
		// second without having double-jumped.
		if ((jump.jumping && !jump.flying) || (!controller.isGrounded && !jump.doubleJumping && !jump.flying && movement.verticalSpeed < -12)) {
			jump.canFly = true;
		}
		movement.rotationSmoothing = 10f;

		// Each frame the button is held, flying sets vertical speed to the launch speed for a
		// climb of flyingSpeed and clears canFly. The next block re-arms canFly until
		// currentFlyTime reaches maxFlyTime.
		if (jump.canFly && jumpButton && !IsTouchingCeiling ()) {
			jump.flying = true;
			movement.verticalSpeed = CalculateJumpVerticalSpeed (jump.flyingSpeed);
			jump.canFly = false;
		}
		
		if (jump.flying && jump.currentFlyTime < jump.maxFlyTime) {
			jump.canFly = true;
			jump.currentFlyTime = jump.currentFlyTime + Time.deltaTime;
		}
		
		if (jump.flying && jump.currentFlyTime >= jump.maxFlyTime) {
			jump.canFly = false;
			// canPlaySound makes the out-of-flight clip play once per airborne stretch. Landing in
			// Update sets it back to true.
			if (!audio.isPlaying && canPlaySound) {
				audio.clip = mustHaveBlood;
				audio.Play ();
				canPlaySound = false;
			}
		}
		
		if (controller.isGrounded == true) {
			jump.currentFlyTime = 0;
		}
		
		if (controller.isGrounded) {
			// When grounded, speed is reset to one frame of gravity rather than accumulated. This
			// keeps the controller pressed down so isGrounded stays true.
			movement.verticalSpeed = -movement.gravity * Time.deltaTime;
		} else {
			movement.verticalSpeed -= movement.gravity * Time.deltaTime;
		}
		// Make sure we don't fall any faster than maxFallSpeed. This gives our character a terminal velocity.
		movement.verticalSpeed = Mathf.Max (movement.verticalSpeed, -movement.maxFallSpeed);
	}
	
	public virtual float CalculateJumpVerticalSpeed (float targetJumpHeight)
	{
        // Gives the launch speed that gravity brings to zero at the target height, from v squared
        // equals 2gh. With height 5 and gravity 20, the result is the square root of 200, about
        // 14.1.
        return Mathf.Sqrt(2 * targetJumpHeight * movement.gravity);
    }
	
	public virtual void DidJump ()
	{
		audio.PlayOneShot (vampireJumpSound);
		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		jump.lastStartHeight = transform.position.y;
		jump.lastButtonTime = -10;
	}
	
	public virtual void  DidSuperJump ()
	{
		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		jump.lastStartHeight = transform.position.y;
		jump.lastButtonTime = -10;
		canAlwaysDoubleJump = true;
	}
	
	public virtual void Update ()
	{
		
		// privalin2 being active marks the super form. The flags on the enemy, life and animation
		// components follow whichever model is active.
		if (privalin2.active == true && canChangeStatus == true) {
			enemyDestroyPlayer.privalin = false;
			appleLife.privalin = false;
			appleLife.superPrivalin = true;
			dashVampireAnimation.privalin = false;
			dashVampireAnimation.superPrivalin = true;
			canChangeStatus = false;
		} else if (privalin1.active == true && canChangeStatus == false) {
			enemyDestroyPlayer.privalin = true;
			appleLife.privalin = true;
			appleLife.superPrivalin = false;
			dashVampireAnimation.privalin = true;
			dashVampireAnimation.superPrivalin = false;
			canChangeStatus = true;
		}
		
		if (cInput.GetButtonDown ("Jump") && canControl == true) {
			jump.lastButtonTime = Time.time;
		}
		UpdateSmoothedMovementDirection ();
		
		// Apply gravity
		ApplyGravity ();
		
		
		// Apply jumping logic
		ApplyJumping ();
		
		// Moving platform support
		if (activePlatform != null) {
			// Carries the character by however far the saved platform point moved since last
			// frame, and turns that distance into a per-second velocity for jumps to inherit.
			Vector3 newGlobalPlatformPoint = activePlatform.TransformPoint (activeLocalPlatformPoint);
			Vector3 moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
			transform.position = transform.position + moveDistance;
			lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
		} else {
			lastPlatformVelocity = Vector3.zero;
		}
		activePlatform = null;
		
		// Save lastPosition for velocity calculation.
		Vector3 lastPosition = transform.position;

		// We always want the movement to be framerate independent.  Multiplying by Time.deltatTime does this.
		Vector3 currentMovementOffset = movement.direction * movement.speed + new Vector3 (0, movement.verticalSpeed, 0) + movement.inAirVelocity;
		// Speeds are per second, so multiplying by deltaTime gives this frame's displacement.
		currentMovementOffset *= Time.deltaTime;
		
		// Move the controller
		movement.collisionFlags = controller.Move (currentMovementOffset);
		
		// Calculate the velocity based on the current and previous position.  
		// This means our velocity will only be the amount the character actually moved as a result of collisions.
		movement.velocity = (transform.position - lastPosition) / Time.deltaTime;
		
		// Moving platforms support
		if (activePlatform != null) {
			// Stores the contact point in world and platform-local space, so next frame's platform
			// motion can be measured.
			activeGlobalPlatformPoint = transform.position;
			activeLocalPlatformPoint = activePlatform.InverseTransformPoint (transform.position);
		}
		
		// We are in jump mode but just became grounded
		if (controller.isGrounded == true) {
			canPlaySound = true;
			movement.inAirVelocity = Vector3.zero;
			if (jump.jumping || jump.doubleJumping || jump.flying) {
				audio.PlayOneShot (hitGround);
				jump.jumping = false;
				jump.doubleJumping = false;
				jump.canDoubleJump = false;
				jump.flying = false;
				jump.canFly = false;
				canAlwaysDoubleJump = false;
				SendMessage ("DidLand", SendMessageOptions.DontRequireReceiver);
				// inAirVelocity was already zeroed above, so this is only the run direction times
				// speed.
				Vector3 jumpMoveDirection = movement.direction * movement.speed + movement.inAirVelocity;
				if (jumpMoveDirection.sqrMagnitude > 0.01f) {
					movement.direction = jumpMoveDirection.normalized;
				}
			}
		}
	}

	public virtual void  SuperJump (float height)
	{
		movement.verticalSpeed = CalculateJumpVerticalSpeed (height);
		// Clearing the flags makes IsTouchingCeiling false, so flight is not blocked by a ceiling
		// hit from the previous move.
		movement.collisionFlags = CollisionFlags.None;
		SendMessage ("DidSuperJump", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void  SuperJump (float height, Vector3 jumpVelocity)
	{
		movement.verticalSpeed = CalculateJumpVerticalSpeed (height);
		// Unlike the single-argument overload, this also sets the horizontal launch velocity.
		movement.inAirVelocity = jumpVelocity;
		movement.collisionFlags = CollisionFlags.None;
		SendMessage ("DidSuperJump", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void  OnControllerColliderHit (ControllerColliderHit hit)
	{
		if (hit.gameObject.tag == "Powerup") {
			audio.PlayOneShot (powerupBoost);
			privalin1.SetActiveRecursively (false);
			privalin2.SetActiveRecursively (true);
			hit.gameObject.SetActiveRecursively (false);
			gameMusic.audio.clip = vampireSong;
			gameMusic.audio.Play ();
			gameMusic.audio.volume = 0.8f;
			((CameraScrolling)Camera.main.GetComponent (typeof(CameraScrolling))).distance = 25;
			movement.inAirVelocity = Vector3.zero;
			StartCoroutine(SuperPrivalin ());
		}
		// A downward move onto a surface whose normal is close to straight up marks that collider
		// as the platform to ride.
		if (hit.moveDirection.y < -0.9f) {
			if (hit.normal.y > 0.9f) {
				activePlatform = hit.collider.transform;
			}
		}
		
		if (hit.gameObject.tag == "blood") {
			audio.PlayOneShot (drinkBlood);
			Destroy (hit.gameObject);
			jump.currentFlyTime = 0;
			dashVampireAnimation.bloodGulp = true;
		}
		
		if (hit.gameObject.tag == "jumpPad") {
			// Every hit resets the height, so jump.height reflects the last surface touched: 40
			// for a jump pad, 5 for anything else.
			jump.height = 40;
		} else {
			jump.height = 5;
		}
	}

	public virtual IEnumerator SuperPrivalin ()
	{
		// Turns off collisions between these two layers for the whole sequence. Both branches at
		// the end turn them back on.
		Physics.IgnoreLayerCollision (9, 10, true);
		ResetSuperPrivalin ();
		audio.volume = 1f;
		audio.PlayOneShot (bloodBeMine);
		privalin2.animation ["SuperPrivalin"].wrapMode = WrapMode.Once;
		privalin2.animation.Play ("SuperPrivalin");
		dashVampireAnimation.enabled = false;
		pauseButton.active = false;
		yield return new WaitForSeconds ((float)2);
		dashVampireAnimation.enabled = true;
		audio.volume = 0.5f;
		Time.timeScale = 0.25f;
		// WaitForSeconds uses scaled time, so at timeScale 0.25 a wait of 5 × 0.25 = 1.25 seconds
		// lasts 5 real seconds.
		yield return new WaitForSeconds (5 * Time.timeScale);
		if (tapCount > 0) {
			Time.timeScale = 0.0001f;
			audio.PlayOneShot (vampireLaugh);
			dashSpinBG [0].SetActiveRecursively (true);
			dashSpinBG [1].SetActiveRecursively (true);
			dashSpinBG [2].animation ["SuperPrivalin"].wrapMode = WrapMode.Once;
			dashSpinBG [2].animation.Play ("SuperPrivalin");
			// At timeScale 0.0001 the animation speed is 10000, so it plays at normal real-time
			// pace while the game is nearly frozen. The wait below of 2 × 0.0001 lasts about 2
			// real seconds.
			dashSpinBG [2].animation ["SuperPrivalin"].speed = 1 / Time.timeScale;
			yield return new WaitForSeconds (2 * Time.timeScale);
			dashSpinBG [0].SetActiveRecursively (false);
			dashSpinBG [1].SetActiveRecursively (false);
			canControl = false;
			Time.timeScale = 1;
			// Visits saved slots in order, and the chain stops at the first null. Each hop
			// teleports the character, deactivates the slot's parent, spawns particles and allows
			// one score kill. With timeScale back to 1, each hop waits 0.5 seconds.
			if (savedLocation [0] != null) {
				transform.position = savedLocation [0].position;
				savedLocation [0].parent.gameObject.SetActiveRecursively (false);
				Instantiate (redStarParticles, transform.position, redStarParticles.transform.rotation);
				audio.PlayOneShot (popSound);
				dashScore.canAddKill = true;
				yield return new WaitForSeconds (0.5f * Time.timeScale);
				if (savedLocation [1] != null) {
					transform.position = savedLocation [1].position;
					savedLocation [1].parent.gameObject.SetActiveRecursively (false);
					Instantiate (redStarParticles, transform.position, redStarParticles.transform.rotation);
					audio.PlayOneShot (popSound);
					dashScore.canAddKill = true;
					yield return new WaitForSeconds (0.5f * Time.timeScale);
					if (savedLocation [2] != null) {
						transform.position = savedLocation [2].position;
						savedLocation [2].parent.gameObject.SetActiveRecursively (false);
						Instantiate (redStarParticles, transform.position, redStarParticles.transform.rotation);
						audio.PlayOneShot (popSound);
						dashScore.canAddKill = true;
						yield return new WaitForSeconds (0.5f * Time.timeScale);
						if (savedLocation [3] != null) {
							transform.position = savedLocation [3].position;
							savedLocation [3].parent.gameObject.SetActiveRecursively (false);
							Instantiate (redStarParticles, transform.position, redStarParticles.transform.rotation);
							audio.PlayOneShot (popSound);
							dashScore.canAddKill = true;
							yield return new WaitForSeconds (0.5f * Time.timeScale);
							if (savedLocation [4] != null) {
								transform.position = savedLocation [4].position;
								savedLocation [4].parent.gameObject.SetActiveRecursively (false);
								Instantiate (redStarParticles, transform.position, redStarParticles.transform.rotation);
								audio.PlayOneShot (popSound);
								dashScore.canAddKill = true;
								savedLocation [3] = null;
							}
						}
					}
				}
			}
			// Both outcomes restore privalin1, normal time, control, the pause button and layer
			// collisions.
			privalin1.SetActiveRecursively (true);
			privalin2.SetActiveRecursively (false);
			Time.timeScale = 1;
			canControl = true;
			movement.inAirVelocity = Vector3.zero;
			tapCount = 0;
			pauseButton.active = true;
			Physics.IgnoreLayerCollision (9, 10, false);
		} else {
			privalin1.SetActiveRecursively (true);
			privalin2.SetActiveRecursively (false);
			Time.timeScale = 1;
			movement.inAirVelocity = Vector3.zero;
			canControl = true;
			pauseButton.active = true;
			Physics.IgnoreLayerCollision (9, 10, false);
		}
	}
	
	public virtual void  ResetSuperPrivalin ()
	{
		// Clears all five target slots and re-enables all five taps on SuperPrivalinKill before
		// each super sequence.
		savedLocation [0] = null;
		savedLocation [1] = null;
		savedLocation [2] = null;
		savedLocation [3] = null;
		savedLocation [4] = null;
		superPrivalinKill.canTap1 = true;
		superPrivalinKill.canTap2 = true;
		superPrivalinKill.canTap3 = true;
		superPrivalinKill.canTap4 = true;
		superPrivalinKill.canTap5 = true;
	}
	
	public virtual float GetSpeed ()
	{
		return movement.speed;
	}
	
	public virtual Vector3 GetVelocity ()
	{
		return movement.velocity;
	}
	
	public virtual bool IsMoving ()
	{
		return movement.isMoving;
	}
	
	public virtual bool IsJumping ()
	{
		return jump.jumping;
	}
	
	public virtual bool IsTouchingCeiling ()
	{
		// Reads the flags from the most recent Move or SuperJump.
		return (movement.collisionFlags & CollisionFlags.CollidedAbove) != 0;
	}
	
	public virtual Vector3 GetDirection ()
	{
		return movement.direction;
	}
	
	public virtual float GetHangTime ()
	{
		return movement.hangTime;
	}
	
	public virtual void  Reset ()
	{
		// Unity calls Reset when the component is added or reset in the editor, so the object is
		// tagged Player by default.
		gameObject.tag = "Player";
	}
	
	public virtual void SetControllable (bool controllable)
	{
		canControl = controllable;
	}
	
	public virtual void  Main ()
	{
	}
}
