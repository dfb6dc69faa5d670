/*
 * Keeps the GhostWormPatrol_Blue on this object disabled until the player comes closer than
 * distance; once it is enabled, nothing here switches it off again.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GhostPatrolActive_Blue : MonoBehaviour
{
	public Transform player;

	public float distance = 40;

	public virtual void Start()
	{
		((GhostWormPatrol_Blue)GetComponent(typeof(GhostWormPatrol_Blue)))
			.enabled = false;
	}

	public virtual void Update()
	{
		if (!((player.position - transform.position).magnitude >= distance))
		{
			((GhostWormPatrol_Blue)GetComponent(typeof(GhostWormPatrol_Blue)))
				.enabled = true;
		}
	}

	public virtual void Main()
	{
	}
}
