/*
 * Follows the pathpoint transforms like the plain wander script, but measures every point on the
 * horizontal plane, so height differences are ignored both for reaching a point and for steering.
 */
using UnityEngine;

[System.Serializable]
public class FlamingMustacheWanderFlat : MonoBehaviour {

	public Transform[] pathpoint;

	public int currentPathPoint;
	public float speed = 5;
	public bool loop = true;
	public float rotateSpeed = 500;
	public GameObject mustache;
	private Quaternion enemyRotate;

	public virtual void Awake () {
		// As in the plain wander script, index 0 is this object's own position and is passed over
		// on the first check.
		pathpoint[0] = transform;
	}

	public virtual void Update () {
		Vector3 pathPoint;
		Vector3 distanceFromEnemytoPoint;
		Vector3 velocity = Vector3.zero;
		
		if(currentPathPoint<pathpoint.Length)
		{
			pathPoint = pathpoint[currentPathPoint].position;
			distanceFromEnemytoPoint = pathPoint - transform.position;
			// With y zeroed, a point counts as reached within 1 unit horizontally at any height,
			// and the driving velocity below has no vertical part, so it replaces any falling
			// speed while moving forward.
			distanceFromEnemytoPoint.y = 0;
			
			velocity = rigidbody.velocity;
			
			if(distanceFromEnemytoPoint.magnitude<1)
				currentPathPoint++;
			
			float angle = Vector3.Angle(distanceFromEnemytoPoint, transform.forward);
			if(angle > 2)
			{
				enemyRotate = Quaternion.FromToRotation(Vector3.forward, distanceFromEnemytoPoint );
				transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed * Time.deltaTime);
				
			}
			else
			{
				velocity = distanceFromEnemytoPoint.normalized*speed;
			}
		}
		else if(loop)
		{
			currentPathPoint = 0;
		}
		
		rigidbody.velocity = velocity;
	}
}
