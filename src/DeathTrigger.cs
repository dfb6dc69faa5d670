/*
 * Tells any collider entering this trigger to run FallToDeath, and draws an editor icon here.
 */
using UnityEngine;

public class DeathTrigger : MonoBehaviour {
	
	public void OnTriggerEnter(Collider other){		
		// DontRequireReceiver lets objects without FallToDeath enter with no error.
		other.gameObject.SendMessage("FallToDeath", SendMessageOptions.DontRequireReceiver);		
	}
	
	public void OnDrawGizmos() {
		Gizmos.DrawIcon(transform.position, "Skull And Crossbones Icon.tif");
	}	
}
