using UnityEngine;

/// <summary>
/// Same patrol as WormPatrol, but apple is shown only while the worm heads to path point 1.
/// </summary>
public class WormPatrolMenu : MonoBehaviour {
	public Transform[] pathpoint;
	
	public int currentPathPoint;
	
	public float speed;
	
	public bool loop;
	
	public float rotateSpeed;
	
	private Quaternion enemyRotate;
	
	public GameObject apple;
	
	public WormPatrolMenu (){
		
		this.speed = 5;
		
		this.loop = true;
		
		this.rotateSpeed = 500;
	}
	
	public virtual void Awake (){
		
		// Slot 0 is replaced by the worm itself, so point 1 is the first real target.
		pathpoint[0] = this.transform;
	}
	
	public virtual void Update (){
		
		if(this.currentPathPoint == 1)
		{
			// Set every frame, so apple is hidden again as soon as point 1 is reached; apple must
			// be assigned.
			this.apple.SetActiveRecursively(true);
		}
		
		else
		{
			this.apple.SetActiveRecursively(false);
		}
		
		Vector3 destination;
		
		Vector3 dir;
		
		Vector3 velocity = default(Vector3);
		
	
	if (this.currentPathPoint < pathpoint.Length) // sets the next target, rotates to face target
	{
		
		destination = pathpoint[this.currentPathPoint].position; // sets next target
		
		dir = destination - this.transform.position; // destination - the current position (for directions)
		
		// Ignores height so only horizontal distance and direction count.
		dir.y = 0;
		
		velocity = this.rigidbody.velocity; // keeps the current velocity unless a new one is calculated below
		
		// Arriving within one unit moves to the next point.
		if (dir.magnitude < 1) // if the target is close, set the next target
		{
			this.currentPathPoint++;
			
		}
		
		float angle;
        
		angle = Vector3.Angle(dir, this.transform.forward); //gets the difference between where enemy is facing and its targetd direction
		
		// Turns until within 2 degrees, keeping the current velocity meanwhile.
		if (angle > 2) // at what point to rotate to face the target
		{
				
				enemyRotate = Quaternion.FromToRotation(Vector3.forward, dir);
				this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation, enemyRotate, this.rotateSpeed * Time.deltaTime);					
					
					
		}
		
		else // if within a certain rotation of the target, calculate velocity
		{	
			
			// With speed 5 the worm moves 5 units per second whatever the distance.
			velocity = dir.normalized * speed; // sets the speed and gets the normalized vector for the dir to move in. Without normalization
												//it could cause an issue where an uneven move could look slow or too fast
				
		}
	}
		
		else if (this.loop) // if you reach the end and loop = true, move back to begin of array and start over
			this.currentPathPoint = 0;
		
		// Index 0 after looping makes the worm pass its start again.
		this.rigidbody.velocity = velocity; // sets the velocity to the calculated velocity, which in turn moves the enemy forward
		
		
	}
	
	public virtual void Main (){
	}
}
