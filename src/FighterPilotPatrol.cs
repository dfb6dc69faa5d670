/*
 * Moves an enemy along its waypoints by setting its rigidbody velocity each frame and turning it
 * toward the next point. Within viewDist of the Parent-tagged player, it heads for the player and
 * starts a shot coroutine every frame. It stays on its route instead when the player is higher, or
 * farther than maxPathDist from the current waypoint.
 */
using UnityEngine;
using System.Collections;

//The enemy AI.

[System.Serializable]
public class FighterPilotPatrol : MonoBehaviour {
	
	public Transform[] waypoint;
	private int currentWaypoint = 0;
	public float speed = 5;
	private bool loop = true;
	public float rotateSpeed = 500;
	private Quaternion enemyRotate;
	public Transform bullet;
	public float projectileSpeed = 1800;
	public float viewDist = 50;
	public AudioClip weaponsSounds;
	public GameObject firePoint;
	
	private int counter = 0;

	private Transform player;

	public float damp = 5;
	public GameObject animatedPilot;
	public float maxPathDist = 40;
	
	void Awake()
	{
		// Slot zero becomes the enemy's own transform, so the array needs at least one element,
		// and that first point counts as reached at once.
		waypoint[0] = transform;
		player = GameObject.FindWithTag("Parent").transform;
	}
	
	void Update () 
	{
		Vector3 dist = player.position - transform.position;
		Vector3 position, dir, vel = new Vector3();
		
		
		if (currentWaypoint < waypoint.Length)
		{
			position = waypoint[currentWaypoint].position;
			dir = position - transform.position;
			vel = rigidbody.velocity;
			
			
			float angle = Vector3.Angle(dir, transform.forward);
			
			// Turning happens only beyond a 2 degree error, at up to rotateSpeed degrees per
			// second.
			if (angle > 2) {
						
				enemyRotate = Quaternion.FromToRotation(Vector3.forward, dir);
				transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed * Time.deltaTime);
			}

			if (dist.magnitude < viewDist) 
			{
				StartCoroutine("DelayedShot", 0.1f);
				vel = Vector3.zero;
				position = player.position;
				vel = (player.position - transform.position).normalized * speed;
			

				if(player.transform.position.y < transform.position.y) {
					Quaternion lookPos = Quaternion.LookRotation(player.transform.position - transform.position);
					// With damp at 5, Slerp clamps t to 1, so the enemy snaps straight to face the
					// player.
					transform.rotation = Quaternion.Slerp(transform.rotation, lookPos, damp);
				}

				if ((player.position - waypoint[currentWaypoint].position).magnitude > maxPathDist) {
					position = waypoint[currentWaypoint].position;
					vel = dir.normalized * speed;
				}
			
				if(player.transform.position.y > transform.position.y)
				{
					position = waypoint[currentWaypoint].position;
					vel = dir.normalized * speed;
				}
				
				
			} else vel = dir.normalized * speed;
			
			// Within one unit of the waypoint it advances to the next one. Past the last index,
			// the next frame wraps back to zero and leaves vel at zero for that frame.
			if (dir.magnitude < 1) {
				currentWaypoint++;
			}
		}
		else if (loop) currentWaypoint = 0;				
		rigidbody.velocity = vel;
	}


	
	IEnumerator DelayedShot(float delay)
	{
		if(this.gameObject != null)
		{
			yield return new WaitForSeconds(0.5f);//delay for the enemy's wound up time
			Debug.Log(counter);
			counter ++;
		// Every tenth shot waits five extra seconds before firing and resets the count.
		if (counter >= 10)
		{
			yield return new WaitForSeconds(5);
			counter = 0;
		}
		
		StopCoroutine("DelayedShot");
		//Instantiates the bullet and sets the forward direction to the direction the enemy is facing.
		Transform projectile = Instantiate(bullet, firePoint.transform.position, bullet.transform.rotation) as Transform;
		projectile.rigidbody.AddForce(transform.forward * projectileSpeed);
		if (enabled)	// So if this enemy is enabled to move!
			audio.PlayOneShot(weaponsSounds);	// Playing the sound!
		}
	}
}
