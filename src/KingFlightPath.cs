using UnityEngine;
using System.Collections;

[System.Serializable]
public class KingFlightPath : MonoBehaviour {
	public Transform[] pathpoint;
	public int currentPathPoint;
	public float speed = 5.0f;
	public bool loop = true; 
	public int pathCount;
	public bool canCount=true;
	public bool attacking;
	public AudioClip kingLaugh;
	public bool canPlaySound=true;
	
	public void Awake () 
	{
		// Slot 0 is overwritten with the boss's own transform, as in the other patrols: it is
		// reached at once, so the laps run over the other points.
		pathpoint[0]=this.transform;
	}
	
	public void Update () 
	{	
		// Skips movement while the game is paused or slowed, and while a dive attack runs.
		if (Time.timeScale==1.0F && !attacking)
			StartCoroutine(MoveKing());
	}
	public IEnumerator MoveKing()
	{
			Vector3 target;
			Vector3 velocity=Vector3.zero;
			if(currentPathPoint < pathpoint.Length && !attacking)
			{
				target=pathpoint[currentPathPoint].position; // Target vector for patlform
				Vector3 moveDir=target - transform.position; // Move direction
				velocity=rigidbody.velocity;
				
				// A point counts as reached within one unit; a smaller radius can overshoot at
				// high speed.
				if(moveDir.magnitude < 1) // Point reached, go to next
					currentPathPoint += 1;
				else
					velocity = moveDir.normalized * speed; // velocity equals direction times speed
			} // End of IF
			else if(loop) // Loop platform
				currentPathPoint=0;
			
		
		rigidbody.velocity=velocity; // Apply velocity
		
		// canCount stops one pass through point 1 from being counted on several frames; reaching
		// point 2 rearms it.
		if (currentPathPoint==1 && canCount==true)
		{
			pathCount+=1;
			canCount=false;
			
		}
		
		
		if (currentPathPoint==2)
		{
		canCount=true;
		}
		
		// After three laps the boss dives down and left, then resumes its path after two seconds.
		if (pathCount>=3)
		{
			attacking=true;
			loop=false;
			rigidbody.AddForce(Vector3.down*700);
			rigidbody.AddForce(Vector3.left*700);
			if (canPlaySound)
			{
			audio.clip=kingLaugh;
			audio.Play();
			canPlaySound=false;
			}
			yield return new WaitForSeconds(2);
			canPlaySound=true;
			attacking=false;
			target=pathpoint[1].position;
			loop=true;
			pathCount=0;
		}
	}
	
}
