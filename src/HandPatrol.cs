using System.Collections;

using UnityEngine;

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
