/*
 * When the character controller hits a collider that has a Rigidbody, destroys the first object
 * tagged worm, which need not be the one that was hit.
 */
using System;
using UnityEngine;

[Serializable()]
public class wormcollision : MonoBehaviour
{
	private GameObject worm;
	private GameObject yellowapple;

	public virtual void OnControllerColliderHit (ControllerColliderHit hit)
	{
		worm = GameObject.FindWithTag("worm");
		yellowapple = GameObject.FindWithTag("Player2");
		if (hit.rigidbody)
		{
			Destroy(worm);
		}
	}

	public void Main ()
	{
	}
}
