using UnityEngine;
[System.Serializable]

public class RedWormPatrolTest : MonoBehaviour 
{
	public Transform[] pathpoint;
	public int currentPathPoint;
	public float speed = 5;
	public bool loop = true;
	public float rotateSpeed = 500;
	private Quaternion enemyRotate;

	public Transform player;
	public bool searchPlayer;
	public float viewDist = 10;
	public float maxPathDist = 40;
	// sets the first object in the path to itself
	public virtual void Awake () {
		// The enemy's own transform becomes the first path point, so the array needs at least one
		// slot.
		pathpoint[0] = this.transform;
	}
	
	public virtual void Update () 
	{
		var fin = true;
		Vector3 enemyVelocity = Vector3.zero;
		if(currentPathPoint < pathpoint.Length)
		{
			//Makes the enemy face path point
			var currentPointPosition = pathpoint[currentPathPoint].position;
			var direction = currentPointPosition - transform.position;
			direction.y = 0;
			enemyRotate = Quaternion.FromToRotation(Vector3.forward, direction);
			enemyVelocity = rigidbody.velocity;
			var playerDist = player.localPosition - transform.position;
			
			var angle = Vector3.Angle(direction, transform.forward);
			
			//When angle is large, only rotate
			if(angle > 2)
			{
					transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed * Time.deltaTime);
			}
			//When searching for player and angle is smaller than 2, choose player or path
			else if (searchPlayer == fin)
			{
				if(playerDist.magnitude < viewDist)
				{
					enemyVelocity = Vector3.zero;
					currentPointPosition = player.localPosition;
					enemyVelocity = (player.localPosition - transform.position).normalized * speed;
				}
			
				// The path pulls the enemy back when the player is more than maxPathDist from the
				// current path point.
				if((player.localPosition - pathpoint[currentPathPoint].localPosition).magnitude > maxPathDist)
				{
					currentPointPosition = pathpoint[currentPathPoint].localPosition;
					enemyVelocity = direction.normalized * speed;
				}
			}
			//Not searching player, but just path, move normal
			else
			{
				enemyVelocity = direction.normalized * speed;
			}
			
			//If path point is touched, go to next point
			if(direction.magnitude < 1){
				currentPathPoint++;
			}
		}
		else if(loop){
			currentPathPoint = 0;
		}
		
		//Apply velocity to enemy
		rigidbody.velocity = enemyVelocity;
	}
}
