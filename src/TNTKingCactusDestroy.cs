/*
 * Removes itself after ten seconds at most. Hitting a "Danger" object destroys it sooner and
 * spawns an explosion four units above that object.
 */
using System;
using UnityEngine;

[Serializable]
public class TNTKingCactusDestroy : MonoBehaviour {
	public Transform explosion;
	
	public TNTKingCactusDestroy (){
	}
	
	public virtual void Awake (){
		Destroy(gameObject,10);
	}
	
	public virtual void OnCollisionEnter ( Collision collision  ){
		if(collision.gameObject.tag == "Danger") {
			Destroy(gameObject);
			Instantiate(explosion,collision.gameObject.transform.position+new Vector3(0,4,0),explosion.transform.rotation);
		}
	}
	
	public virtual void Main (){
	}
}
