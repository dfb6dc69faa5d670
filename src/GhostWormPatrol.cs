/*
 * Chases the player. Each frame it turns toward the player, and when the player is within viewDist
 * and below the worm, it sets its velocity straight at the player at speed.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GhostWormPatrol : MonoBehaviour
{
	public float speed = 10;

	public float rotateSpeed = 300;

	private Quaternion enemyRotate;

	public float viewDist = 40;

	public Transform player;

	private float damp = 5;

	private GameObject apple;

	public virtual void Awake()
	{
		apple = GameObject.FindWithTag("Parent");
	}

	public virtual void Update()
	{
		Vector3 dir = (player.position - transform.position);
		if ((dir.magnitude < 10))
		{
			// Within 10 units the collider is solid; farther away it acts as a trigger.
			collider.isTrigger = false;
		}
		else
		{
			collider.isTrigger = true;
		}
		Vector3 velocity;
		if ((dir.magnitude < viewDist))
		{
			if ((player.position.y < transform.position.y))
			{
				velocity = this.rigidbody.velocity;
				velocity = (dir.normalized * speed);
				this.rigidbody.velocity = velocity;
			}
			if ((player.position.y > transform.position.y))
			{
				velocity = Vector3.zero;
			}
		}
		float angle = Vector3.Angle(dir, transform.forward);
		if ((angle > 2.0F))
		{
			enemyRotate = Quaternion.FromToRotation(Vector3.forward, dir);
			transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, (rotateSpeed * Time.deltaTime));
		}
		if ((player.position.y > transform.position.y))
		{
			if ((dir.magnitude > 30))
			{
				// This force is applied every frame while the player is above the worm and more
				// than 30 units away.
				this.rigidbody.AddForce((Vector3.up * 500));
			}
		}
		if ((dir.magnitude > viewDist))
		{
			// Beyond viewDist the velocity is overwritten with a tiny constant, which nearly halts
			// the worm.
			this.rigidbody.velocity = new Vector3(0.001f, 0.001f, 0.001f);
		}
	}

	public virtual void Main()
	{
	}
}
