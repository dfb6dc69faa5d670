/*
 * Makes the enemy chase and face a player transform through its rigidbody each frame. It charges
 * straight at a player who is lower and inside viewDist, and is lifted when the player is above
 * and more than 30 units off. The collider is solid only within 10 units.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class GhostWormPatrol_Camo : MonoBehaviour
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
				temp = relativePlayerPos.normalized * speed;
				rigidbody.velocity = temp;
			}
		}
		float angle = Vector3.Angle(relativePlayerPos, transform.forward);
		if (angle > 2)
		{
			enemyRotate = Quaternion.FromToRotation(Vector3.forward, relativePlayerPos);
			// Rotation runs only past 2 degrees off target, and each frame turns at most
			// rotateSpeed × deltaTime degrees.
			transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed *  Time.deltaTime);
		}
		
		if (player.position.y > transform.position.y) {
			if (relativePlayerPos.magnitude > 30) {
				rigidbody.AddForce (Vector3.up * 500);
			}
		}
		if (relativePlayerPos.magnitude > viewDist)
		{
			// At exactly viewDist neither this branch nor the chase branch applies, so velocity is
			// left unchanged.
			rigidbody.velocity = new Vector3(0.001f,0.001f,0.001f);
		}
	}
	
	public virtual void Main()
	{
	}
	
}
