/*
 * Moves a character through a CharacterController on a plane. Each frame Update records jump
 * presses, then runs UpdateSmoothedMovementDirection, ApplyGravity and ApplyJumping in that order.
 * It then carries the character along any platform it stood on and moves it by horizontal speed,
 * vertical speed and in-air velocity. All methods share jump and fly state through the movement
 * and jump objects, and ApplyJumping reaches DidJump through SendMessage. Two tagged objects act
 * as forms: touching the powerup object switches from the "Player" object to the "Player2" object,
 * which allows timed flying that "blood" pickups refill.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
[Serializable]
public class VampireController : MonoBehaviour
{
    public Transform spawnPoint;
    public bool canControl = true;
    public AudioClip jumpSound;
    public AudioClip doubleJumpSound;
    public AudioClip vampireJumpSound;
    public AudioClip vampireDoubleJump;
    public AudioClip mustHaveBlood;
    public AudioClip drinkBlood;
    public AudioClip hitGround;
    public AudioClip powerupBoost;
    public AudioClip vampireSong;
    public GameObject gameMusic;
    public bool canPlaySound = true;
    public AudioClip appleFalling;
    public bool canPlayDeath = true;
    public GameObject levelBounds;
    private bool canAlwaysDoubleJump;
    public VampireControllerMovement movement;
    public VampireControllerJumping jump;
    private CharacterController controller;
    /// <summary>
    /// Set only from OnControllerColliderHit during Move. The local and global points record where
    /// the character stood on it, so the next frame can apply the platform's own motion.
    /// </summary>
    private Transform activePlatform;
    private Vector3 activeLocalPlatformPoint;
    private Vector3 activeGlobalPlatformPoint;
    private Vector3 lastPlatformVelocity;
    /// <summary>
    /// The two form objects found by tag. Which one is active chooses the jump sounds and whether
    /// flying is possible.
    /// </summary>
    private GameObject vampireapple;
    private GameObject redapple;
    private GameObject powerup;
    public EnemyDestroyPlayer_Vampire enemyDestroyPlayer;
    public RedVampireAnimation redVampireAnimation;
	public AppleLife_Vampire appleLife;
	public KeyCage_Vampire keyVampire;
	
    /// <summary>
    /// FindWithTag only returns active objects, so both tagged objects must be active when Awake
    /// runs. The character always starts in the "Player" form with "Player2" switched off.
    /// </summary>
    public virtual void Awake()
    {
        movement.direction = transform.TransformDirection(Vector3.forward);
        controller = (CharacterController)GetComponent(typeof(CharacterController));
        SpawnPoint();
        vampireapple = GameObject.FindWithTag("Player2");
        redapple = GameObject.FindWithTag("Player");
        vampireapple.SetActiveRecursively(false);
        redapple.SetActiveRecursively(true);
        powerup = GameObject.FindWithTag("Powerup");
    }
    /// <summary>
    /// Caches sibling components; Update writes the form flags into them every frame.
    /// </summary>
    public virtual void Start()
    {
        enemyDestroyPlayer = (EnemyDestroyPlayer_Vampire)GetComponent(typeof(EnemyDestroyPlayer_Vampire));
        redVampireAnimation = (RedVampireAnimation)GetComponent(typeof(RedVampireAnimation));
        appleLife = (AppleLife_Vampire)GetComponent(typeof(AppleLife_Vampire));
		keyVampire = (KeyCage_Vampire)GetComponent(typeof(KeyCage_Vampire));
    }
    /// <summary>
    /// Zeroes both speeds so no momentum carries onto the spawn point.
    /// </summary>
    public virtual void SpawnPoint()
    {
        movement.verticalSpeed = 0;
        movement.speed = 0;
        transform.position = spawnPoint.position;
    }
    /// <summary>
    /// Runs as a coroutine. It stops the music, removes the level bounds and disables control. The
    /// falling clip plays only while canPlayDeath is still true. One second after the character
    /// turns toward the camera, life is set to zero.
    /// </summary>
    public virtual System.Collections.IEnumerator FallToDeath()
    {
        gameMusic.active = false;
        Destroy(levelBounds);
        if (canPlayDeath == true)
        {
            audio.clip = appleFalling;
            audio.Play();
            canPlayDeath = false;
        }
        canControl = false;
        transform.LookAt(Camera.main.transform);
        yield return new WaitForSeconds(1);
        ((AppleLife_Vampire)GetComponent(typeof(AppleLife_Vampire))).currentLife = 0;
    }
    /// <summary>
    /// Each call takes one life and adds one hit on the sibling components.
    /// </summary>
    public virtual void OnDeath()
    {
        ((AppleLife_Vampire)GetComponent(typeof(AppleLife_Vampire))).currentLife -= 1;
        ((EnemyDestroyPlayer_Vampire)GetComponent(typeof(EnemyDestroyPlayer_Vampire))).hitCount += 1;
    }

    /// <summary>
    /// Facing changes only while |h| &gt; 0.1, so the last direction is kept when input stops.
    /// </summary>
    public virtual void UpdateSmoothedMovementDirection()
    {
        float h = cInput.GetAxisRaw("Horizontal");
        if (canControl == false)
        {
            h = 0;
        }
        movement.isMoving = System.Math.Abs(h) > 0.1f;
        if (movement.isMoving)
            movement.direction = new Vector3(h, 0, 0);
        // Speed eases toward its target. For example, speedSmoothing 10 and deltaTime 0.02 give
        // 0.2, so speed covers 20% of the remaining gap each frame.
        float curSmooth = movement.speedSmoothing * Time.deltaTime;
        // Input magnitude is capped at 1 and then scaled. For example, h = -0.5 with walkSpeed 6
        // gives a target of 3; the sign comes from direction.
        float targetSpeed = Mathf.Min(System.Math.Abs(h), 1.0f);
        targetSpeed *= movement.walkSpeed;
        movement.speed = Mathf.Lerp(movement.speed, targetSpeed, curSmooth);
        if (controller.isGrounded)
            movement.hangTime = 0;
        else
            movement.hangTime += Time.deltaTime;
        // The sideways push keeps accumulating; Update zeroes it only once the controller is
        // grounded after Move.
        if (movement.isMoving)
            movement.inAirVelocity += new Vector3(Mathf.Sign(h), 0, 0) * Time.deltaTime * movement.inAirControlAcceleration;
    }
    /// <summary>
    /// Pins z to 0 so collisions can never push the character off the play plane.
    /// </summary>
    public virtual void FixedUpdate()
    {
        Vector3 position = transform.position;
        position.z = 0;
        transform.position = position;
    }
    /// <summary>
    /// No new jump is allowed until repeatTime has passed since the last one.
    /// </summary>
    public virtual void ApplyJumping()
    {
        if (jump.lastTime + jump.repeatTime > Time.time)
        {
            return;
        }
        //all the stuff below detects if the character can jump and lets it okay?
        if (controller.isGrounded && jump.enabled && Time.time < jump.lastButtonTime + jump.timeout)
        {
            movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.height);
            // The jump inherits the velocity of the platform it left.
            movement.inAirVelocity = lastPlatformVelocity;
            SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
        }
    }
    public virtual void ApplyGravity()
    {
        bool tryJumping = cInput.GetButton("Jump");
        if (canControl == false)
        {
            tryJumping = false;
        }
        if (jump.jumping && !jump.reachedApex && movement.verticalSpeed <= 0.0f)
        {
            jump.reachedApex = true;
            SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
        }
        // The double jump is armed when Jump is released during the first jump, or when falling
        // faster than 12 without jumping, as when walking off a ledge.
        bool jumpReleased = jump.jumping && cInput.GetButtonUp("Jump") && jump.doubleJumping == false;
        bool fellOffLedge = !controller.isGrounded && jump.jumping == false && jump.doubleJumping == false && movement.verticalSpeed < -12f;
        if (jumpReleased || fellOffLedge)
            jump.canDoubleJump = true;
        // Needs a fresh press this frame and no ceiling contact from the last Move.
        if (jump.canDoubleJump && tryJumping && cInput.GetButtonDown("Jump") && !IsTouchingCeiling())
        {
            jump.doubleJumping = true;
            if (redapple.active == true)
            {
                audio.PlayOneShot(doubleJumpSound);
            }
            else
            {
                audio.PlayOneShot(vampireDoubleJump);
            }
            movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.doubleJumpHeight);
            jump.canDoubleJump = false;
        }
        if (vampireapple.active == true)
        {
            // && binds tighter than ||, so the fall-speed check belongs only to the last group.
            bool canStartFlying = (jump.jumping && !jump.flying) || (jump.doubleJumping && cInput.GetButtonUp("Jump") && !jump.flying) || (!controller.isGrounded && !jump.doubleJumping && !jump.flying) && movement.verticalSpeed < -12f;
            if (canStartFlying)
                jump.canFly = true;
            movement.rotationSmoothing = 10;
            movement.inAirControlAcceleration = 5;
            // While Jump is held, vertical speed is reset each frame to the speed that reaches
            // flyingSpeed height, which gives a steady climb.
            if (jump.canFly && tryJumping && !IsTouchingCeiling())
            {
                jump.flying = true;
                movement.isMoving = true;
                movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.flyingSpeed);
                jump.canFly = false;
            }
        }
        // currentFlyTime counts for as long as flying is set, held or not. For example, with
        // maxFlyTime 3 the character can no longer climb after three seconds until it lands or
        // drinks blood.
        if (jump.flying && jump.currentFlyTime < jump.maxFlyTime)
        {
            jump.canFly = true;
            jump.currentFlyTime += Time.deltaTime;
        }
        if (jump.flying && jump.currentFlyTime >= jump.maxFlyTime)
        {
            jump.canFly = false;
            // The warning clip plays at most once per airborne spell; landing resets canPlaySound.
            if (audio.isPlaying == false && canPlaySound == true)
            {
                audio.clip = mustHaveBlood;
                audio.Play();
                canPlaySound = false;
            }
        }
        if (controller.isGrounded)
        {
            jump.currentFlyTime = 0;
        }
        // A small downward speed while grounded keeps the CharacterController pressed into the
        // floor, so isGrounded stays true.
        if (controller.isGrounded)
            movement.verticalSpeed = -movement.gravity * Time.deltaTime;
        else
            movement.verticalSpeed -= movement.gravity * Time.deltaTime;
        movement.verticalSpeed = Mathf.Max(movement.verticalSpeed, -movement.maxFallSpeed);
    }
    /// <summary>
    /// Uses v = sqrt(2gh). For example, height 5 and gravity 20 give sqrt(200) ≈ 14.14.
    /// </summary>
    public virtual float CalculateJumpVerticalSpeed(float targetJumpHeight)
    {
        return Mathf.Sqrt(2 * targetJumpHeight * movement.gravity);
    }
    /// <summary>
    /// Reached through SendMessage from ApplyJumping. It stamps lastTime for repeatTime and
    /// lastStartHeight.
    /// </summary>
    public virtual void DidJump()
    {
        if (vampireapple.active == true)
        {
            audio.PlayOneShot(vampireJumpSound);
        }
        if (redapple.active == true)
        {
            audio.PlayOneShot(jumpSound);
        }
        jump.jumping = true;
        jump.reachedApex = false;
        jump.lastTime = Time.time;
        jump.lastStartHeight = transform.position.y;
        jump.lastButtonTime = -10;
    }
    /// <summary>
    /// Same bookkeeping as DidJump, but with no sound and with the double jump armed immediately.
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
        // Only switches the siblings to the vampire form; nothing here switches them back.
        if (vampireapple.active == true)
        {
            enemyDestroyPlayer.red = false;
            enemyDestroyPlayer.vampire = true;
			appleLife.red = false;
			appleLife.vampire = true;
            redVampireAnimation.red = false;
            redVampireAnimation.vampire = true;
			keyVampire.red = false;
			keyVampire.vampire = true;
        }
        // Buffers the press time so ApplyJumping can accept it within the timeout.
        if (cInput.GetButtonDown("Jump") && canControl == true)
        {
            jump.lastButtonTime = Time.time;
        }
        UpdateSmoothedMovementDirection();
        ApplyGravity();
        ApplyJumping();
        // Moves the character by the platform's displacement since last frame. For example, 0.1
        // units in 0.02 s gives a platform velocity of 5 units/s.
        if (activePlatform != null)
        {
            var newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
            var moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
            transform.position = transform.position + moveDistance;
            lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
        }
        else
        {
            lastPlatformVelocity = Vector3.zero;
        }
        // Cleared before Move, so only a downward hit during this Move sets it again.
        activePlatform = null;
        Vector3 lastPosition = transform.position;
        Vector3 currentMovementOffset = movement.direction * movement.speed + new Vector3(0, movement.verticalSpeed, 0) + movement.inAirVelocity;
        currentMovementOffset *= Time.deltaTime;
        movement.collisionFlags = controller.Move(currentMovementOffset);
        // Measured from the real displacement, so this velocity reflects collisions rather than
        // the requested offset.
        movement.velocity = (transform.position - lastPosition) / Time.deltaTime;
        if (activePlatform != null)
        {
            activeGlobalPlatformPoint = transform.position;
            activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
        }
        if (movement.direction.sqrMagnitude > 0.01f)
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(movement.direction), Time.deltaTime * movement.rotationSmoothing);
        if (controller.isGrounded)
        {
            canPlaySound = true;
            Vector3 airVelocity = movement.inAirVelocity;
            movement.inAirVelocity = Vector3.zero;
            // Landing clears the jump and fly flags. The new facing comes from ground movement
            // plus the air velocity saved before zeroing.
            if (jump.jumping || jump.doubleJumping || jump.flying)
            {
                audio.PlayOneShot(hitGround);
                jump.jumping = false;
                jump.doubleJumping = false;
                jump.canDoubleJump = false;
                jump.flying = false;
                jump.canFly = false;
                canAlwaysDoubleJump = false;
                SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
                Vector3 jumpDirection = movement.direction * movement.speed + airVelocity;
                if (jumpDirection.sqrMagnitude > 0.01f)
                    movement.direction = jumpDirection.normalized;
            }
        }
    }
    /// <summary>
    /// Launches from outside. Clearing collisionFlags removes a stale ceiling contact that would
    /// block the armed double jump.
    /// </summary>
    public virtual void SuperJump(float height)
    {
        movement.verticalSpeed = CalculateJumpVerticalSpeed(height);
        movement.collisionFlags = 0;
        DidSuperJump();
        jump.canDoubleJump = true;
    }
    /// <summary>
    /// Like the other overload, but it replaces inAirVelocity with the given launch velocity.
    /// </summary>
    public virtual void SuperJump(float height, Vector3 jumpVelocity)
    {
        movement.verticalSpeed = CalculateJumpVerticalSpeed(height);
        movement.inAirVelocity = jumpVelocity;
        movement.collisionFlags = 0;
        DidSuperJump();
        jump.canDoubleJump = true;
    }
    public virtual System.Collections.IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
    {
        // The finish object stops colliding. Two seconds later, animation and this controller are
        // disabled.
        if (hit.gameObject.tag == "Finish")
        {
            Physics.IgnoreCollision(hit.collider, collider);
            yield return new WaitForSeconds(2);
            redVampireAnimation.enabled = false;
            this.enabled = false;
        }
        // The powerup switches to the vampire form, changes the music and volumes, and pulls the
        // camera back.
        if (hit.gameObject == powerup)
        {
            audio.PlayOneShot(powerupBoost);
            redapple.SetActiveRecursively(false);
            vampireapple.SetActiveRecursively(true);
            powerup.SetActiveRecursively(false);
            gameMusic.audio.clip = vampireSong;
            gameMusic.audio.Play();
            gameMusic.audio.volume = 0.8f;
            audio.volume = 0.5f;
            ((CameraScrolling)Camera.main.GetComponent(typeof(CameraScrolling))).distance = 25;
        }
        // Counts as standing on a platform only when moving down into a surface whose normal
        // points nearly straight up.
        if (hit.moveDirection.y < -0.9f)
        {
            if (hit.normal.y > 0.9f)
            {
                activePlatform = hit.collider.transform;
            }
        }
        // Blood refills the whole fly timer and triggers the gulp animation.
        if (hit.gameObject.tag == "blood")
        {
            audio.PlayOneShot(drinkBlood);
            Destroy(hit.gameObject);
            jump.currentFlyTime = 0;
            ((RedVampireAnimation)GetComponent(typeof(RedVampireAnimation))).bloodGulp = true;
        }
        // Every hit sets the jump height, so touching any other collider brings it back from 40 to
        // 5.
        if (hit.gameObject.tag == "jumpPad")
        {
            jump.height = 40;
        }
        else
        {
            jump.height = 5;
        }
    }
    public virtual float GetSpeed()
    {
        return movement.speed;
    }
    public virtual Vector3 GetVelocity()
    {
        return movement.velocity;
    }

    public virtual bool IsMoving()
    {
        return movement.isMoving;
    }

    public virtual bool IsJumping()
    {
        return jump.jumping;
    }

    /// <summary>
    /// Reflects only the most recent Move.
    /// </summary>
    public virtual bool IsTouchingCeiling()
    {
        return (movement.collisionFlags & CollisionFlags.CollidedAbove) != 0;
    }

    public virtual Vector3 GetDirection()
    {
        return movement.direction;
    }

    public virtual float GetHangTime()
    {
        return movement.hangTime;
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset.
    /// </summary>
    public virtual void Reset()
    {
        gameObject.tag = "Player";
    }
    public virtual void SetControllable(bool controllable)
    {
        canControl = controllable;
    }

}
