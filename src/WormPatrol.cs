using UnityEngine;

/// <summary>
/// Drives a rigidbody along pathpoint by setting its velocity each frame; it turns first and moves
/// only once facing the target.
/// </summary>
public class WormPatrol : MonoBehaviour {
	
	public Transform[] pathpoint;
	
	public int currentPathPoint;
	
	public float speed;
	
	public bool loop;
	
	public float rotateSpeed;
	
	private Quaternion enemyRotate;
	
	public WormPatrol (){
		
		this.speed = 5;
		
		this.loop = true;
		
		this.rotateSpeed = 500;
	}
	
	public virtual void Awake (){
		
		// Slot 0 becomes the worm's own transform, so that point always sits where the worm is and
		// is reached at once; pathpoint must hold at least one entry.
		pathpoint[0] = this.transform;
	}
	
	public virtual void Update (){
		
		Vector3 destination;
		
		Vector3 dir;
		
		Vector3 velocity = default(Vector3);
		
	
	if (this.currentPathPoint < pathpoint.Length) // sets the next target, rotates to face target
	{
		
		destination = pathpoint[this.currentPathPoint].position; // sets next target
		
		dir = destination - this.transform.position; // destination - the current position (for directions)
		
		// Flattening y keeps the worm from turning or moving vertically toward a higher or lower
		// point.
		dir.y = 0;
		
		velocity = this.rigidbody.velocity; // keeps the current velocity unless a new one is calculated below
		
		// Within one unit counts as arrived; the index moves on next frame, so the rest of this
		// frame still aims at the old point.
		if (dir.magnitude < 1) // if the target is close, set the next target
		{
			this.currentPathPoint++;
			
		}
		
		float angle;
        
		angle = Vector3.Angle(dir, this.transform.forward); //gets the difference between where enemy is facing and its targetd direction
		
		// Moves only within 2 degrees of facing; while turning the previous velocity is kept, so
		// it may glide on.
		if (angle > 2) // at what point to rotate to face the target
		{
				
				// Built from world forward, so rotateSpeed 500 turns at most 500 degrees per
				// second.
				enemyRotate = Quaternion.FromToRotation(Vector3.forward, dir);
				this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation, enemyRotate, this.rotateSpeed * Time.deltaTime);					
					
					
		}
		
		else // if within a certain rotation of the target, calculate velocity
		{	
			
			velocity = dir.normalized * speed; // sets the speed and gets the normalized vector for the dir to move in. Without normalization
												//it could cause an issue where an uneven move could look slow or too fast
				
		}
	}
		
		else if (this.loop) // if you reach the end and loop = true, move back to begin of array and start over
			this.currentPathPoint = 0;
		
		// With loop false, velocity stays zero once the path ends, so the worm stops.
		this.rigidbody.velocity = velocity; // sets the velocity to the calculated velocity, which in turn moves the enemy forward
		
		
	}
	
	public virtual void Main (){
	}
}
