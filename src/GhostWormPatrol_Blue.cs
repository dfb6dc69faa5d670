/*
 * Drives a rigidbody enemy from a player transform each frame. It turns the enemy to face the
 * player and sets its velocity straight at the player while the player is within viewDist and
 * below it. It pushes the enemy upward when the player is above it and more than 30 units away,
 * and holds it nearly still beyond viewDist.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class GhostWormPatrol_Blue : MonoBehaviour
{
	public float speed = 10f;
	public float rotateSpeed = 300.0F;
	private Quaternion enemyRotate;
	public float viewDist = 40f;
	public Transform player;
	private float damp = 5.0F;
	private GameObject apple;
	
	public virtual void Awake()
	{
		apple = GameObject.FindWithTag("Parent");
		return;
	}
	
	public virtual void Update()
	{
		Vector3 relativePlayerPos = player.position - transform.position;
		// Within 10 units the collider is solid and collides physically; farther out it is a
		// trigger and passes through other colliders.
		if (relativePlayerPos.magnitude < 10)
		{
			collider.isTrigger = false;
		}
		else
		{
			collider.isTrigger = true;
		}
		if (relativePlayerPos.magnitude < viewDist)
		{
			if (player.position.y < transform.position.y)
			{
				Vector3 temp;
				temp = rigidbody.velocity;
				// Velocity is replaced outright: with speed 10 and the player at (3, −4, 0)
				// relative, it becomes (6, −8, 0).
				temp = relativePlayerPos.normalized * speed;
				rigidbody.velocity = temp;
			}
		}
		float angle = Vector3.Angle(relativePlayerPos, transform.forward);
		if (angle > 2)
		{
			enemyRotate = Quaternion.FromToRotation(Vector3.forward, relativePlayerPos);
			// RotateTowards caps the turn at rotateSpeed degrees per second, so 300 × 0.02 s gives
			// 6 degrees in a 50 fps frame.
			transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed *  Time.deltaTime);
		}
		
		if (player.position.y > transform.position.y) {
			if (relativePlayerPos.magnitude > 30) {
				rigidbody.AddForce (Vector3.up * 500);
			}
		}
		if (relativePlayerPos.magnitude > viewDist)
		{
			// Beyond viewDist every frame overwrites velocity with a near-zero vector, so the
			// enemy barely drifts.
			rigidbody.velocity = new Vector3(0.001f,0.001f,0.001f);
		}
	}
	
	public virtual void Main()
	{
	}
	
}
