/*
 * Explosion that lasts half a second; touching the Parent-tagged object calls that object's
 * VampireController.OnDeath and removes the explosion.
 */
using UnityEngine;

//Same as comments above.

[System.Serializable]
public class Explosion_Vampire : MonoBehaviour {
	
	GameObject apple;

	void Awake ()
	{
		apple = GameObject.FindWithTag("Parent");
		
		Destroy (gameObject, 0.5f);
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.tag == "Parent")
		{
			((VampireController)apple.GetComponent(typeof(VampireController))).OnDeath();
			Destroy (gameObject);
		}
	}
	
}
