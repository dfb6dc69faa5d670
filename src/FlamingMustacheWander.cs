/*
 * Moves the rigidbody through the pathpoint transforms in order, turning toward the current point
 * first and only then driving at it. With loop set it starts over after the last point; otherwise
 * it stops there.
 */
using UnityEngine;

[System.Serializable]
public class FlamingMustacheWander : MonoBehaviour {

	public Transform[] pathpoint;

	public int currentPathPoint;
	public float speed = 5;
	public bool loop = true;
	public float rotateSpeed = 500;
	public GameObject mustache;
	private Quaternion enemyRotate;

	public virtual void Awake () {
		// Index 0 becomes this object's own transform, so its distance is always zero and it
		// counts as reached at once, moving on to index 1.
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
				// Speed is applied only once the object faces within 2 degrees of the point; while
				// turning, the existing velocity is kept.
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
