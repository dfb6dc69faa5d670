/*
 * Marks its position with a gizmo icon in the Scene view.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class W2Boss_TntSpawnPoint : MonoBehaviour
{
	public W2Boss_TntSpawnPoint () {}

	public virtual void OnDrawGizmos ()
	{
		Gizmos.DrawIcon((transform.position), "Player Icon.tif");
	}

}
