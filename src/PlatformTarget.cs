/*
 * Draws an editor icon at this object's position.
 */
using UnityEngine;

public class PlatformTarget : MonoBehaviour {
	
	public void OnDrawGizmos() {
		Gizmos.DrawIcon(transform.position, "platformIcon.tif");
	}
}
