using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Player controller for the side-scrolling hero. Each Update it builds a move from horizontal
/// input, gravity, jumps and any moving platform, and passes it to the CharacterController. The
/// red and blue forms are swapped by BluePowerup; this tells the Blue scripts which one is active.
/// </summary>
[Serializable]
[RequireComponent(typeof (CharacterController))]
public class BlueController : MonoBehaviour
{
    public Transform spawnPoint;
    public bool canControl = true;
    public AudioClip jumpSound;
    public AudioClip doubleJumpSound;
    public AudioClip hitGround;
    public GameObject gameMusic;
    public GameObject levelBounds;
    public AudioClip appleFalling;
    public bool canPlayDeath = true;
    public bool canPlayRed = true;
    bool canAlwaysDoubleJump = false;
    public RedControllerMovement movement;
    public CamoControllerJumping jump;
    private CharacterController controller;
    private Transform activePlatform;
    private Vector3 activeLocalPlatformPoint;
    private Vector3 activeGlobalPlatformPoint;
    private Vector3 lastPlatformVelocity;
    private GameObject blueapple;
    private GameObject redapple;
    public EnemyDestroyPlayer_Blue enemyDestroyPlayer;
    public AppleLife_Blue appleLife;
    public RedBlueAnimation redBlueAnimation;
    public KeyCage_Blue keyBlue;

    public void Awake()
    {
        movement.direction = transform.TransformDirection(Vector3.forward);
        controller = GetComponent<CharacterController>();
        SpawnPoint();
        blueapple = GameObject.FindWithTag("Player2");
        redapple = GameObject.FindWithTag("Player");
    }
    
    /// <summary>
    /// Replaces the inspector references with the sibling components on this object. Update depends
    /// on these, so they must all exist here. The blue form is hidden only here, after every Awake,
    /// because BluePowerup finds it by tag in its own Awake.
    /// </summary>
    public void Start() {
    	enemyDestroyPlayer = GetComponent<EnemyDestroyPlayer_Blue>();
    	appleLife = GetComponent<AppleLife_Blue>();
    	redBlueAnimation = GetComponent<RedBlueAnimation>();
    	keyBlue = GetComponent<KeyCage_Blue>();
    	blueapple.SetActiveRecursively(false);
    	redapple.SetActiveRecursively(true);
    }

    //Resets object back to its spawn point and sets variables back to 0.
    public void SpawnPoint()
    {
        //Players variables are set back to 0.
        movement.verticalSpeed = 0;
        movement.speed = 0;
        transform.position = spawnPoint.position;                 
    }
    
    /// <summary>
    /// Coroutine. canPlayDeath keeps the falling clip to one playback even if this runs again. Life
    /// is zeroed one second after control is taken away.
    /// </summary>
    public IEnumerator FallToDeath()
    {
        gameMusic.active = false;
        Destroy(levelBounds);
        if(canPlayDeath)
        {
            audio.clip = appleFalling;
            audio.Play();
            canPlayDeath = false;
        }
        canControl = false;
        transform.LookAt(Camera.main.transform);
        yield return new WaitForSeconds(1);
        appleLife.currentLife = 0;
    }
    
    /// <summary>
    /// Each death costs one life and counts one enemy hit.
    /// </summary>
    public new void OnDeath () {
    	appleLife.currentLife = appleLife.currentLife - 1;
    	enemyDestroyPlayer.hitCount = enemyDestroyPlayer.hitCount + 1;
    }
    
    //Calculates Directional Velocity
    public new void UpdateSmoothedMovementDirection() {
        float h = cInput.GetAxisRaw("Horizontal");
            // Zeroing the input lets the smoothing below slow the character to a stop instead of
            // freezing it.
            if(!canControl)
            h = 0;
        
        // 0.1 is the dead zone. Smaller axis values neither count as moving nor change the facing
        // direction.
        movement.isMoving = Mathf.Abs(h) > 0.1f;

        if (movement.isMoving) 
            movement.direction = new Vector3(h, 0, 0);

        // Clamped to 1 so the target never exceeds walkSpeed.
        float targetSpeed = Mathf.Min(Mathf.Abs(h), 1.0f);
        
        // Smooth the speed based on the current target direction
        float curSmooth = movement.speedSmoothing * Time.deltaTime;

        // Choose target speed
        targetSpeed *= movement.walkSpeed;

        // At speedSmoothing 5 and 60 fps, t is about 0.083. From rest toward walkSpeed 15, the
        // first frame reaches about 1.25.
        movement.speed = Mathf.Lerp(movement.speed, targetSpeed, curSmooth);
        
        // Zero on the ground, counted up while airborne.
        if (controller.isGrounded)
            movement.hangTime = 0;
        else
            movement.hangTime += Time.deltaTime;
        if (movement.isMoving) {
            // Accumulates every frame while input is held. It is cleared only on landing, on a
            // normal jump, or by SuperJump.
            movement.inAirVelocity += new Vector3(Mathf.Sign(h), 0, 0) * Time.deltaTime * movement.inAirControlAcceleration;
        }
        
    }
    
    /// <summary>
    /// Pins z to 0 so the character stays on the play plane.
    /// </summary>
    public void FixedUpdate () {
      	Vector3 position = transform.position;
      	position.z = 0;
      	transform.position = position;
    }
    
    public void ApplyJumping()
    {
        // Prevent jumping too fast after each other
        if (jump.lastTime + jump.repeatTime > Time.time)
            return;

        // lastButtonTime buffers the press. Pressing within jump.timeout before landing still
        // jumps. DidJump then sets it to -10 so the same press is not reused.
        if (controller.isGrounded && jump.enabled) {
            // Jump
            // - Only when pressing the button down
            // - With a timeout so you can press the button slightly before landing  
            if (Time.time < jump.lastButtonTime + jump.timeout) {
                movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.height);
                movement.inAirVelocity = Vector3.zero;
                SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
    public void ApplyGravity()
    {
        var jumpButton = cInput.GetButton("Jump");
            if(!canControl)
            jumpButton = false;

        // The apex is the first frame of a jump whose vertical speed is no longer upward.
        if (jump.jumping && !jump.reachedApex && movement.verticalSpeed <= 0.0f)
        {
            jump.reachedApex = true;
            SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
        }

        // A double jump is granted when Jump is released during a jump, or when walking off a
        // ledge and falling faster than 12 units per second.
        if ((jump.jumping && cInput.GetButtonUp("Jump") && jump.doubleJumping != true)
            || (!controller.isGrounded && !jump.jumping && jump.doubleJumping != true && movement.verticalSpeed < -12.0f))
            jump.canDoubleJump = true;

        // The ceiling check uses the collision flags from the previous frame's Move.
        if (jump.canDoubleJump && jumpButton && cInput.GetButtonDown("Jump") && !IsTouchingCeiling())
        {
            jump.doubleJumping = true;
            audio.PlayOneShot(doubleJumpSound);
            movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.doubleJumpHeight);
            jump.canDoubleJump = false;
        }


        if (controller.isGrounded) {
            // A small downward speed is kept while grounded so the controller keeps touching the
            // ground. At gravity 60 and 60 fps this is -1.
            movement.verticalSpeed = -movement.gravity * Time.deltaTime;
            jump.canDoubleJump = false;
            canAlwaysDoubleJump = false;
        }
        else {
            movement.verticalSpeed -= movement.gravity * Time.deltaTime;
        }


        // Downward speed never exceeds maxFallSpeed (20 by default).
        movement.verticalSpeed = Mathf.Max (movement.verticalSpeed, -movement.maxFallSpeed);
    }

    /// <summary>
    /// v = sqrt(2gh). Height 5 with gravity 60 gives about 24.5. The jump pad's 40 gives about
    /// 69.3.
    /// </summary>
    public float CalculateJumpVerticalSpeed (float targetJumpHeight) {
        // From the jump height and gravity we deduce the upwards speed 
        // for the character to reach at the apex.
        return Mathf.Sqrt(2 * targetJumpHeight * movement.gravity);
    }
    
    /// <summary>
    /// Received through SendMessage from ApplyJumping.
    /// </summary>
    public new void DidJump () {
        audio.PlayOneShot(jumpSound);
        jump.jumping = true;
        jump.reachedApex = false;
        jump.lastTime = Time.time;
        jump.lastStartHeight = transform.position.y;
        jump.lastButtonTime = -10;
    }
    
    /// <summary>
    /// Same state as DidJump, but also grants a double jump.
    /// </summary>
    public new void DidSuperJump () {
        jump.jumping = true;
        jump.reachedApex = false;
        jump.lastTime = Time.time;
        jump.lastStartHeight = transform.position.y;
        jump.lastButtonTime = -10;
        jump.canDoubleJump = true;
    }
    
    public void Update()
    {
    	// Once the blue model is active, these flags are set every frame. Nothing here sets them
    	// back.
    	if(blueapple.active == true) {
    		enemyDestroyPlayer.red = false;
    		enemyDestroyPlayer.blue = true;
    		appleLife.red = false;
    		appleLife.blue = true;
    		redBlueAnimation.red = false;
    		redBlueAnimation.blue = true;
    		keyBlue.blue = true;
    		keyBlue.red = false;
    	}
    
        // Recorded before ApplyJumping so this frame's press is in the buffer. ApplyJumping runs
        // after ApplyGravity, so take-off speed replaces this frame's gravity.
        if (cInput.GetButtonDown("Jump") && canControl)
            jump.lastButtonTime = Time.time;

        UpdateSmoothedMovementDirection();

        // Apply gravity
        ApplyGravity ();
        
        ApplyJumping();

        // Moving platform support
        if (activePlatform != null) {
            // The platform's movement since last frame is applied before the character's own Move.
            // activePlatform is cleared below and set again only by OnControllerColliderHit during
            // Move.
            var newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
            var moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
            transform.position = transform.position + moveDistance;
            lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
            
        }
        else {
            lastPlatformVelocity = Vector3.zero;
        }
        activePlatform = null;

        // Save lastPosition for velocity calculation.
        Vector3 lastPosition = transform.position;

        // We always want the movement to be framerate independent.  Multiplying by Time.Deltatime does this.
        Vector3 currentMovementOffset = (movement.direction * movement.speed + new Vector3(0, movement.verticalSpeed, 0) + movement.inAirVelocity) * Time.deltaTime;

        // Finally move the character
        movement.collisionFlags = controller.Move (currentMovementOffset);
        // Calculate the velocity based on the current and previous position.  
        // This means our velocity will only be the amount the character actually moved as a result of collisions.
        movement.velocity = (transform.position - lastPosition) / Time.deltaTime;

        // Moving platforms support
        if (activePlatform != null) {
            // Stored after Move so next frame's TransformPoint captures both platform translation
            // and rotation.
            activeGlobalPlatformPoint = transform.position;

            // Support moving platform rotation as well
            activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
        }
        
        // Rotate the character to look left or right
        if (movement.direction.sqrMagnitude > 0.01f) {
            // rotationSmoothing is the Slerp rate per second. With the default 0 the character
            // never turns.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation (movement.direction), Time.deltaTime * movement.rotationSmoothing);
        }

        // We are in jump mode but just became grounded
        if (controller.isGrounded) {
            var airVelocity = movement.inAirVelocity;
            movement.inAirVelocity = Vector3.zero;
            
            if (jump.jumping || jump.doubleJumping) {
                audio.PlayOneShot (hitGround);
                jump.jumping = false;
                jump.doubleJumping = false;
                jump.canDoubleJump = false;
                
                SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
                
                // The facing follows the walking speed plus the in-air velocity kept from before
                // it was zeroed above.
                var jumpMoveDirection = movement.direction * movement.speed + airVelocity;
                if (jumpMoveDirection.sqrMagnitude > 0.01f)
                    movement.direction = jumpMoveDirection.normalized;
            }
        }
    }
    
    /// <summary>
    /// Launches to the given height and grants a double jump. Clearing collisionFlags drops last
    /// frame's ceiling contact.
    /// </summary>
    public void SuperJump (float height) {
        movement.verticalSpeed = CalculateJumpVerticalSpeed(height);
        movement.collisionFlags = CollisionFlags.None;
        SendMessage("DidSuperJump", SendMessageOptions.DontRequireReceiver);
        jump.canDoubleJump = true;
    }

    public void SuperJump (float height, Vector3 jumpVelocity) {
        movement.verticalSpeed = CalculateJumpVerticalSpeed(height);
        movement.inAirVelocity = jumpVelocity;
        jump.canDoubleJump = true;
        movement.collisionFlags = CollisionFlags.None;
        SendMessage("DidSuperJump", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Runs as a coroutine. On Finish, collision with that object is ignored, and after two seconds
    /// this controller and the animation are disabled.
    /// </summary>
    public IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
    {   
        if (hit.gameObject.tag == "Finish")
        {
            Physics.IgnoreCollision(hit.collider, collider);
            yield return new WaitForSeconds(2);
            redBlueAnimation.enabled = false;
            enabled = false;
        }
        
        // Upward hits stop here, so they neither attach a platform nor change jump height.
        if (hit.moveDirection.y > 0.01f) 
            yield break;
            
            // Only a near-vertical downward hit on a near-flat top attaches a moving platform.
            if(hit.moveDirection.y < -0.9f && hit.normal.y > 0.9f)
                activePlatform = hit.collider.transform;

        // Applies to the next jump. A jump pad gives height 40, and any other downward contact
        // resets it to 5.
        if(hit.gameObject.tag == "jumpPad")
            jump.height = 40;

        else
            jump.height = 5;
    }

    public float GetSpeed () {
        return movement.speed;
    }

    public Vector3 GetVelocity () {
        return movement.velocity;
    }

    public bool IsMoving () {
        return movement.isMoving;
    }

    public bool IsJumping () {
        return jump.jumping;
    }

    public bool IsTouchingCeiling () {
        return (movement.collisionFlags & CollisionFlags.CollidedAbove) != 0;
    }

    public Vector3 GetDirection () {
        return movement.direction;
    }

    public float GetHangTime () {
        return movement.hangTime;
    }
    
    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor.
    /// </summary>
    public void Reset () {
        gameObject.tag = "Player";
    }

    public void SetControllable (bool controllable) {
    canControl = controllable;
    }

    public void Main () {}
}
