/*
 * Removes its game object five seconds after it wakes.
 */
using System;
using UnityEngine;

[Serializable]
public class W2BossJumpPadDestroy : MonoBehaviour
{
	public W2BossJumpPadDestroy () {}

	public virtual void Awake ()
	{
		Destroy(gameObject, 5);
	}

}
