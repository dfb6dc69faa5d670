using UnityEngine;

//Blue enemies with TNT

[System.Serializable]
public class Explosion_Blue : MonoBehaviour {
	
	/// <summary>
	/// Looked up once in Awake by tag, so the object tagged "Parent" must already exist when this
	/// explosion spawns.
	/// </summary>
	GameObject apple;

	void Awake ()
	{
		// Setting up the references.
		apple = GameObject.FindWithTag("Parent");
		
		// The explosion removes itself after half a second whether or not it touched anything.
		Destroy (gameObject, 0.5f);			// Destroy the TNT effects.
	}

	void OnTriggerEnter (Collider other)	// Every enemy that has TNT.
	{
		if(other.gameObject.tag == "Parent")	// These linesare pretty self explainatory.
		{
			((BlueController)apple.GetComponent(typeof(BlueController))).OnDeath();	// Referece of it's death script.
			Destroy (gameObject);				//Destroys the TNT explosion.
		}
	}
	
}
