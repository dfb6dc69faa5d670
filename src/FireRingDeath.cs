/*
 * Calls BlueController.OnDeath when the Parent-tagged object found in Awake enters this trigger;
 * any other collider is ignored.
 */
using UnityEngine;

[System.Serializable]
public class FireRingDeath : MonoBehaviour {

	private GameObject apple;
	
	public virtual void Awake () {
		apple = GameObject.FindWithTag("Parent");
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		if (other.gameObject == apple) {
			((BlueController)other.GetComponent(typeof(BlueController))).OnDeath();
		}
	}
}
