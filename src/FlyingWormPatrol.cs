/*
 * Moves a rigidbody along the pathpoint waypoints. Each frame it turns toward the current point,
 * and once it faces that point within 2 degrees it sets its velocity toward it at speed. Within 1
 * unit of the point it moves on to the next index, and past the end it either wraps to 0 or stops.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class FlyingWormPatrol : MonoBehaviour
{
	public Transform[] pathpoint = (new Transform[2]);

	public int currentPathPoint = 0;

	public float speed = 5;

	public bool loop = true;

	public float rotateSpeed = 500;

	private Quaternion enemyRotate;

	public virtual void Awake()
	{
		// Slot 0 is the worm's own transform, so its distance is always zero and the index moves
		// past it at once.
		pathpoint[0] = transform;
	}

	public virtual void Update()
	{
		Vector3 nextPoint;
		Vector3 dir = default(Vector3);
		Vector3 velocity = default(Vector3);
		if ((currentPathPoint < Extensions.get_length(pathpoint)))
		{
			nextPoint = pathpoint[currentPathPoint].position;
			dir = (nextPoint - transform.position);
			velocity = this.rigidbody.velocity;
			if ((dir.magnitude < 1))
			{
				currentPathPoint++;
			}
			float angle = Vector3.Angle(dir, transform.forward);
			if ((angle > 2.0F))
			{
				enemyRotate = Quaternion.FromToRotation(Vector3.forward, dir);
				transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, (rotateSpeed * Time.deltaTime));
			}
			else
			{
				velocity = (dir.normalized * speed);
			}
		}
		else
		{
			if (loop)
			{
				currentPathPoint = 0;
			}
		}
		// While the worm is still turning, its current velocity is kept; past the end of the path
		// the velocity is zero.
		this.rigidbody.velocity = velocity;
	}

	public virtual void Main()
	{
	}
}
