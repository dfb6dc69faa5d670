using System;

/// <summary>
/// Moves a rigidbody worm along path points, turning in place until it faces the next point, and
/// swaps its two meshes every two seconds.
/// </summary>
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
		// Slot 0 is overwritten with the worm's own transform, so the array must have at least one
		// element and the real route starts at index 1.
		pathpoint[0] = this.transform;
		blueMesh.SetActiveRecursively(false);
	}

	public virtual void Update()
	{
		timer += UnityEngine.Time.deltaTime;
		// Swap happens once the timer reaches 2 seconds; resetting to zero drops any overshoot, so
		// the period drifts slightly long.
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
		UnityEngine.Vector3 vector;
		UnityEngine.Vector3 vector2;
		UnityEngine.Vector3 vector3 = default(UnityEngine.Vector3);
		if (currentPathPoint < pathpoint.Length)
		{
		    vector = pathpoint[currentPathPoint].position;
		    vector2 = vector - this.transform.position;
		    // Height is ignored, so points above or below the worm still count as reached once
		    // within 1 unit horizontally.
		    vector2.y = 0f;
		    vector3 = this.rigidbody.velocity;
		    if (!(vector2.magnitude >= 1f))
		    {
		    	currentPathPoint++;
		    }
		    float a = UnityEngine.Vector3.Angle(vector2, this.transform.forward);
		    // While more than 2 degrees off, velocity stays at the rigidbody's current value and
		    // the worm only rotates; it moves once it faces the target.
		    if (!(a <= 2f))
		    {
		    	enemyRotate = UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.forward, vector2);
		    	this.transform.rotation = UnityEngine.Quaternion.RotateTowards(this.transform.rotation, enemyRotate, rotateSpeed * UnityEngine.Time.deltaTime);
		    }
		    else
		    {
		    	vector3 = vector2.normalized * speed;
		    }
		}
		else if (loop)
		{
		    // Without loop, the index stays past the end and velocity falls to zero, so the worm
		    // stops at its last point.
		    currentPathPoint = 0;
		}
		this.rigidbody.velocity = vector3;
	}
    
    public virtual void Main()
	{
	}
}
