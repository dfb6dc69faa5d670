using UnityEngine;

//DOES NOT CONTROL THE OBJECT.
//This script rotates the object depending on the horizontal input. This is done to make it face forwards or backwards.
//Also makes the main object turn around in the direction of the movement.

[System.Serializable]
public class FaceDirection : MonoBehaviour 
{
	
	public float rotateSpeed = 60;
	//Speed of the rotation in degrees per second. This is how fast the enemies will turn around to face forwards and backwards.
	private Vector3 lastPos;
	/// <summary>
	/// Turns the object from the player's horizontal input, not from its own path, while the amount
	/// comes from how far it moved since the last frame.
	/// </summary>
	void Update()
	{
		// Only the sign of the axis is used: positive rolls one way, negative the other, zero
		// leaves it as it is.
		Vector3 moveVector = new Vector3(Input.GetAxis("Horizontal"),0,0);
		//Sets the move vector to the proper axis so when the user moves the map local space does not have to be used.
		
		Vector3 localMove = transform.position - lastPos;
		//Sets the localMove variable to the difference between the position of the object and the last position the object was in.
		
		lastPos = transform.position;
		//The last position where the object was is set to the object's position.
		
		float speed = localMove.x * rotateSpeed;
		//Speed variable is set to the local move checker multiplied by the rotate speed .
		
		if(moveVector.x > 0)
		//Function to check if the object is moving towards the right which would be facing forwards.
		{
		print ("moving right");
		//Text printed just to make sure the proper function is being called.
		transform.Rotate (speed,0,0);
		//Object is rotated proportionally to how fast it is moving as well as how fast the rotateSpeed is.
		}
		if(moveVector.x < 0)
		//Function to check if the object is moving to the left which would be facing backwards.
		{
		print ("moving left");
		// Negated so that left input turns the opposite way for the same motion, e.g. a move of
		// 0.1 with rotateSpeed 60 gives -6 degrees.
		transform.Rotate (-speed,0,0);
		}
	}
}
