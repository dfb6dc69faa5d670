using System.Collections;

using UnityEngine;

[System.Serializable]
public class HandDeathTrigger_Pink : MonoBehaviour
{
    public float jumpHeight;
    public object controller;
    public Transform handStarParticles;
    public GameObject hand;
    public AudioClip enemyPop;
    public AudioClip enemyHit;
    private bool dying;
    public HandDeathTrigger_Pink()
    {
        jumpHeight = 5f;
    }

    public virtual IEnumerator OnTriggerEnter(Collider col)
    {
        // The bounce happens only when the hero carries this controller; the hand dies either way
        // once the tag matches.
        PinkController pinkController = (PinkController)col.GetComponent(typeof(PinkController));
        if (col.CompareTag("Parent") && !dying)
        {
            dying = true;
            if (pinkController != null)
            {
                // Played 5 units in front of the camera so the volume does not depend on where the
                // enemy is.
                AudioSource.PlayClipAtPoint(enemyHit, Camera.main.transform.position + new Vector3(0, 0, 5));
                pinkController.SuperJump(jumpHeight);
            }
            ((HandPatrol)hand.GetComponent(typeof(HandPatrol))).enabled = false;
            hand.animation.Play("HandDeath");
            ((EnemyDestroyPlayer_Pink)col.GetComponent(typeof(EnemyDestroyPlayer_Pink))).enabled = false;
            yield return new WaitForSeconds(1);
            AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
            Instantiate(handStarParticles, hand.transform.position, handStarParticles.transform.rotation);
            Destroy(hand);
            ((EnemyDestroyPlayer_Pink)col.GetComponent(typeof(EnemyDestroyPlayer_Pink))).enabled = true;
        }
    }
}

[System.Serializable]
public class HandDeathTrigger_Vampire : MonoBehaviour
{
    public float jumpHeight;
    public object controller;
    public Transform handStarParticles;
    public GameObject hand;
    public AudioClip enemyPop;
    public AudioClip enemyHit;
    private bool dying;
    public HandDeathTrigger_Vampire()
    {
        jumpHeight = 5f;
    }

    public virtual IEnumerator OnTriggerEnter(Collider col)
    {
        VampireController vampireController = (VampireController)col.GetComponent(typeof(VampireController));
        if (col.CompareTag("Parent") && !dying)
        {
            dying = true;
            if (vampireController != null)
            {
                AudioSource.PlayClipAtPoint(enemyHit, Camera.main.transform.position + new Vector3(0, 0, 5));
                vampireController.SuperJump(jumpHeight);
            }
            ((HandPatrol)hand.GetComponent(typeof(HandPatrol))).enabled = false;
            hand.animation.Play("HandDeath");
            ((EnemyDestroyPlayer_Vampire)col.GetComponent(typeof(EnemyDestroyPlayer_Vampire))).enabled = false;
            yield return new WaitForSeconds(1);
            AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
            Instantiate(handStarParticles, hand.transform.position, handStarParticles.transform.rotation);
            Destroy(hand);
            ((EnemyDestroyPlayer_Vampire)col.GetComponent(typeof(EnemyDestroyPlayer_Vampire))).enabled = true;
        }
    }
}

[System.Serializable]
public class HandPatrol : MonoBehaviour
{
    public Transform[] pathpoint;
    public int currentPathPoint;
    public float speed;
    public bool loop;
    public Transform player;
    private GameObject apple;
    private Quaternion enemyRotate;
    public float rotateSpeed;
    public AudioClip handLaugh;
    public bool canPlaySound;
    public HandPatrol()
    {
        speed = 25;
        loop = true;
        rotateSpeed = 300;
        canPlaySound = true;
    }

    public virtual void Awake()
    {
        // Slot 0 is overwritten with the hand's own transform, so looping returns to the spawn
        // point; pathpoint needs at least one entry or this throws.
        pathpoint[0] = transform;
        apple = GameObject.FindWithTag("Parent");
    }

    public virtual void Update()
    {
        // Starts a new Patrol coroutine on every frame, so several can run at once; a run that
        // waits only restores canPlaySound or speed afterwards, so no run writes
        // rigidbody.velocity with values read before a wait.
        StartCoroutine_Auto(Patrol());
    }

    public virtual IEnumerator Patrol()
    {
        Vector3 velocity = Vector3.zero;
        if (!audio.isPlaying && canPlaySound)
        {
            audio.clip = handLaugh;
            audio.Play();
            canPlaySound = false;
            // This run makes no movement step; canPlaySound stays false for 3 seconds, so other
            // runs skip the laugh and keep patrolling meanwhile.
            yield return new WaitForSeconds(3);
            canPlaySound = true;
            yield break;
        }
        if (currentPathPoint < pathpoint.Length)
        {
            Vector3 wayPoint = pathpoint[currentPathPoint].position;
            Vector3 wayPointDirection = wayPoint - transform.position;
            wayPointDirection.y = 0;
            // Starts from the current velocity so that falling and knock-back persist while the
            // hand is turning.
            velocity = rigidbody.velocity;
            // The waypoint counts as reached within 1 unit, measured flat because y is zeroed, so
            // height differences never stop arrival.
            if (wayPointDirection.magnitude < 1)
            {
                currentPathPoint = currentPathPoint + 1;
                float distance = Vector3.Distance(transform.position, wayPoint);
                // The distance here includes y, so the one-second pause happens only when the hand
                // is also within 1 unit vertically.
                if (distance < 1)
                {
                    speed = 0.1f;
                    yield return new WaitForSeconds(1);
                    speed = 25;
                    yield break;
                }
            }
            float targetAngle = Vector3.Angle(wayPointDirection, transform.forward);
            // The hand turns in place until it faces within 2 degrees of the waypoint; it gets
            // forward velocity only after that, which keeps it from drifting sideways.
            if (targetAngle > 2f)
            {
                // FromToRotation from world forward gives an absolute heading, so RotateTowards
                // turns at most rotateSpeed degrees per second, 300 by default.
                enemyRotate = Quaternion.FromToRotation(Vector3.forward, wayPointDirection);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed * Time.deltaTime);
            }
            else
            {
                velocity = wayPointDirection.normalized * speed;
            }
        }
        else
        {
            if (loop)
            {
                currentPathPoint = 0;
            }
            else
            {
                velocity = Vector3.zero;
            }
        }
        rigidbody.velocity = velocity;
    }
}

[System.Serializable]
public class HauntedWindow : MonoBehaviour
{
    public GameObject hauntedWindow;
    public Camera camera1;
    public Camera camera2;
    public AudioClip glassBreak;
    public Transform windowGlassExplosion;
    private GameObject animatedPrivalin;
    public Transform windowGlassPosition;
    public HauntedWindow()
    {
    }
}

[System.Serializable]
public class IceBlockCameraSwitch : MonoBehaviour
{
    public IceBlockCameraSwitch()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Parent")
        {
            ((CameraScrolling)Camera.main.GetComponent(typeof(CameraScrolling))).distance = 30;
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.tag == "Parent")
        {
            ((CameraScrolling)Camera.main.GetComponent(typeof(CameraScrolling))).distance = 15;
        }
    }
}

[System.Serializable]
public class IceBlockDrop : MonoBehaviour
{
    public Camera camera1;
    public Camera camera3;
    public GameObject platform;
    public Transform explosion;
    public AudioClip bling;
    private GameObject apple;
    public IceBlockDrop()
    {
    }

    public virtual void Awake()
    {
        apple = GameObject.FindWithTag("Parent");
    }
}

[System.Serializable]
public class IceDropManager : MonoBehaviour
{
    public IceDropManager()
    {
    }

    public virtual IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.gameObject.tag == "Danger")
        {
            ((IceShake)hit.gameObject.GetComponent(typeof(IceShake))).enabled = true;
            // The block shakes for one second, then falls under gravity. It is deactivated 10
            // seconds later instead of destroyed, so references to it stay valid.
            yield return new WaitForSeconds(1);
            hit.rigidbody.useGravity = true;
            ((IceShake)hit.gameObject.GetComponent(typeof(IceShake))).enabled = false;
            yield return new WaitForSeconds(10);
            hit.gameObject.SetActiveRecursively(false);
        }
    }
}

[System.Serializable]
public class IceShake : MonoBehaviour
{
    public Vector3 targetA;
    public Vector3 targetB;
    public float platformMoveSpeed;
    public bool isVertical;
    public float platPos;
    public IceShake()
    {
        platformMoveSpeed = 0.1f;
        isVertical = true;
    }

    public virtual void Start()
    {
        gameObject.layer = 16;
        // Adds a random offset so blocks placed next to each other shake out of phase.
        platformMoveSpeed += Random.Range(0.01f, 0.2f);
        targetA = transform.position;
        targetB = transform.position;
        if (isVertical)
        {
            // Vertical shake spans 0.2 units in total, and horizontal shake spans 8.
            targetA.y = transform.position.y + 0.1f;
            targetB.y = transform.position.y - 0.1f;
        }
        else
        {
            targetA.x = transform.position.x + 4;
            targetB.x = transform.position.x - 4;
        }
    }

    public virtual void FixedUpdate()
    {
        // Cosine mapped into 0..1; for example, at speed 0.2 a full swing between targetA and
        // targetB takes 5 seconds.
        platPos = Mathf.Cos(Time.time * platformMoveSpeed * 2 * Mathf.PI) * 0.5f + 0.5f;
        transform.position = targetA * platPos + targetB * (1 - platPos);
        Vector3 pos = transform.position;
        // z is pinned to 0 so the block stays on the 2D play plane after blending.
        pos.z = 0;
        transform.position = pos;
    }
}

[System.Serializable]
public class IceWormDeathTrigger : MonoBehaviour
{
    public float jumpHeight;
    public Transform wormStarParticles;
    public GameObject iceWorm;
    public GameObject animatedWorm;
    public AudioClip wormHit;
    public AudioClip enemyPop;
    public RedController controller;
    public GameObject apple;
    public EnemyDestroyPlayer enemyDestroyPlayer;
    public IceWormPatrol iceWormPatrol;
    private bool dying;
    public IceWormDeathTrigger()
    {
        jumpHeight = 5f;
    }

    public virtual void Start()
    {
        apple = GameObject.FindWithTag("Parent");
        controller = (RedController)apple.GetComponent(typeof(RedController));
        enemyDestroyPlayer = (EnemyDestroyPlayer)apple.GetComponent(typeof(EnemyDestroyPlayer));
        iceWormPatrol = (IceWormPatrol)iceWorm.GetComponent(typeof(IceWormPatrol));
    }

    public virtual IEnumerator OnTriggerEnter(Collider col)
    {
        // Compared against the object found at Start, so only that exact hero triggers the kill.
        if (col.gameObject == apple && !dying)
        {
            dying = true;
            if (controller != null)
            {
                ((AudioSource)iceWorm.GetComponent(typeof(AudioSource))).enabled = false;
                AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));
                controller.SuperJump(jumpHeight);
            }
            iceWormPatrol.enabled = false;
            animatedWorm.animation.Play("wormdie");
            enemyDestroyPlayer.enabled = false;
            yield return new WaitForSeconds(1);
            AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
            // Particles spawn 2 units above the worm's origin.
            Instantiate(wormStarParticles, iceWorm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
            enemyDestroyPlayer.enabled = true;
            iceWorm.SetActiveRecursively(false);
        }
    }
}
