/*
 * Drives a side-scrolling character through a CharacterController in two forms, red and stone,
 * which differ in sounds, walk speed, push power and the stone-only air smash. Each Update stores
 * jump presses, smooths horizontal input into speed, and lets ApplyGravity and then ApplyJumping
 * set vertical speed. It then carries the character with its platform, moves it, and clears jump
 * state on landing. OnControllerColliderHit reacts to surfaces touched during Move: it picks the
 * platform, pushes and breaks crates, and swaps in the stone form at the powerup. The movement and
 * jump objects hold the state these methods share.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
[RequireComponent(typeof (CharacterController))]
public class StoneController : MonoBehaviour {
	public bool canControl;
	public Transform spawnPoint;
	public AudioClip jumpSound;
	public AudioClip doubleJumpSound;
	public AudioClip destroyCrateSound;
	public AudioClip hitGround;
	public AudioClip powerupBoost;
	public AudioClip stoneSong;
	public GameObject gameMusic;
	public GameObject levelBounds;
	public AudioClip appleFalling;
	public bool canPlayDeath;
	private bool canAlwaysDoubleJump;
	public bool bonusCrateSmash;
	
	public KnightControllerMovement movement;
	public KnightControllerJumping jump ;
	
	public AudioClip tombStoneJump1;
	public AudioClip tombStoneJump2;
	public AudioClip tombStoneSmash;
	public AudioClip tombStoneKick;
	public AudioClip tombStoneFall;
	
	private CharacterController controller;
	/// <summary>
	/// The platform contact is kept in the platform's local space and in world space, so the next
	/// frame can measure how far the platform moved that point.
	/// </summary>
	private Transform activePlatform ;
	private Vector3 activeLocalPlatformPoint ;
	private Vector3 activeGlobalPlatformPoint ;
	private Vector3 lastPlatformVelocity ;
	
	private GameObject stoneapple;
	private GameObject redapple;
	public AudioClip enemyPop;
	private GameObject powerup;
	
	public GameObject woodParticle;
	
	public EnemyDestroyPlayer_Stone enemyDestroyPlayer;
	public KeyCage_Stone keyStone;
	public RedStoneAnimation redStoneAnimation;
	public AppleLife_Stone appleLife;
	public float LightpushPower ;
	public float HeavypushPower;
	public LayerMask pushLayers;
	
	public StoneController (){
		canControl =true;
		canPlayDeath = true;
		LightpushPower = 5.0f;
		HeavypushPower = 30.0f;
		// -1 sets every bit, so every layer is pushable until the inspector changes it.
		pushLayers = -1;
	}
	
	public virtual void Awake (){
		movement.direction = transform.TransformDirection(Vector3.forward);
		controller = (CharacterController)GetComponent(typeof( CharacterController));
		
		SpawnPoint ();
		
		stoneapple = GameObject.FindWithTag("Player2");
		redapple = GameObject.FindWithTag("Player");
		// Both forms are looked up by tag before one is deactivated, because FindWithTag does not
		// return inactive objects. The level starts in red form.
		stoneapple.SetActiveRecursively(false);
		redapple.SetActiveRecursively(true);
		powerup = GameObject.FindWithTag("Powerup");
	}
	
	public virtual void Start (){
		enemyDestroyPlayer = (EnemyDestroyPlayer_Stone)GetComponent(typeof( EnemyDestroyPlayer_Stone));
		keyStone = (KeyCage_Stone)GetComponent(typeof( KeyCage_Stone));
		redStoneAnimation = (RedStoneAnimation)GetComponent(typeof( RedStoneAnimation));
		appleLife = (AppleLife_Stone)GetComponent(typeof( AppleLife_Stone));
	}
	
	public virtual void SpawnPoint (){
		movement.verticalSpeed = 0;
		movement.speed = 0;
		transform.position = spawnPoint.position;
	}
	
	/// <summary>
	/// Plays one falling sound for the current form, guarded by canPlayDeath. It also stops the
	/// music, removes the level bounds, takes away control and turns the character toward the
	/// camera. One second later it sets the life count to zero.
	/// </summary>
	public virtual IEnumerator FallToDeath (){
		gameMusic.active = false;
		Destroy(levelBounds);
		if (canPlayDeath) {
			if(redapple.active)
			audio.clip = appleFalling;
			else
			audio.clip = tombStoneFall;
			
			audio.Play();
			canPlayDeath = false;
			
		}
		canControl = false;
		transform.LookAt(Camera.main.transform);
		
		yield return new WaitForSeconds(1);
		((AppleLife_Stone)GetComponent(typeof( AppleLife_Stone))).currentLife = 0;
	}
	
	public virtual void OnDeath (){
		appleLife.currentLife -=1;
		enemyDestroyPlayer.hitCount+=1;
	}
	
	public virtual void UpdateSmoothedMovementDirection (){
		float h = cInput.GetAxisRaw("Horizontal");
		if (!canControl)
			h = 0;
		// Input within 0.1 of zero counts as no movement, so direction keeps its last value while
		// speed eases toward zero.
		movement.isMoving = Mathf.Abs(h) > 0.1f;
		if (movement.isMoving) movement.direction = new Vector3(h, 0, 0);
		// This is a per-frame Lerp factor: with 10 at 60 fps it is about 0.17, so speed covers
		// about a sixth of the gap each frame. Mathf.Lerp clamps factors above 1.
		float smoothness = movement.speedSmoothing * Time.deltaTime;
		// Update later multiplies direction (h,0,0) by this speed, so partial input counts twice:
		// a steady h of 0.5 moves at about a quarter of walkSpeed.
		float targetSpeed = Mathf.Min(Mathf.Abs(h) , 1.0f);
		targetSpeed *= movement.walkSpeed;
		movement.speed = Mathf.Lerp(movement.speed, targetSpeed, smoothness);
		if (controller.isGrounded) movement.hangTime = 0;
		
		// walkSpeed is overwritten every frame from the active form, 10 for stone and 15
		// otherwise. This frame's target already used the previous frame's value.
		if(stoneapple.active)
			movement.walkSpeed = 10;
		else 
			movement.walkSpeed =15;
		
		if (!controller.isGrounded) movement.hangTime += Time.deltaTime;
		
		// This runs on the ground too. Update clears inAirVelocity on every grounded frame.
		if(movement.isMoving)
			movement.inAirVelocity+= new Vector3(Mathf.Sign(h),0,0) * Time.deltaTime * movement.inAirControlAcceleration;
	}
	
	public virtual void FixedUpdate (){
		Vector3 position = transform.position;
		position.z = 0;
		transform.position = position;
	}
	
	public virtual void ApplyJumping (){
		if (jump.lastTime + jump.repeatTime > Time.time) {
			return;
		}
		if (controller.isGrounded && jump.enabled) {
			// A press counts if it came within timeout (0.15 s) of a grounded frame, so pressing
			// just before landing still jumps. DidJump then moves lastButtonTime to -10, so one
			// press gives one jump.
			if(Time.time < jump.lastButtonTime + jump.timeout) {
				// With height 5 this gives about 14.1. After a jumpPad sets height 40,
				// sqrt(2*40*20) gives 40.
				movement.verticalSpeed = CalculateJumpVerticalSpeed (jump.height);
				movement.inAirVelocity = Vector3.zero;
				SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public virtual void ApplyGravity (){
		bool jumpButton = cInput.GetButton("Jump");
		
		if (!canControl)
			jumpButton = false;
		if (jump.jumping && !jump.reachedApex && movement.verticalSpeed <= 0) {
			jump.reachedApex = true;
			SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
		}
		// A double jump is armed by releasing Jump during a first jump. It is also armed by
		// falling faster than 12 without having jumped, so walking off a ledge allows one mid-air
		// jump.
		if (((jump.jumping && cInput.GetButtonUp("Jump"))&& !jump.doubleJumping )||(!controller.isGrounded && !jump.jumping && !jump.doubleJumping &&  movement.verticalSpeed< (-12.0f))) { 
			jump.canDoubleJump = true;
		}
		
		// A ceiling contact from the last Move blocks the double jump but leaves canDoubleJump set
		// for a later press.
		if (jump.canDoubleJump && jumpButton && cInput.GetButtonDown("Jump")){	
			if (!IsTouchingCeiling()) {
				jump.doubleJumping = true;
				if(redapple.active)
				audio.PlayOneShot(doubleJumpSound);
				else 
				audio.PlayOneShot(tombStoneJump2);
				
				movement.verticalSpeed = CalculateJumpVerticalSpeed (jump.doubleJumpHeight);
				
				jump.canDoubleJump = false;
			}
		}
		// Only the stone form can smash: releasing Jump during a double jump arms the smash, and
		// the next press starts it. Update then performs it.
		if (stoneapple.active) {
			if (jump.doubleJumping && cInput.GetButtonUp("Jump") && !jump.airSmashing) {
				jump.canAirSmash = true;
			}
			
			if (jump.canAirSmash  && jumpButton && cInput.GetButtonDown("Jump")) {
				if (!IsTouchingCeiling()) {
					jump.airSmashing = true;
					jump.canAirSmash = false;
					
				}
			}
		}
		
		// While grounded, one frame of gravity (about 0.33 at 60 fps) keeps pressing the
		// controller onto the ground. In the air the speed accumulates and is capped at
		// maxFallSpeed.
		if (controller.isGrounded) {
			movement.verticalSpeed = -movement.gravity * Time.deltaTime;
			jump.canDoubleJump = false;
			canAlwaysDoubleJump = false;
			
		}  else
			movement.verticalSpeed -= movement.gravity * Time.deltaTime;
		movement.verticalSpeed = Mathf.Max ( movement.verticalSpeed, -movement.maxFallSpeed);
	}
	
	public virtual  float CalculateJumpVerticalSpeed ( float targetJumpHeight  ){
		// Inverts h = v²/(2g) to get the launch speed that peaks at the target height. A negative
		// height gives NaN.
		return Mathf.Sqrt(2 * targetJumpHeight * movement.gravity);
	}
	
	/// <summary>
	/// Receives the DidJump message that ApplyJumping sends. It records the start time and height
	/// of the jump and uses up the stored press.
	/// </summary>
	public virtual void DidJump (){
		if (redapple.active) 
			audio.PlayOneShot(jumpSound);
		else 
			audio.PlayOneShot(tombStoneJump1);
		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		jump.lastStartHeight = transform.position.y;
		jump.lastButtonTime = -10;
	}
	
	public virtual void DidSuperJump (){
		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		jump.lastStartHeight = transform.position.y;
		jump.lastButtonTime = - 10;
		jump.canDoubleJump = true;
	}
	
	public virtual void Update (){
		
		if(stoneapple.active) {
			enemyDestroyPlayer.red = false;
			enemyDestroyPlayer.stone = true;
			
			appleLife.red = false;
			appleLife.stone = true;
			
			redStoneAnimation.red = false;
			redStoneAnimation.stone = true;
			
			keyStone.stone = true;
			keyStone.red = false;
			
		}
		
		if (cInput.GetButtonDown("Jump") && canControl) {
			jump.lastButtonTime = Time.time;
		}
		
		UpdateSmoothedMovementDirection ();
		
		
		// Order matters: on the ground ApplyGravity overwrites vertical speed, so a jump speed set
		// before it would be lost.
		ApplyGravity ();
		
		ApplyJumping ();
		
		// The saved contact point is moved into world space again. The difference from last frame
		// is the platform's carry, and it is added before the character's own move. For example, a
		// platform moving right at 3 units/s at 60 fps shifts the character 0.05 and gives
		// lastPlatformVelocity 3.
		if (activePlatform != null){
			var newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
			var moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint );
			transform.position = transform.position + moveDistance;
			lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
		}  else
			lastPlatformVelocity = Vector3.zero;
		// Cleared before the move, so it stays set only if a hit during this frame's Move picks a
		// platform.
		activePlatform = null;
		var lastPosition = transform.position;
		var currentMovementOffset = movement.direction * movement.speed+new Vector3(0,movement.verticalSpeed,0) +movement.inAirVelocity;
		
		
		currentMovementOffset *= Time.deltaTime;
		if (!jump.airSmashing)
			movement.collisionFlags = controller.Move(currentMovementOffset);
		// The smash is one extra Move of 10000 × deltaTime downward, about 167 units at 60 fps,
		// which stops at the first obstacle. Its hits reach OnControllerColliderHit while
		// airSmashing is still true.
		if (jump.airSmashing) {
			audio.PlayOneShot(tombStoneSmash);
			canControl= false;
			controller.Move(Vector3.down *10000* Time.deltaTime);
			jump.airSmashing= false;
			canControl = true;
			movement.collisionFlags = controller.Move(currentMovementOffset);
			
		}
		
		movement.velocity = (transform.position - lastPosition) / Time.deltaTime;
		
		if (activePlatform != null){
			activeGlobalPlatformPoint = transform.position;
			activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
		}
		
		if (movement.direction.sqrMagnitude> 0.01 && movement.enableRotation )
			transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(movement.direction), Time.deltaTime * movement.rotationSmoothing);
		
		
		// Landing from a jump or double jump plays the landing sound, clears all jump and smash
		// flags and sends DidLand.
		if (controller.isGrounded) {
			var airVelocity = movement.inAirVelocity;
			movement.inAirVelocity = Vector3.zero;
			if (jump.jumping || jump.doubleJumping){
				audio.PlayOneShot(hitGround);
				jump.jumping = false;
				jump.doubleJumping = false;
				jump.canDoubleJump = false;
				jump.airSmashing = false;
				jump.canAirSmash = false;
				SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
				// The facing direction after landing combines run speed with the in-air velocity
				// saved before it was cleared. A squared length of 0.01 or less keeps the old
				// direction.
				var jumpMoveDirection = movement.direction * movement.speed + airVelocity;
				if (jumpMoveDirection.sqrMagnitude > 0.01)
					movement.direction = jumpMoveDirection.normalized;
			}
		}
	}
	
	/// <summary>
	/// Clearing collisionFlags drops the ceiling contact stored by the last Move, so
	/// IsTouchingCeiling cannot block the double jump that this call arms.
	/// </summary>
	public virtual void SuperJump ( float height  ){
		movement.verticalSpeed = CalculateJumpVerticalSpeed (height);
		movement.collisionFlags = 0;
		SendMessage("DidSuperJump", SendMessageOptions.DontRequireReceiver);
		jump.canDoubleJump = true;
	}
	
	public virtual void SuperJump ( float height  ,   Vector3 jumpVelocity  ){
		movement.verticalSpeed = CalculateJumpVerticalSpeed (height);
		movement.inAirVelocity = jumpVelocity;
		movement.collisionFlags = 0;
		SendMessage("DidSuperJump", SendMessageOptions.DontRequireReceiver);
		jump.canDoubleJump = true;
	}
	
	/// <summary>
	/// A coroutine run for surfaces touched during Move. Code after a yield runs later, and yield
	/// break skips every remaining case for that hit.
	/// </summary>
	public virtual IEnumerator OnControllerColliderHit ( ControllerColliderHit  hit  ){
		// Destroy takes effect at the end of the frame, so the crate's position can still be read
		// for the particles. Without bonusCrateSmash the handler stops here.
		if(jump.airSmashing && hit.gameObject.tag == "shake") {
			Destroy(hit.gameObject);
			audio.PlayOneShot(destroyCrateSound);
			Instantiate(woodParticle, hit.gameObject.transform.position,woodParticle.transform.rotation);
			if(bonusCrateSmash){
				((BonusCrateSmash)GetComponent(typeof( BonusCrateSmash))).counter += 1;
				((BonusCrateSmash)GetComponent(typeof( BonusCrateSmash))).canDisplay = true;
				
			} else
				yield break;
		}
		
		// Hitting an EnemyWorm during a smash disables EnemyDestroyPlayer_Stone for one second.
		// The cases below run only after it is enabled again.
		if (jump.airSmashing && hit.gameObject.tag == "EnemyWorm" && hit.gameObject != null)
		{
			((EnemyDestroyPlayer_Stone)GetComponent(typeof( EnemyDestroyPlayer_Stone))).enabled =false;
			yield return new WaitForSeconds(1);
			((EnemyDestroyPlayer_Stone)GetComponent(typeof( EnemyDestroyPlayer_Stone))).enabled =true;
		}
		// After two seconds this turns off the animation and this controller, so Update stops
		// running.
		if (hit.gameObject.tag == "Finish") {
			Physics.IgnoreCollision (hit.collider, collider );
			yield return new WaitForSeconds(2);
			redStoneAnimation.enabled = false;
			enabled = false;
		}
		if (hit.gameObject == powerup) {
			audio.PlayOneShot(powerupBoost);
			
			redapple.SetActiveRecursively(false);
			stoneapple.SetActiveRecursively(true);
			powerup.SetActiveRecursively(false);
			gameMusic.audio.clip = stoneSong;
			gameMusic.audio.Play();
			audio.volume = 0.6f;
		}
		
		// Hits made while moving upward stop here, so they never select a platform, push a body or
		// change the jump height.
		if (hit.moveDirection.y > 0.01) { 
			yield break;
		}
		
		// Only a nearly straight downward move onto a nearly flat top, with both values above 0.9,
		// sets the platform.
		if( hit.moveDirection.y < -0.9 )
			if (hit.normal.y > 0.9) {
				activePlatform = hit.collider.transform;
			}
		
		if(hit.gameObject.tag == "iceblock") {
			
			Rigidbody body = hit.collider.attachedRigidbody ;		
			if(body == null || body.isKinematic) {
				yield break;
			}
			
			// The layer becomes one bit, 256 for layer 8, and the push goes ahead only if
			// pushLayers has that bit set.
			int bodyLayerMask = 1 << body.gameObject.layer;		
			if((bodyLayerMask & pushLayers.value) == 0) {
				yield break;
			}		
			// Bodies hit mostly from above, with a downward move below -0.3, are not pushed.
			if(hit.moveDirection.y < -0.3){
				yield break;
			}
			Vector3 pushDir = new Vector3 (hit.moveDirection.x, 0, hit.moveDirection.z);
			if(redapple.active)
				body.velocity =pushDir * LightpushPower;
			if(stoneapple.active) {
				audio.PlayOneShot(tombStoneKick);
				body.velocity =pushDir * HeavypushPower;
			}
		}
		
		if(hit.gameObject.tag == "tntcrate") {
			
			Rigidbody body = hit.collider.attachedRigidbody ;		
			if(body == null || body.isKinematic) {
				yield break;
			}
			
			if(hit.moveDirection.y < -0.3){
				yield break;
			}
			Vector3 pushDir = new Vector3 (hit.moveDirection.x, 0, hit.moveDirection.z);
			if(redapple.active)
				body.velocity =pushDir * LightpushPower;
			if(stoneapple.active) {
				audio.PlayOneShot(tombStoneKick);
				body.velocity =pushDir * HeavypushPower;
			}
		}
		// Every hit that gets this far sets the jump height: 40 for a jumpPad and 5 for anything
		// else, so the boost lasts only until another surface is hit.
		if(hit.gameObject.tag == "jumpPad")
			jump.height = 40;
		else
			jump.height =5;
		
	}
	
	public virtual float GetSpeed (){
		return movement.speed;
	}
	
	public virtual Vector3 GetVelocity (){
		return movement.velocity;
	}
	
	public virtual bool IsMoving (){
		return movement.isMoving;
	}
	
	public virtual bool IsJumping (){
		return jump.jumping;
	}
	
	public virtual bool IsDoubleJumping (){
		return jump.doubleJumping;
	}
	
	public virtual bool canDoubleJump (){
		return jump.canDoubleJump;
	}
	
	public virtual bool IsTouchingCeiling (){
		return (movement.collisionFlags &  CollisionFlags.CollidedAbove) != 0;
	}
	
	public virtual Vector3 GetDirection (){
		return movement.direction;
	}
	
	public virtual float GetHangTime (){
		return movement.hangTime;
	}
	
	public virtual void Reset (){
		// Unity calls Reset in the editor when the component is added or reset. It tags the object
		// as Player.
		gameObject.tag = "Player";
	}
	
	public virtual void SetControllable ( bool controllable  ){
		canControl = controllable;
	}
	public virtual void Main (){
	}
}
