/*
 * Moves a platform back and forth around its start position, 16 units vertically or 8
 * horizontally, along a cosine so it eases at each end.
 */
using UnityEngine;

public class MovingTarget : MonoBehaviour {
	public Vector3 targetA;
	public Vector3 targetB;
	public float platformMoveSpeed = 0.1f;
	public float platPos;
	public bool isVertical = true;

	public void Start() {
		gameObject.layer = 16;
		// Adds a random 0.01 to 0.2 so platforms with equal settings drift out of step.
		platformMoveSpeed += Random.Range(0.01f, 0.2f);
		targetA = transform.position;
		targetB = transform.position;
		if (isVertical) {
			targetA.y = transform.position.y + 8;
			targetB.y = transform.position.y - 8;
		} else {
			targetA.x = transform.position.x + 4;
			targetB.x = transform.position.x - 4;
		}
	}

	public void FixedUpdate() {
		// platPos runs from 1 to 0 and back once every 1 / platformMoveSpeed seconds; at time 0 it
		// is 1, which puts the platform at targetA.
		platPos = Mathf.Cos(Time.time * platformMoveSpeed * 2 * Mathf.PI) * 0.5f + 0.5f;
		transform.position = targetA * platPos + targetB * (1 - platPos);
		Vector3 pos;
		pos = transform.position;
		// Pins the platform to the z = 0 plane whatever its starting depth.
		pos.z = 0;
		transform.position = pos;
	}
}
