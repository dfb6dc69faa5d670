/*
 * When a "camoMissile" collides with this object, destroys it and the first two entries of
 * bridges.
 */
using System;
using UnityEngine;

[Serializable]
public class TNTDestroyBridge : MonoBehaviour {
	public GameObject[] bridges;
	
	public TNTDestroyBridge (){
	}
	
	public virtual void OnCollisionEnter ( Collision collision  ){
		if(collision.gameObject.tag == "camoMissile") {
			Destroy(gameObject);
			Destroy(bridges[0]);
			Destroy(bridges[1]);
		}
	}
	
	public virtual void Main (){
	}
}
