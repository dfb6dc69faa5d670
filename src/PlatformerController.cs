using UnityEngine;
using System;
using System.Collections;

[Serializable]
[RequireComponent(typeof(CharacterController))]

public class PlatformerController : MonoBehaviour {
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
    private bool canAlwaysDoubleJump;
    
    public new PlatformerControllerMovement movement;
    public PlatformerControllerJumping jump;

    private CharacterController controller;
    private Transform activePlatform;
    private Vector3 activeLocalPlatformPoint;
    private Vector3 activeGlobalPlatformPoint;
    private Vector3 lastPlatformVelocity;
    private bool areEmittersOn;
    private GameObject yellowapple;
    private GameObject redapple;
    private GameObject powerup;
    public AppleLife_Yellow appleLife;
    public Platformer_EnemyDestroyPlayer enemyDestroyPlayer;
    public RedYellowAnimation redYellowAnimation;
    public KeyCage_Yellow keyYellow;
    void Awake() //Sets the current direction, grabs the character controller, calls the respawning function and finds the Red
    {          // and yellow apple
        movement.direction = transform.TransformDirection(Vector3.forward);
        controller = GetComponent(typeof (CharacterController)) as CharacterController;
        SpawnPoint();
        powerup = GameObject.FindWithTag("Powerup");
        yellowapple = GameObject.FindWithTag("Player2");
        redapple = GameObject.FindWithTag("Player");
        // The game always starts in the red form.
        yellowapple.SetActiveRecursively(false);
        redapple.SetActiveRecursively(true);
    }

    void Start()
    {
        // grab the components
        appleLife = GetComponent(typeof(AppleLife_Yellow)) as AppleLife_Yellow;
        enemyDestroyPlayer = GetComponent(typeof (Platformer_EnemyDestroyPlayer)) as Platformer_EnemyDestroyPlayer;
        redYellowAnimation = GetComponent(typeof (RedYellowAnimation)) as RedYellowAnimation;
        keyYellow = GetComponent(typeof (KeyCage_Yellow)) as KeyCage_Yellow;
    }
    
    public void SpawnPoint()
    {
        // stops the apple and moves it to the spawn point
        movement.verticalSpeed = 0;
        movement.speed = 0;
        transform.position = spawnPoint.position;
        
    }

    public IEnumerator FallToDeath()
    {     //If the player falls downwards, this class will destroy the levels boundaries
        gameMusic.active = false;
        Destroy(levelBounds);
        if (canPlayDeath == true) // The sound will only play once while game is in play
        {
            audio.clip = appleFalling;
            audio.Play();
            canPlayDeath = false;
        }
        canControl = false;
        // Turns the player to face the camera while it falls.
        transform.LookAt(Camera.main.transform);
        yield return new WaitForSeconds(1);
        // Sets life straight to zero one second after the fall starts.
        appleLife.currentLife = 0; //reduce the life count so it can trigger the other class to die
    }

    public void OnDeath()
    {
        appleLife.currentLife -= 1; // each time the player dies the lives will be incrementally taken down
        enemyDestroyPlayer.hitCount += 1; // each time the player dies the hit count is incremented
    }

    void UpdateSmoothedMovementDirection()
    {
        float h = cInput.GetAxisRaw("Horizontal");
        if (!canControl)
            h = 0;

        // Input below 0.1 is treated as no input.
        movement.isMoving = Mathf.Abs (h) > 0.1f;

        if (movement.isMoving)
            movement.direction = new Vector3(h, 0, 0);
        
        float smooth = movement.speedSmoothing * Time.deltaTime;

        // Input is clamped to magnitude 1, so half input (0.5) with walkSpeed 15 targets a speed
        // of 7.5.
        float walkSpeed = Mathf.Min(Mathf.Abs(h), 1.0f);
        walkSpeed *= movement.walkSpeed;
        
        float YellowSpeed = Mathf.Min(Mathf.Abs(h), 1.0f);
        YellowSpeed *= movement.yellowSpeed;
        //if the red apple is active then lerp between a set speed between the target movement speed and the walkspeed then, on the ground, set the 
        //the hangtime to 0
        if (redapple.active) 
        {
            // smooth is speedSmoothing × deltaTime, so 5 at 60 fps closes about 8% of the
            // remaining gap each frame.
            movement.speed = Mathf.Lerp(movement.speed, walkSpeed, smooth);
            if (controller.isGrounded) movement.hangTime = 0; 
        }
        //if the yellow apple is active then lerp between a frame's worth of the target movement speed and the speed time
        //of the yellow and, on the ground, set the hangtime to 0
        if (yellowapple.active)
        {
            movement.speed = Mathf.Lerp(movement.speed, YellowSpeed, smooth);
            if (controller.isGrounded) movement.hangTime = 0; 
        }
        if (controller.isGrounded)
            movement.hangTime = 0;
        else
            movement.hangTime += Time.deltaTime;
        //if the move is player's horizontal input then take the on air velocity and add the sign of the inputting direction
        // at a deltatime and multiply that by the inair control speed
        if (movement.isMoving)
        {     movement.inAirVelocity += new Vector3(Mathf.Sign(h), 0, 0) * Time.deltaTime * movement.inAirControlAcceleration; }
    }

    void FixedUpdate() //sets the z axis to 0
    {
        // Keeps the player on the z = 0 plane.
        Vector3 position = transform.position;
        position.z = 0;
        transform.position = position;
    }

    void ApplyJumping() //if the player inputs the jump button apply a vertical jump speed at the set jump height by the calculate jump vertical
    {                  // speed function
        // Blocks a new ground jump until repeatTime seconds have passed since the last one
        // started.
        if (jump.lastTime + jump.repeatTime > Time.time) return;
        if (controller.isGrounded) 
            if (jump.enabled && Time.time < jump.lastButtonTime + jump.timeout)
            {
                movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.height);
                movement.inAirVelocity = Vector3.zero;
                {SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);}
            }
    }

    void ApplyGravity() //if the player is in the air then incrementally increase the veritcal speed value if the player is not in the air set
    {                  // the vertical speed to minus gravity comma time/deltatome if the vertical speed is less than the max fallspeed then
                      // use the max fallspeed property
        bool jumpButton = cInput.GetButton("Jump");
        if (!canControl) 
            jumpButton = false;
        
        if (jump.jumping && !jump.reachedApex && movement.verticalSpeed <= 0) //max height state
        {
            jump.reachedApex = true;
            SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
        }

        // A double jump is armed either by releasing jump while in a normal jump, or by walking
        // off a ledge and falling faster than 12 units per second.
        if ((jump.jumping && cInput.GetButtonUp("Jump") && !jump.doubleJumping) || (!controller.isGrounded && !jump.jumping && !jump.doubleJumping && movement.verticalSpeed < -12))
        {
            jump.canDoubleJump = true;
        } //double jump state when the player has the jump button released and doesnt double jump if the player is in the air and is not jumping
    //and hasnt double jumped yet and is falling faster than -12 in the vertical speed
        if (jump.canDoubleJump && jumpButton && cInput.GetButtonDown("Jump") && !IsTouchingCeiling()) //the callbacks and sound that will play depending
        { //on which apple is active when the player double jumps
            jump.doubleJumping = true;
            movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.doubleJumpHeight);
            jump.canDoubleJump = false;
            if (redapple.active)
            {
                audio.PlayOneShot(doubleJumpSound);
            }
            else
                audio.PlayOneShot(yellowDoubleJump);

        }

        if (controller.isGrounded)
        {
            // Keeps a small downward speed while grounded so the controller stays pressed onto the
            // floor and isGrounded stays true. At gravity 60 and 60 fps this is -1 unit per
            // second.
            movement.verticalSpeed = -movement.gravity * Time.deltaTime;
            jump.canDoubleJump = false;
            canAlwaysDoubleJump = false;

            }
        else
        {
            movement.verticalSpeed -= movement.gravity * Time.deltaTime;
        }

        // Caps only the downward speed; upward speed is not limited.
        movement.verticalSpeed = Mathf.Max(movement.verticalSpeed, -movement.maxFallSpeed);
    }
    
    float CalculateJumpVerticalSpeed (float targetJumpHeight) //the math equation to add ver speed
    {
        // From v² = 2gh. For height 5 and gravity 60 this gives sqrt(600), about 24.5 units per
        // second; the jump pad's height of 40 gives about 69.3.
        return Mathf.Sqrt(2 * targetJumpHeight * movement.gravity);
    }
    
    public void DidJump() //when the player jumps depending on which apple is active the sound that the player will play
    {                    //based on the jump sound property 
        
        jump.jumping = true;
        jump.reachedApex = false;
        jump.lastTime = Time.time;
        jump.lastStartHeight = transform.position.y;
        // A value far in the past consumes the buffered press so it cannot start another jump.
        jump.lastButtonTime = -10;
        // A pan level of 0 plays the sound as 2D, so it is not affected by distance.
        audio.panLevel = 0;
        if (redapple.active)
        
            audio.PlayOneShot(jumpSound);
        
        else
        {
            audio.PlayOneShot(yellowJump);
            // The volume stays at 0.4 for all later clips played on this source.
            audio.volume = 0.4f;
        }

    }
    
    public new void DidSuperJump ()
    {
        jump.jumping = true;
        jump.reachedApex = false;
        jump.lastTime = Time.time;
        jump.lastStartHeight = transform.position.y;
        jump.lastButtonTime = -10;
        // Unlike DidJump, a super jump leaves a double jump available straight away.
        jump.canDoubleJump = true;
        
        
    }
    void Update() 
    {
        // Runs every frame while yellow is active; nothing here switches these flags back to red.
        if (yellowapple.active) //if the yellow is active then change the values of all of these classes since they're attached to the red
        {                      //apple currently
         
            enemyDestroyPlayer.red = false;
            enemyDestroyPlayer.yellow = true;
            appleLife.red = false;
            appleLife.yellow = true;
            redYellowAnimation.red = false;
            redYellowAnimation.yellow = true;
            keyYellow.yellow = true;
            keyYellow.red = false;
            
        }
        
        // Handle input
        if (cInput.GetButtonDown("Jump") && canControl)
        {
            jump.lastButtonTime = Time.time;
        }
        
        UpdateSmoothedMovementDirection();
        
        // Gravity must run before jumping: on the ground ApplyGravity resets verticalSpeed, and
        // ApplyJumping then overwrites it with the jump speed in the same frame.
        ApplyGravity();
        
        ApplyJumping();
    
        // Moving platform support
        if (activePlatform != null)
        {
            // Moves the player by however far the stored contact point moved with the platform
            // since the last frame.
            var newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
            var moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
            if (moveDistance != Vector3.zero)
                transform.position = transform.position + moveDistance;
            lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
        } else
        {
            lastPlatformVelocity = Vector3.zero;
        }
        
        // Cleared before Move, because OnControllerColliderHit runs during controller.Move and
        // sets it again only while the player is standing on something.
        activePlatform = null;

    
        Vector3 oldPosition = transform.position;
        Vector3 currentMovementOffset = movement.direction * movement.speed + new Vector3(0, movement.verticalSpeed, 0) + movement.inAirVelocity;
                
        currentMovementOffset *= Time.deltaTime;
        movement.collisionFlags = controller.Move(currentMovementOffset);
        
        // oldPosition is taken after the platform shift, so this velocity holds only the player's
        // own movement after collisions.
        movement.velocity = (transform.position - oldPosition) / Time.deltaTime;

        
        // Stores the contact point in the platform's local space so next frame's platform movement
        // can be measured.
        if (activePlatform != null)
        {
            activeGlobalPlatformPoint = transform.position;
            activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
        }

        if (movement.direction.sqrMagnitude > 0.01f)
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(movement.direction), Time.deltaTime * movement.rotationSmoothing);
        
        if (controller.isGrounded)
        {
            var airVelocity = movement.inAirVelocity;
            movement.inAirVelocity = Vector3.zero;
            if (jump.jumping || (jump.doubleJumping))      //when the player was jumping or double jumping play the sound when the player
            {                                              //hits the ground
                    audio.PlayOneShot(hitGround);
                    jump.jumping = false;
                    jump.doubleJumping = false;
                    jump.canDoubleJump = false;
                    SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);

                var localDirection = movement.direction * movement.speed + airVelocity;
                if (localDirection.sqrMagnitude > 0.01f)
                    movement.direction = localDirection.normalized;
            }    
        }
    }

    

    
    public void SuperJump (float height)
    {
        movement.verticalSpeed = CalculateJumpVerticalSpeed(height);
        movement.collisionFlags = CollisionFlags.None;
        SendMessage("DidSuperJump", SendMessageOptions.DontRequireReceiver);
        jump.canDoubleJump = true;
    }

    public void SuperJump(float height, Vector3 jumpVelocity)
    {
        movement.verticalSpeed = CalculateJumpVerticalSpeed(height);
        movement.inAirVelocity = jumpVelocity;
        jump.canDoubleJump = true;
        movement.collisionFlags = CollisionFlags.None;
        SendMessage("DidSuperJump", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Returns IEnumerator, so Unity runs it as a coroutine. Code before the first yield runs
    /// during Move, but after a Finish hit the rest of the method runs two seconds later.
    /// </summary>
    IEnumerator OnControllerColliderHit(ControllerColliderHit hit) 
    { 
        //when the player hits the game in the collider and the object tag is Finish then make the red apple stop moving and start ignoring
        //collision and disables the animations
        if (hit.gameObject.tag == "Finish") 
        {
            // Stops further hits with this object during the two-second wait.
            Physics.IgnoreCollision (hit.collider, collider);    
            yield return new WaitForSeconds(2); 
            redYellowAnimation.enabled = false;
            enabled = false; 
        }        
               
               if (hit.gameObject == powerup) //handles switching to the yellow apple from the red apple when the power up is hit
                {
                    var cameraScrolling = Camera.main.GetComponent(typeof(YellowCameraScrolling)) as YellowCameraScrolling;
                    cameraScrolling.GetComponent<YellowCameraScrolling>().distance = 40;
                    audio.PlayOneShot(speedBoost);
                    redapple.SetActiveRecursively(false);
                    // The power-up is disabled after the swap so it cannot be hit a second time.
                    yellowapple.SetActiveRecursively(true);
                    powerup.SetActiveRecursively(false);
                    gameMusic.audio.clip = yellowSong;
                    gameMusic.audio.Play();
                    gameMusic.audio.volume = 0.4f;                
                    
                }
        
        
        
        // Hits while moving upward, such as ceilings, never set a platform, push a block, or
        // change jump height or boost.
        if (hit.moveDirection.y > 0.01f) 
            yield break;
        
        // Only contacts made while moving down onto a surface facing up become the active
        // platform.
        if (hit.moveDirection.y < -0.9f && hit.normal.y > 0.9f)
            activePlatform = hit.collider.transform;
        
        if (hit.gameObject.tag == "iceblock") // handles the icecube collision 
        {
            Rigidbody body = hit.collider.attachedRigidbody;
	        if (body == null || body.isKinematic)
	            yield break;
	            
	        // Converts the block's layer into a single bit to test against pushLayers.
	        int bodyLayerMask = 1 << body.gameObject.layer;
	        if ((bodyLayerMask & pushLayers.value) == 0)
	            yield break;
	            
	        // A block the player is standing on top of is not pushed.
	        if (hit.moveDirection.y < -0.3f)
	            yield break;
	            
	        Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
	        body.velocity = pushDir * LightpushPower;
            
            
        }
        if (hit.gameObject.tag == "jumpPad") //handles the jumppad collision
        {
       
            // The pad height only lasts until the next hit on anything else, which resets it to 5.
            jump.height = 40;
            
            
        }
        
        else jump.height = 5; //handles to set the jump speed back to it's default state when the red apple collides with anything else
        
        // currentBoostSpeed grows by one frame time on each boost contact until it reaches
        // maxBoostSpeed.
        if (hit.gameObject.tag == "boost" && movement.currentBoostSpeed < movement.maxBoostSpeed) //handles the boost collision
        {
            movement.currentBoostSpeed += Time.deltaTime;
            movement.speed = 120;
            audio.PlayOneShot(speedBoost);
        }
        // Once the boost limit is reached, a boost pad sets speed to 40 instead of 120.
        if (hit.gameObject.tag == "boost" && movement.currentBoostSpeed >= movement.maxBoostSpeed) //handles the boost pad once its boost is used up
        {
            movement.speed = 40;
        }
    }
 
    float GetSpeed () {
        return movement.speed;
    }
    
    Vector3 GetVelocity () {
        return movement.velocity;
    }
    
    public bool IsMoving ()  {
        return movement.isMoving;
    }
    
    bool IsJumping () {
        return jump.jumping;
    }
    
    bool IsTouchingCeiling() {
        // Uses the flags from the most recent Move.
        return (movement.collisionFlags & CollisionFlags.CollidedAbove) != 0;
    }
    
    Vector3 GetDirection () {
        return movement.direction;
    }
    
    float GetHangTime () {
        return movement.hangTime;
    }
    
    void Reset () {
        tag = "Player";
    }

    public void  SetControllable ( bool controllable   ){
        canControl = controllable;
    }
    /// <summary>
    /// Block velocity is the horizontal hit direction times this value.
    /// </summary>
    public float LightpushPower = 5;
    /// <summary>
    /// -1 sets every bit, so blocks on any layer can be pushed.
    /// </summary>
    public LayerMask pushLayers=-1;
}
