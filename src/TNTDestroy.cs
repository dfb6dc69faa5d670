/*
 * On trigger contact with a "tntcrate", destroys both the crate and this object, plays a sound at
 * the camera and spawns an explosion at this position.
 */
using System;
using UnityEngine;

[Serializable]
public class TNTDestroy : MonoBehaviour {
	public Transform explosion;
	public AudioClip explodeSound;
	
	public TNTDestroy (){
	}
	
	public virtual void OnTriggerEnter ( Collider hit  ){
		if(hit.gameObject.tag == "tntcrate") {
			Destroy(hit.gameObject);
			Destroy(gameObject);
			AudioSource.PlayClipAtPoint(explodeSound,Camera.main.transform.position);
			Instantiate(explosion,transform.position,Quaternion.identity);
			
		}
		
	}
	
	public virtual void Main (){
	}
}
