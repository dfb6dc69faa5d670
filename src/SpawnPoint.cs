using UnityEngine;

public class SpawnPoint : MonoBehaviour {	
	
	//Spawn Sprite for Inspector	
	public void OnDrawGizmos() {
		// This only draws an editor icon at the spawn marker and does nothing at runtime.
		Gizmos.DrawIcon(transform.position, "Player Icon.tif");
	}
}
