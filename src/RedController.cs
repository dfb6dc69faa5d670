using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Awake fetches this component and Move depends on it, so Unity adds it wherever this script goes.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class RedController : MonoBehaviour {
	
	[System.Serializable]
	public class RedControllerMovement
	{
		public float gravity = 20;
		public float speedSmoothing = 10;
		public float rotationSmoothing = 10;
		public float maxFallSpeed = 20;
		public float walkSpeed = 2;
		public Vector3 direction = Vector3.zero;
		public float verticalSpeed = 0.0f;
		public float speed = 0.0f;
		public Vector3 inAirVelocity = Vector3.zero;
		public float hangTime = 0;
		public float inAirControlAcceleration = 3.0f;
		public CollisionFlags collisionFlags; 
		public bool isMoving = false;
		public Vector3 velocity;
	}
	
	[System.Serializable]
	public class RedControllerJumping
	{
		public bool enabled = true;
		public float height = 1.0f;
		public float repeatTime = 0.05f;
		public float timeout = 0.15f;
		public float doubleJumpHeight = 3.0f;
		public bool canDoubleJump = false;
		public bool jumping = false;
		public bool reachedApex = false;
		public bool doubleJumping = false;
		/// <summary>
		/// Starting far in the past keeps the jump buffer from firing on the first frames.
		/// </summary>
		public float lastButtonTime = -10;
		public float lastTime = -1;
		public float lastStartHeight = 0;
	}
	
	public Transform spawnPoint;
	public bool canControl = true;
	public AudioClip jumpSound;
	public AudioClip doubleJumpSound;
	public AudioClip hitGround;
	public AudioClip iceShake;
	public AudioClip appleFalling;
	public bool canPlayDeath = true;
	private bool canAlwaysDoubleJump;
	public GameObject gameMusic, levelBounds;
	
	public RedControllerMovement movement;
	public RedControllerJumping jump;
	
	private CharacterController controller;
	private Transform activePlatform;
	private Vector3 activeLocalPlatformPoint;
	private Vector3 activeGlobalPlatformPoint;
	private Vector3 lastPlatformVelocity;
	
	public AppleLife appleLife;
	public EnemyDestroyPlayer enemyDestroyPlayer;
	public RedAnimation redAnimation;
	
	public float LightpushPower = 5.0f;	
	/// <summary>
	/// -1 sets every bit, so by default a block on any layer can be pushed.
	/// </summary>
	public LayerMask pushLayers = -1;
	
	//Instructions
	public void Awake (){
		movement.direction = transform.TransformDirection(Vector3.forward);
		controller = GetComponent(typeof(CharacterController)) as CharacterController;
		
		// spawnPoint must be assigned or this throws before the first frame.
		SpawnPoint();
	}
	
	public void SpawnPoint(){
		movement.verticalSpeed = 0;
		movement.speed = 0;
		transform.position = spawnPoint.position;
	}
	
	//Death by falling
	public IEnumerator FallToDeath(){
		gameMusic.active = false;
		Destroy(levelBounds);
		// The flag keeps the falling sound from restarting if this runs again.
		if(canPlayDeath){
			audio.clip = appleFalling;
			audio.Play();
			canPlayDeath = false;
		}
		
		canControl = false;
		transform.LookAt(Camera.main.transform);		
		// Life is zeroed only after a one-second pause.
		yield return new WaitForSeconds (1);
		appleLife.currentLife = 0;		
	}
	
	//Monster Interactions
	public void OnDeath() {
		appleLife.currentLife--;
		enemyDestroyPlayer.hitCount++;
	}
	
	//Apple Animation 	
	public void Start (){
		appleLife = GetComponent(typeof (AppleLife)) as AppleLife;
		enemyDestroyPlayer = GetComponent(typeof (EnemyDestroyPlayer)) as EnemyDestroyPlayer;
		redAnimation = GetComponent(typeof (RedAnimation)) as RedAnimation;
	}
	//Running Direction
	public void UpdateSmoothedMovementDirection  () {
		float h = cInput.GetAxisRaw("Horizontal");
		
		// Zeroing input rather than returning lets speed still ease to zero and gravity still
		// apply.
		if(!canControl) h = 0;
		
		// Input within 0.1 of zero counts as standing still, and the last direction is kept.
		movement.isMoving = Mathf.Abs (h) > 0.1f;
		
		if (movement.isMoving)
			movement.direction = new Vector3(h, 0, 0);
		
		// We store speed and direction seperately,
		// so that when the character stands still we still have a valid forward direction
		// and we only update the direction if there is user input.
		
		
		// Smooth the speed based on the current target direction
		float curSmooth = movement.speedSmoothing * Time.deltaTime;
		
		// Choose target speed
		//* We want to support analog input but make sure you cant walk faster diagonally than just forward or sideways
		float targetSpeed = Mathf.Min(Mathf.Abs (h), 1.0f);
		
		
		// Example: h = 0.5 and walkSpeed 2 give a target speed of 1.
		targetSpeed *= movement.walkSpeed;
		
		// At 60 fps with smoothing 10, speed covers about 17% of the remaining gap each frame.
		movement.speed = Mathf.Lerp(movement.speed, targetSpeed, curSmooth);
		
		
		//Reset in air movement
		if (controller.isGrounded)
			movement.hangTime = 0;
		else
			movement.hangTime += Time.deltaTime;
		
		// This builds up on every moving frame until a jump (ApplyJumping) or a landing (Update)
		// zeroes it.
		if (movement.isMoving)
			movement.inAirVelocity += new Vector3 (Mathf.Sign (h), 0, 0) * 
		Time.deltaTime * movement.inAirControlAcceleration;
	}
	
	//Constrains the character to a 2D game (Z-Axis)	
	public void FixedUpdate () {
		var position = transform.position;
		position.z = 0;
		transform.position = position;
	}
	
	//Jump Height	
	public void ApplyJumping () {
		// Prevent jumping too fast after each other
		if (jump.lastTime + jump.repeatTime > Time.time) 
			return;
		
		// Jump buffer: a press up to 0.15 s before touching ground still jumps on landing.
		if (controller.isGrounded && jump.enabled) {
			// Jump when the Jump button was pressed recently and we are on the ground
			if (Time.time < jump.lastButtonTime + jump.timeout) {
				movement.verticalSpeed = CalculateJumpVerticalSpeed (jump.height);
				movement.inAirVelocity = Vector3.zero;
				// DidJump is on this component and resets lastButtonTime, so one press gives one
				// jump.
				SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	//Double Jump	
	public void ApplyGravity () {
		// this is because it will scream error when in editor mode
		bool  jumpButton = cInput.GetButton("Jump");
		
		if(!canControl) jumpButton = false;
		
		// When we reach the apex of the jump we send out a message
		if (jump.jumping && !jump.reachedApex && movement.verticalSpeed <= 0.0f) {
			jump.reachedApex = true;
			SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
		}
		
		// Enable double jump at the end of the jump
		if (jump.jumping && (cInput.GetButtonUp ("Jump")) && !jump.doubleJumping)
			jump.canDoubleJump = true;
		
		// Enable double jump when we fall, because we cannot press jump after we fall off the ledge
		if (!controller.isGrounded && !jump.jumping && !jump.doubleJumping && movement.verticalSpeed < -12.0f)
			jump.canDoubleJump = true;
		
		// Apply double jump
		if(jump.canDoubleJump && jumpButton && (cInput.GetButtonDown ("Jump")) && !IsTouchingCeiling ()) // Hitting ground or ceiling while double jumping will inhibit further velocity change
		{
			jump.doubleJumping = true;
			audio.PlayOneShot(doubleJumpSound);
			movement.verticalSpeed = CalculateJumpVerticalSpeed (jump.doubleJumpHeight);
			jump.canDoubleJump = false;
		}
		
		// When we go down we can jump again
		if (controller.isGrounded)
		{
			// A small downward speed keeps the controller pressed into the ground so isGrounded
			// stays true. Example: 20 × 0.02 s = -0.4.
			movement.verticalSpeed = -movement.gravity * Time.deltaTime;
			jump.canDoubleJump = false;
			canAlwaysDoubleJump = false;
		}
		else
			movement.verticalSpeed -= movement.gravity * Time.deltaTime;
		
		// Make sure we don't fall any faster than maxFallSpeed. This gives our character a terminal velocity.
		movement.verticalSpeed = Mathf.Max (movement.verticalSpeed, -movement.maxFallSpeed);
	}
	
	/// <summary>
	/// Solves v² = 2gh. Example: gravity 20 and height 5 give √200 ≈ 14.1. Height 40 gives exactly
	/// 40.
	/// </summary>
	public float CalculateJumpVerticalSpeed (float targetJumpHeight) {
		// From the jump height and gravity we deduce the upwards speed 
		// for the character to reach at the apex.
		return Mathf.Sqrt(2 * targetJumpHeight * movement.gravity);
	}
	
	public void DidJump () {
		audio.volume = 0.2f;
		audio.panLevel = 0.0f;
		audio.PlayOneShot(jumpSound);
		
		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		jump.lastStartHeight = transform.position.y;
		jump.lastButtonTime = -10;
	}
	
	public void DidSuperJump () {
		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		jump.lastStartHeight = transform.position.y;
		jump.lastButtonTime = -10;
		jump.canDoubleJump = true;
	}
	
	public void Update() 	{
		if (cInput.GetButtonDown("Jump") && canControl)
			jump.lastButtonTime = Time.time;
		
		UpdateSmoothedMovementDirection();
		
		// Apply gravity
		// Apply jumping logic
		ApplyGravity ();
		// This must follow ApplyGravity, which would otherwise overwrite the jump speed with the
		// grounded value.
		ApplyJumping ();
		
		// Moving platform support
		if (activePlatform != null) {
			// This is last frame's contact point, stored in the platform's local space. Mapping it
			// through the platform's current transform shows how far the platform carried it.
			Vector3 newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
			Vector3 moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
			transform.position = transform.position + moveDistance;
			lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
		} else {
			lastPlatformVelocity = Vector3.zero;
		}
		// OnControllerColliderHit sets this again during Move, so the player rides a platform only
		// while touching it every frame.
		activePlatform = null;
		
		// Save lastPosition for velocity calculation.
		Vector3 lastPosition = transform.position;
		
		// Calculate actual motion
		Vector3 currentMovementOffset = movement.direction * movement.speed + 
		new Vector3 (0, movement.verticalSpeed, 0) + movement.inAirVelocity;
		
		// We always want the movement to be framerate independent.  Multiply by Time.deltaTime.
		currentMovementOffset *= Time.deltaTime;
		
		// Move our character!
		movement.collisionFlags = controller.Move (currentMovementOffset);
		// Calculate the velocity based on the current and previous position.  
		// This means our velocity will only be the amount the character actually moved as a result of collisions.
		movement.velocity = (transform.position - lastPosition) / Time.deltaTime;
		// Moving platforms support
		if (activePlatform != null) {
			// The point is stored after Move so next frame measures only the platform's own
			// motion.
			activeGlobalPlatformPoint = transform.position;
			activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
		}
		
		// Rotate the character to the direction of travel, we abuse sqrMagnitude in order to save some performance.
		if (movement.direction.sqrMagnitude > 0.01f)
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation(movement.direction), Time.deltaTime * movement.rotationSmoothing);
		
		// We are in jump mode but just became grounded
		if (controller.isGrounded) {
			var airVelocity = movement.inAirVelocity;
			movement.inAirVelocity = Vector3.zero;
			
			// The landing sound and reset happen only after a jump, so walking off a ledge and
			// landing stays silent.
			if (jump.jumping || jump.doubleJumping)	{
				audio.PlayOneShot(hitGround);
				jump.jumping = false;
				jump.doubleJumping = false;
				jump.canDoubleJump = false;
				SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);	
				
				var jumpMoveDirection = movement.direction * movement.speed + airVelocity;
				if (jumpMoveDirection.sqrMagnitude > 0.01f)
					movement.direction = jumpMoveDirection.normalized;
			}
		}
	}
	
	public void SuperJump (float height)	{
		movement.verticalSpeed = CalculateJumpVerticalSpeed (height);
		// Clearing the flags makes IsTouchingCeiling false until the next Move, so the double jump
		// is not blocked.
		movement.collisionFlags = 0;
		SendMessage("DidSuperJump", SendMessageOptions.DontRequireReceiver);
		jump.canDoubleJump = true;
	}
	
	public void SuperJump (float height, Vector3 jumpVelocity) {
		movement.verticalSpeed = CalculateJumpVerticalSpeed (height);
		movement.inAirVelocity = jumpVelocity;
		movement.collisionFlags = 0;
		SendMessage("DidSuperJump", SendMessageOptions.DontRequireReceiver);
		jump.canDoubleJump = true;
	}
	
	public IEnumerator OnControllerColliderHit (ControllerColliderHit hit) {
		
		// Finish texture
		if (hit.gameObject.tag == "Finish"){
			Physics.IgnoreCollision(hit.collider,GetComponent<Collider>());
			yield return new WaitForSeconds (2);
			redAnimation.enabled = false;
			enabled = false;
		}
		
		// Head bumps skip everything below, including the jump-height reset.
		if (hit.moveDirection.y > 0.01f) 
			yield break;
		
		
		// platform standing
		if (hit.moveDirection.y < -0.9f && hit.normal.y > 0.9f)
			activePlatform = hit.collider.transform;
		
		// ice block pushing
		if (hit.gameObject.tag == "iceblock"){
			// make sure we hit a non kinematic rigidbody
			Rigidbody body = hit.collider.attachedRigidbody;
			if (body == null || body.isKinematic)
				yield break;
			
			// Only push rigidbodies in the right layers
			int bodyLayerMask = 1 << body.gameObject.layer;
			// Example: layer 3 gives mask 8, which must be set in pushLayers.
			if ((bodyLayerMask & pushLayers.value) == 0)
				yield break;
			
			// We dont want to push objects below us
			if (hit.moveDirection.y < -0.3f)
				yield break;
			// The vertical part is dropped so a push moves the block sideways only.
			Vector3 pushDir = new Vector3 (hit.moveDirection.x, 0, hit.moveDirection.z);
			body.velocity = pushDir * LightpushPower;
		}
		
		
		// Platform Behaviour
		if (hit.gameObject.tag == "jumpPad")
			jump.height = 40;
		else	
			jump.height = 5;
		
		// This is checked after the jumpPad/else pair, so it overrides the default of 5. Any
		// downward or sideways hit resets the next jump's height.
		if (hit.gameObject.tag == "bossPad")
			jump.height = 15;
		
		
		// Only landing on top counts. The block shakes for 1 s, then drops through the player by
		// gravity, and is hidden 2 s later. A Rigidbody is required.
		if (hit.moveDirection.y < -0.9f && hit.normal.y > 0.9f && hit.gameObject.tag == "shake"){
			IceShake shake = hit.gameObject.GetComponent(typeof (IceShake)) as IceShake;
			shake.enabled = true;
			yield return new WaitForSeconds (1);
			Physics.IgnoreCollision(gameObject.collider,hit.gameObject.collider);
			hit.rigidbody.useGravity = true;
			shake.enabled = false;
			yield return new WaitForSeconds (2);
			hit.gameObject.SetActiveRecursively(false);
		}
	}
	
	//Pose Behaviour	
	public float GetSpeed () { return movement.speed;}
	public Vector3 GetVelocity () { return movement.velocity;}
	public bool IsMoving () { return movement.isMoving;}
	public bool IsJumping () { return jump.jumping;}
	/// <summary>
	/// This reflects only the most recent controller.Move.
	/// </summary>
	public bool IsTouchingCeiling () {return (movement.collisionFlags & CollisionFlags.CollidedAbove) != 0;}
	public Vector3 GetDirection () { return movement.direction;}
	public float GetHangTime () { return movement.hangTime;}
	
	/// <summary>
	/// Unity calls this in the editor when the component is added or reset.
	/// </summary>
	public void Reset () 
	{
		gameObject.tag = "Player";
	}
	
	public void SetControllable(bool controllable)	{
		canControl = controllable;
	}
	
}
