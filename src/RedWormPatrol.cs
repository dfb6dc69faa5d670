/*
 * Drives a worm's CharacterController on the z = 0 plane. If an object tagged Parent exists at
 * Start, the worm turns toward it whenever a ray toward it hits anything, and it walks at
 * moveSpeed while within detectRange. With no such object, it wanders on the timers below.
 */
using UnityEngine;
[System.Serializable]

public class RedWormPatrol : MonoBehaviour
{
	private GameObject target;
	public float gravity = 20;
	public float moveSpeed = 6;
	public float rotSpeed = 90; 
	public float attackDistance;
	public float detectRange = 30;
	public RaycastHit hit;
	private Quaternion rot;
	private Transform transf;	
	private CharacterController character;	
	public float walkSpeed = 3.0f;
	public float travelTime = 2.0f;
	public float idleTime = 1.5f;
	public int rndAngle = 45;
	/// <summary>
	/// timeToNewDir ends the current turn-and-walk cycle, turningTime ends its turning part, and
	/// turn holds that cycle's signed angle.
	/// </summary>
	private float timeToNewDir = 0.0f, turningTime, turn;
	
	public virtual void Start()
	{
		transf = this.transform;
		character = GetComponent<CharacterController>();
		target = GameObject.FindWithTag("Parent");
	}
	
	public virtual void FixedUpdate () 
	{
		// make sure we are always locked to the z = 0 plane
		Vector3 position = this.transform.position;
		position.z = 0;
		this.transform.position = position;
	}
	
	public virtual void Update()
	{
		if (target)
		{
			RaycastHit hit;
			hit = new RaycastHit();
			var dir = target.transform.position - transf.position;
			var dist = dir.magnitude;
			if (Physics.Raycast(transf.position, dir, out hit))
			{
				Vector3 direction = target.transform.position - transf.position;
				direction.y = 0;
				rot = Quaternion.FromToRotation(Vector3.forward, direction);		
				transf.rotation = Quaternion.RotateTowards(transf.rotation, rot, rotSpeed * Time.deltaTime);
				// Beyond detectRange the worm still faces the target but stays put.
				if (dist > detectRange)	//out of range
					return;		
				MoveCharacter (direction, moveSpeed);
			}		
		}
		else
			Idle();
	}
	
	public virtual void Idle()
	{
		if (Time.time > timeToNewDir) 
		{
			turn = Random.value <= 0.5f ? -rndAngle : rndAngle;
			turningTime = Time.time + idleTime;
			timeToNewDir = turningTime + travelTime;
		}
		// It turns at turn/idleTime degrees per second, so the whole turn is rndAngle (45 over 1.5
		// s is 30 per second), and then it walks for travelTime.
		if (Time.time < turningTime)
			transform.Rotate(0, turn * Time.deltaTime/idleTime, 0);
		else
			MoveCharacter(transform.forward, walkSpeed);
	}
	
	public virtual void MoveCharacter (Vector3 dir, float speed)
	{
		Vector3 velocity = dir.normalized * speed;
		// Vertical speed keeps the controller's own, clamped to -30..2, and then loses gravity
		// times deltaTime: falling at -40 gives -30, then -30.4 at a 0.02 s step.
		velocity.y = Mathf.Clamp(character.velocity.y, -30, 2.0f);
		velocity.y -= gravity * Time.deltaTime;
		character.Move(velocity * Time.deltaTime);
	}
}
