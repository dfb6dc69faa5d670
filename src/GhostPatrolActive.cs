/*
 * Keeps the GhostWormPatrol on this object disabled until the player comes closer than distance;
 * once it is enabled, nothing here switches it off again.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GhostPatrolActive : MonoBehaviour
{
	public Transform player;

	public float distance = 40;

	public virtual void Start()
	{
		((GhostWormPatrol)GetComponent(typeof(GhostWormPatrol)))
			.enabled = false;
	}

	public virtual void Update()
	{
		if (!((player.position - transform.position).magnitude >= distance))
		{
			((GhostWormPatrol)GetComponent(typeof(GhostWormPatrol)))
				.enabled = true;
		}
	}

	public virtual void Main()
	{
	}
}
