using System;
using UnityEngine;

[Serializable]
public class PlankDestroy : MonoBehaviour
{
    public GameObject[] planks; // holds the plank gameobjects
    public GameObject masterPlank; // only one plank exists at a time
	public bool canDestroy = true;
    
    public void Update()
	{
        // Null once the master plank is destroyed; canDestroy keeps the burst to that one frame.
        if (masterPlank == null && canDestroy) // if master plank is run over (destroyed)...
		{
			canDestroy = false;
			
			// boost the planks apart
	        
	        planks[0].rigidbody.AddForce(Vector3.up * 20);
	        // Each plank is pushed a different way so they fly apart. The array needs at least
	        // four entries, each with a rigidbody.
	        planks[0].rigidbody.AddForce(Vector3.right * 10);
			
			planks[1].rigidbody.AddForce(Vector3.left * 10);
	        planks[1].rigidbody.AddForce(Vector3.up * 20);
			
			planks[2].rigidbody.AddForce(Vector3.up * 20);
	        planks[2].rigidbody.AddForce(Vector3.back * 10);
			
			planks[3].rigidbody.AddForce(Vector3.up * 10);
		}
	}
}
