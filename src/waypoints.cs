/*
 * Moves the Rigidbody through the waypoint transforms in order by overwriting its velocity every
 * frame. After the last point it restarts at index 0 when loop is set, and otherwise stops.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable()]
public class waypoints : MonoBehaviour
{
	public Transform[] waypoint;
	public float speed = 5;
	private int currentWaypoint;
	public bool loop = true;

	public virtual void Update ()
	{
		Vector3 waypointPosition;
		Vector3 diff;
		Vector3 velocity = default(Vector3);
		if (currentWaypoint < Extensions.get_length(waypoint))
		{
			waypointPosition = waypoint[currentWaypoint].position;
			diff = waypointPosition - transform.position;
			velocity = GetComponent<Rigidbody>().velocity;
			if (diff.magnitude >= 1)
			{
				velocity = diff.normalized * speed;
			}
			else
			{
				// On arrival the velocity read from the body is written back unchanged, so
				// steering toward the next point starts next frame.
				currentWaypoint++;
			}
		}
		else if (loop)
		{
			currentWaypoint = 0;
		}
		else
		{
			velocity = Vector3.zero;
		}
		GetComponent<Rigidbody>().velocity = velocity;
	}

	public void Main ()
	{
	}
}
