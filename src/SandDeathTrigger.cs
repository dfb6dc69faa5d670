/*
 * Anything entering is sent OnDeath, then SpawnPoint; an object without either handler is skipped.
 */
using UnityEngine;
[System.Serializable]

public class SandDeathTrigger : MonoBehaviour 
{
	public virtual void OnTriggerEnter (Collider other) {
		other.gameObject.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
		other.gameObject.SendMessage("SpawnPoint", SendMessageOptions.DontRequireReceiver);
	}
}
