/*
 * Steers Santa's rigidbody along the waypoint array. Each frame it sets the velocity toward the
 * current waypoint, turns to face it, advances the index within 1 unit and wraps to 0 when loop is
 * on. Speed starts at 5 and rises to 15 after 5 s. A laugh plays on reaching index 2 and is
 * re-armed at index 3.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class SantaMove : MonoBehaviour
{
	public Transform[] waypoint;
	
	public int currentWaypoint;
	
	public float speed = 5;		// Speed value of Santa	
	
	public bool loop = true;				//Loop waypoints setting
	public float rotateSpeed = 500;  		//waypoint rotation setting
	private Quaternion enemyRotate;			//Rotate quaternion
	
	public bool canPlayLaugh = true;
	public AudioClip santaLaugh;
	
	public virtual void Awake ()
	{
		// Slot 0 becomes Santa's own transform. After wrapping, the distance to it is 0, so the
		// index moves to 1 on the next frame.
		waypoint[0] = this.transform;
	}

	public virtual IEnumerator Start ()
	{
		speed = 5;
		yield return new WaitForSeconds (5);
		speed = 15;
	}

	public virtual void  Update ()
	{
		if (currentWaypoint == 2 && canPlayLaugh)
		{
			audio.PlayOneShot(santaLaugh);
			canPlayLaugh = false;
		}
		if (currentWaypoint == 3)
			canPlayLaugh = true;
		
		
		
		Vector3 wayPos;
		Vector3 direction;
		Vector3 velocity = Vector3.zero;
		
		
		if (currentWaypoint < waypoint.Length) 
		{
			wayPos = waypoint[currentWaypoint].position;
			direction = wayPos - this.transform.position;
			velocity = rigidbody.velocity;
			
			
			// The index advances before the velocity is set, so this frame still heads to the old
			// waypoint.
			if (direction.magnitude < 1)
				currentWaypoint++;
			
			float angle = Vector3.Angle(direction, this.transform.forward);
			
			// Turns under 2 degrees are skipped. Larger ones turn at up to rotateSpeed degrees per
			// second.
			if (angle > 2)
			{
				enemyRotate = Quaternion.FromToRotation (Vector3.forward, direction);
				this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation, enemyRotate, rotateSpeed * Time.deltaTime);
			}

			velocity = direction.normalized * speed;
		}
		else
		{
			// With loop off, the velocity stays zero, so Santa stops after the last waypoint.
			if (loop)
				currentWaypoint = 0;
		}		
		rigidbody.velocity = velocity;
	}

	public virtual void  Main ()
	{
	}
}
