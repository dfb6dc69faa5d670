/*
 * Drives a bat's rigidbody along a list of waypoints every frame and switches to chasing the
 * player when the player is closer than viewDist. Update moves currentWaypoint on once the bat is
 * within 1 unit of the current target and turns toward that target. It then writes one velocity to
 * the rigidbody. Past the last waypoint the velocity stays zero for that frame, and
 * currentWaypoint resets to 0 when loop is set.
 */
using System;
using UnityEngine;

[Serializable]
public class BatPatrol : MonoBehaviour
{

	public Transform[] waypoint;

	public int currentWaypoint;

	public float speed;

	public bool loop;

	public float rotateSpeed;

	private Quaternion enemyRotate;

	public float viewDist;

	public Transform player;

	public float damp;

	private float maxPathDist;

	public BatPatrol()
	{
		this.speed = 5;
		this.loop = true;
		this.rotateSpeed = 500;
		this.viewDist = 50;
		this.damp = 5;
		this.maxPathDist = 200;
	}

	public virtual void Awake()
	{
		// Slot 0 becomes the bat's own transform, so the array needs at least one slot. Because
		// that target is always at zero distance, the first Update moves straight on to waypoint
		// 1.
		this.waypoint[0] = this.transform;
	}

	public virtual void Update()
	{
		if (this.gameObject != null)
		{
			Vector3 velocity = default(Vector3);
			Vector3 direction = player.position - this.transform.position;
			if (this.currentWaypoint < this.waypoint.Length)
			{
				Vector3 target = this.waypoint[this.currentWaypoint].position;
				Vector3 moveDirection = target - this.transform.position;
				velocity = this.rigidbody.velocity;
				if (moveDirection.magnitude < 1)
				{
					this.currentWaypoint++;
				}
				float angle = Vector3.Angle(moveDirection, this.transform.forward);
				if (angle > 2f)
				{
					this.enemyRotate = Quaternion.FromToRotation(Vector3.forward, moveDirection);
					this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation, this.enemyRotate, this.rotateSpeed * Time.deltaTime);
				}
				if (direction.magnitude < this.viewDist)
				{
					velocity = Vector3.zero;
					Quaternion rotation;
					target = player.position;
					velocity = ((player.position - this.transform.position).normalized * this.speed);
					// The bat chases only players at or below its own height. When the player is
					// above it, the chase velocity is replaced by movement toward the current
					// waypoint.
					if (player.transform.position.y < this.transform.position.y)
					{
						rotation = Quaternion.LookRotation(player.transform.position - this.transform.position);
						this.transform.rotation = Quaternion.Slerp(this.transform.rotation, rotation, this.damp);
					}
					if (player.transform.position.y > this.transform.position.y)
					{
						target = this.waypoint[1].position;
						velocity = moveDirection.normalized * this.speed;
					}
				}
				else
				{
					velocity = moveDirection.normalized * this.speed;
				}
			}
			else if (this.loop)
			{
				// With loop false, currentWaypoint stays past the end and the velocity written
				// below stays zero, so the bat stays put.
				this.currentWaypoint = 0;
			}
			this.rigidbody.velocity = velocity;
		}
	}

}
