/*
 * Drives a rigidbody worm along the pathpoint waypoints on the horizontal plane, turning in place
 * before it moves. Every two seconds it swaps which of its two meshes is active.
 */
using System;

[Serializable]
public class IceWormPatrol : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform[] pathpoint;

	public int currentPathPoint;

	public float speed = 5f;

	public bool loop = true;

	public float rotateSpeed = 500f;

	private UnityEngine.Quaternion enemyRotate;

	private float timer;

	public UnityEngine.GameObject blueMesh;

	public UnityEngine.GameObject normalMesh;

	public virtual void Awake()
	{
		// Element 0 becomes the worm's own transform, so dir there is zero and the index moves
		// past it at once. The array needs at least one slot.
		pathpoint[0] = this.transform;
		blueMesh.SetActiveRecursively(false);
	}

	public virtual void Update()
	{
		timer += UnityEngine.Time.deltaTime;
		// Once timer reaches 2 seconds it restarts at zero and the active mesh is swapped.
		if (!(timer < 2f))
		{
			timer = 0f;
			if (normalMesh != null && normalMesh.active)
			{
				normalMesh.SetActiveRecursively(false);
				blueMesh.SetActiveRecursively(true);
			}
			else if (blueMesh != null && blueMesh.active)
			{
				blueMesh.SetActiveRecursively(false);
				normalMesh.SetActiveRecursively(true);
			}
		}
		UnityEngine.Vector3 destination;
		UnityEngine.Vector3 dir;
		UnityEngine.Vector3 velocity = default(UnityEngine.Vector3);
		if (currentPathPoint < pathpoint.Length)
		{
		    destination = pathpoint[currentPathPoint].position;
		    dir = destination - this.transform.position;
		    dir.y = 0f;
		    // While turning, the existing rigidbody velocity is kept. Only when the worm faces
		    // within 2 degrees of dir is the velocity replaced by speed along dir. At rotateSpeed
		    // 500 and a 0.02 s frame, it turns at most 10 degrees.
		    velocity = this.rigidbody.velocity;
		    if (!(dir.magnitude >= 1f))
		    {
		    	currentPathPoint++;
		    }
		    float angle = UnityEngine.Vector3.Angle(dir, this.transform.forward);
		    if (!(angle <= 2f))
		    {
		    	enemyRotate = UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.forward, dir);
		    	this.transform.rotation = UnityEngine.Quaternion.RotateTowards(this.transform.rotation, enemyRotate, rotateSpeed * UnityEngine.Time.deltaTime);
		    }
		    else
		    {
		    	velocity = dir.normalized * speed;
		    }
		}
		else if (loop)
		{
		    currentPathPoint = 0;
		}
		// Past the last point the velocity stays zero: for one frame with loop, and permanently
		// without it.
		this.rigidbody.velocity = velocity;
	}
    
    public virtual void Main()
	{
	}
}
