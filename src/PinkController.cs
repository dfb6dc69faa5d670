/*
 * Moves a side-scrolling character through a CharacterController. Each Update reads the horizontal
 * axis and the Jump button through cInput, smooths the speed, applies gravity and jumping, carries
 * the character along with the platform it stood on last frame, then moves it and handles landing.
 * The character has a red form and a pink form, found by tag in Awake; touching the powerup object
 * switches to the pink one, which changes the jump sounds, the fall-speed cap and the flags
 * written to sibling components. Jump state lives in the jump and movement objects. DidJump and
 * DidSuperJump are reached through SendMessage, so other components on the GameObject can react to
 * them too.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
[RequireComponent(typeof(CharacterController))]
public class PinkController : MonoBehaviour
{
	public Transform spawnPoint;
	public Boolean canControl;
	public AudioClip jumpSound;
	public AudioClip doubleJumpSound;
	public AudioClip pinkJumpSound;
	public AudioClip pinkDoubleJumpSound;
	public AudioClip hitGround;
	public AudioClip powerupBoost;
	public AudioClip pinkSong;
	public GameObject gameMusic;
	public GameObject propeller;
	public AudioClip propellerSound;
	public Boolean canPlaySound;
	public AudioClip appleFalling;
	public Boolean canPlayDeath;
	public GameObject levelBounds;
	private Boolean canAlwaysDoubleJump;
	public PinkControllerMovement movement;
	public PinkControllerJumping jump;
	private CharacterController controller;
	private Transform activePlatform;
	private Vector3 activeLocalPlatformPoint;
	private Vector3 activeGlobalPlatformPoint;
	private Vector3 lastPlatformVelocity;
	private Boolean areEmittersOn;
	private GameObject pinkapple;
	private GameObject redapple;
	private GameObject powerup;
	public EnemyDestroyPlayer_Pink enemyDestroyPlayer;
	public AppleLife_Pink appleLife;
	public RedPinkAnimation redPinkAnimation;
	public KeyCage_Pink keyPink;
	public PinkController()
	{
		{
			canControl = true;
			canPlaySound = true;
			canPlayDeath = true;
		}
	}
	public virtual void Awake()
	{
		// The first facing is the object's forward vector in world space, so Update's rotation
		// slerp has a nonzero target before any input arrives.
		movement.direction = transform.TransformDirection(Vector3.forward);
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		SpawnPoint();
		// FindWithTag returns a single object. The Player2 and Player tagged objects must exist,
		// or the SetActiveRecursively calls below fail on null.
		powerup = GameObject.FindWithTag("Powerup");
		pinkapple = GameObject.FindWithTag("Player2");
		redapple = GameObject.FindWithTag("Player");
		// Starting with only the red form active matters, because ApplyGravity, DidJump and Update
		// branch on which form is active.
		pinkapple.SetActiveRecursively(false);
		redapple.SetActiveRecursively(true);
	}
	public virtual void Start()
	{
		// These sibling components are cached once here. Update writes their red/pink flags, and
		// OnDeath changes their counters.
		enemyDestroyPlayer = (EnemyDestroyPlayer_Pink)GetComponent(typeof(EnemyDestroyPlayer_Pink));
		appleLife = (AppleLife_Pink)GetComponent(typeof(AppleLife_Pink));
		redPinkAnimation = (RedPinkAnimation)GetComponent(typeof(RedPinkAnimation));
		keyPink = (KeyCage_Pink)GetComponent(typeof(KeyCage_Pink));
	}
	public virtual void SpawnPoint()
	{
		// Speeds are zeroed so the character does not keep its old momentum after being placed on
		// the spawn point.
		movement.verticalSpeed = 0;
		movement.speed = 0;
		transform.position = spawnPoint.position;
	}
	/// <summary>
	/// Runs as a coroutine. It plays the falling clip only once, guarded by canPlayDeath, freezes
	/// input, turns the character toward the camera, and one second later sets the life on
	/// AppleLife_Pink to 0.
	/// </summary>
	public virtual IEnumerator FallToDeath()
	{
		propeller.active = false;
		gameMusic.active = false;
		UnityEngine.Object.Destroy(levelBounds);
		if (canPlayDeath)
		{
			audio.clip = appleFalling;
			audio.Play();
			canPlayDeath = false;
		}
		canControl = false;
		transform.LookAt(Camera.main.transform);
		yield return new WaitForSeconds(1);
		((AppleLife_Pink)GetComponent(typeof(AppleLife_Pink))).currentLife = 0;
	}
	public virtual void OnDeath()
	{
		// Each call removes one life and records one hit.
		appleLife.currentLife = appleLife.currentLife - 1;
		enemyDestroyPlayer.hitCount = enemyDestroyPlayer.hitCount + 1;
	}
	public virtual void UpdateSmoothedMovementDirection()
	{
		var h = cInput.GetAxisRaw("Horizontal");
		// Without control, h is forced to 0. The same smoothing below then eases the speed down to
		// zero instead of stopping it at once.
		if (!canControl) {
			h = 0;
		}
		movement.isMoving = Mathf.Abs(h) > 0.1f;
		if (movement.isMoving) {
			// Direction changes only while moving, so the character keeps its last facing when
			// input stops.
			movement.direction = new Vector3(h, 0, 0);
		}
		// This is the Lerp factor. With speedSmoothing 10 and deltaTime 0.02 it is 0.2, so speed
		// covers a fifth of the remaining gap each frame. At 1 or more, Lerp clamps and snaps to
		// the target.
		var smoothness = movement.speedSmoothing * Time.deltaTime;
		var normalizedSpeed = Mathf.Min(Mathf.Abs(h), 1.0f) * movement.walkSpeed;
		movement.speed = Mathf.Lerp(movement.speed, normalizedSpeed, smoothness);
		if (controller.isGrounded) {
			movement.hangTime = 0;
		}
		else {
			movement.hangTime = movement.hangTime + Time.deltaTime;
		}
		if (movement.isMoving) {
			// This accumulates every frame the input is held. Update clears it only on frames that
			// end grounded, so in the air it keeps growing.
			movement.inAirVelocity = movement.inAirVelocity + new Vector3(Mathf.Sign(h), 0, 0) * Time.deltaTime * movement.inAirControlAcceleration;
		}
	}
	public virtual void FixedUpdate()
	{
		var position = transform.position;
		// Keeps the character on the z = 0 plane.
		position.z = 0;
		transform.position = position;
	}
	public virtual void ApplyJumping()
	{
		// repeatTime is a cooldown measured from the last jump start.
		if (jump.lastTime + jump.repeatTime > Time.time) {
			return;
		}
		// Buffered jump: Update stamps lastButtonTime on each press. With a timeout of 0.15, a
		// press at 5.00 followed by landing at 5.10 still jumps, because 5.10 < 5.15.
		if (controller.isGrounded && jump.enabled && !(Time.time >= jump.lastButtonTime + jump.timeout)) {
			movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.height);
			// A jump inherits the velocity of the platform it leaves.
			movement.inAirVelocity = lastPlatformVelocity;
			SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
		}
	}
	public virtual void ApplyGravity()
	{
		var jumpButton = cInput.GetButton("Jump");
		if (!canControl) {
			jumpButton = false;
		}
		// The apex is reached once vertical speed stops being positive.
		if (jump.jumping && !jump.reachedApex && !(movement.verticalSpeed > 0)) {
			jump.reachedApex = true;
			SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
		}
		// && binds tighter than ||. Double jump is armed when Jump is released during a normal
		// jump, or when the character walked off an edge without jumping and is falling faster
		// than 12 units per second.
		if (jump.jumping && cInput.GetButtonUp("Jump") && !jump.doubleJumping || !controller.isGrounded && !jump.jumping && !jump.doubleJumping && !(movement.verticalSpeed >= -12.0f)) {
			jump.canDoubleJump = true;
		}
		// A double jump needs a fresh press this frame and no ceiling contact in the collision
		// flags from the last Move.
		if (jump.canDoubleJump && jumpButton && cInput.GetButtonDown("Jump") && !IsTouchingCeiling()) {
			jump.doubleJumping = true;
			if (redapple.active) {
				audio.PlayOneShot(doubleJumpSound);
			}
			else {
				audio.PlayOneShot(pinkDoubleJumpSound);
			}
			// The gravity step below subtracts this frame's gravity right after this speed is set.
			movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.doubleJumpHeight);
			jump.canDoubleJump = false;
		}
		if (controller.isGrounded) {
			// A small downward speed keeps the controller pressed against the ground, so
			// isGrounded keeps reporting contact on the next Move.
			movement.verticalSpeed = -movement.gravity * Time.deltaTime;
			jump.canDoubleJump = false;
			canAlwaysDoubleJump = false;
		}
		else {
			movement.verticalSpeed = movement.verticalSpeed - movement.gravity * Time.deltaTime;
		}
		// Each form caps the fall speed with its own limit.
		if (redapple.active) {
			movement.verticalSpeed = Mathf.Max(movement.verticalSpeed, -movement.maxFallSpeed);
		}
		if (pinkapple.active) {
			movement.verticalSpeed = Mathf.Max(movement.verticalSpeed, -movement.pinkFallSpeed);
		}
	}
	public virtual float CalculateJumpVerticalSpeed(float targetJumpHeight)
	{
		// Uses v = sqrt(2gh): with a height of 5 and gravity of 20, v = sqrt(200), about 14.1.
		return Mathf.Sqrt(2 * targetJumpHeight * movement.gravity);
	}
	public virtual void DidJump()
	{
		if (pinkapple.active) {
			audio.volume = 0.2f;
			audio.panLevel = 0;
			audio.PlayOneShot(pinkJumpSound);
		}
		if (redapple.active) {
			audio.volume = 0.2f;
			audio.panLevel = 0;
			audio.PlayOneShot(jumpSound);
		}
		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		jump.lastStartHeight = transform.position.y;
		// Pushes the press time into the past so the same press cannot trigger ApplyJumping again.
		jump.lastButtonTime = -10;
	}
	/// <summary>
	/// Same bookkeeping as DidJump, with no sound, and it also arms the double jump.
	/// </summary>
	public virtual void DidSuperJump()
	{
		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		jump.lastStartHeight = transform.position.y;
		jump.lastButtonTime = -10;
		jump.canDoubleJump = true;
	}
	public virtual void Update()
	{
		if (pinkapple.active) {
			enemyDestroyPlayer.red = false;
			enemyDestroyPlayer.pink = true;
			appleLife.red = false;
			appleLife.pink = true;
			redPinkAnimation.red = false;
			redPinkAnimation.pink = true;
			keyPink.pink = true;
			keyPink.red = false;
		}
		// Starts the propeller clip whenever the pink form is grounded and the clip is not already
		// playing.
		if (pinkapple.active && controller.isGrounded && canPlaySound && !propeller.audio.isPlaying) {
			propeller.audio.clip = propellerSound;
			propeller.audio.Play();
		}
		// Only the press moment is stored; ApplyJumping compares it against jump.timeout.
		if (cInput.GetButtonDown("Jump") && canControl) {
			jump.lastButtonTime = Time.time;
		}
		UpdateSmoothedMovementDirection();
		ApplyGravity();
		ApplyJumping();
		if (activePlatform != null) {
			// The contact point saved last frame in platform space is mapped back to world space.
			// Its shift is how far the platform moved, and that shift is applied before the
			// character's own motion.
			var newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
			var moveDistance = newGlobalPlatformPoint - activeGlobalPlatformPoint;
			transform.position = transform.position + moveDistance;
			lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
		}
		else {
			lastPlatformVelocity = Vector3.zero;
		}
		// Cleared before Move. OnControllerColliderHit, raised during Move, sets it again if the
		// character is still standing on a platform.
		activePlatform = null;
		var lastPosition = default(Vector3);
		lastPosition = transform.position;
		var currentMovementOffset = movement.direction * movement.speed + new Vector3(0, movement.verticalSpeed, 0) + movement.inAirVelocity;
		currentMovementOffset = currentMovementOffset * Time.deltaTime;
		movement.collisionFlags = controller.Move(currentMovementOffset);
		// Velocity comes from the real displacement, so it reflects collisions, not just the
		// requested offset.
		movement.velocity = (transform.position - lastPosition) / Time.deltaTime;
		if (activePlatform != null) {
			activeGlobalPlatformPoint = transform.position;
			// Stores the contact point in platform-local space for next frame's platform shift.
			activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
		}
		if (movement.direction.sqrMagnitude > 0.01f) {
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(movement.direction), Time.deltaTime * movement.rotationSmoothing);
		}
		if (controller.isGrounded) {
			var airVelocity = movement.inAirVelocity;
			movement.inAirVelocity = Vector3.zero;
			if (jump.jumping || jump.doubleJumping) {
				audio.PlayOneShot(hitGround);
				jump.jumping = false;
				jump.doubleJumping = false;
				jump.canDoubleJump = false;
				SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
				// On landing, the facing turns toward the combined ground and air motion, unless
				// that motion is close to zero.
				var projectedMoveDir = movement.direction * movement.speed + airVelocity;
				if (!(projectedMoveDir.sqrMagnitude <= 0.01f)) {
					movement.direction = projectedMoveDir.normalized;
				}
			}
		}
	}
	/// <summary>
	/// Called by other objects to launch the character. Clearing collisionFlags keeps
	/// IsTouchingCeiling from blocking the double jump this overload arms.
	/// </summary>
	public virtual void SuperJump(float height)
	{
		movement.verticalSpeed = CalculateJumpVerticalSpeed(height);
		movement.collisionFlags = CollisionFlags.None;
		SendMessage("DidSuperJump", SendMessageOptions.DontRequireReceiver);
		jump.canDoubleJump = true;
	}
	public virtual void SuperJump(float height, Vector3 jumpVelocity)
	{
		movement.verticalSpeed = CalculateJumpVerticalSpeed(height);
		// Unlike the first overload, this one replaces the accumulated air velocity with the given
		// launch velocity.
		movement.inAirVelocity = jumpVelocity;
		movement.collisionFlags = CollisionFlags.None;
		SendMessage("DidSuperJump", SendMessageOptions.DontRequireReceiver);
		jump.canDoubleJump = true;
	}
	public virtual IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
	{
		// On reaching the finish, the propeller stops and collision with the finish is ignored.
		// Two seconds later the animation component and this script are disabled.
		if (hit.gameObject.tag == "Finish") {
			canPlaySound = false;
			propeller.audio.loop = false;
			propeller.audio.Stop();
			propeller.active = false;
			Physics.IgnoreCollision(hit.collider, collider);
			yield return new WaitForSeconds(2);
			redPinkAnimation.enabled = false;
			enabled = false;
		}
		// Switches to the pink form, starts the pink song and sets the main camera distance to 25.
		if (hit.gameObject == powerup) {
			audio.PlayOneShot(powerupBoost);
			redapple.SetActiveRecursively(false);
			pinkapple.SetActiveRecursively(true);
			powerup.SetActiveRecursively(false);
			gameMusic.audio.clip = pinkSong;
			gameMusic.audio.Play();
			((YellowCameraScrolling)Camera.main.GetComponent(typeof(YellowCameraScrolling))).distance = 25;
		}
		// Only hits made while moving downward go on to the platform and jump-height checks.
		if (!(hit.moveDirection.y <= 0.01f)) {
			yield break;
		}
		// A near-vertical downward move (y below -0.9) onto a near-flat surface (normal y above
		// 0.9) counts as standing on a platform.
		if (!(hit.moveDirection.y >= -0.9f)) if (!(hit.normal.y <= 0.9f)) activePlatform = hit.collider.transform;
		// The next jump height depends on the surface. With gravity 20, a jump pad's 40 gives a
		// speed of 40, while the usual 5 gives about 14.1.
		if (hit.gameObject.tag == "jumpPad") jump.height = 40;
		else jump.height = 5;
	}
	public virtual float GetSpeed()
	{
		return movement.speed;
	}
	public virtual Vector3 GetVelocity()
	{
		return movement.velocity;
	}
	public virtual Boolean IsMoving()
	{
		return movement.isMoving;
	}
	public virtual Boolean IsJumping()
	{
		return jump.jumping;
	}
	public virtual Boolean IsTouchingCeiling()
	{
		// Masks the flags from the last Move down to the CollidedAbove bit.
		return (((int)movement.collisionFlags & (int)CollisionFlags.CollidedAbove)) != 0;
	}
	public virtual Vector3 GetDirection()
	{
		return movement.direction;
	}
	public virtual float GetHangTime()
	{
		return movement.hangTime;
	}
	public virtual void Reset()
	{
		// Unity calls Reset in the editor when the component is added or reset, so the object gets
		// the Player tag.
		gameObject.tag = "Player";
	}
	public virtual void SetControllable(Boolean controllable)
	{
		canControl = controllable;
	}
	public virtual void Main()
	{
	}
}
