/*
 * Moves this object back and forth between two target objects on each physics step.
 */
using UnityEngine;

public class PlatformMover : MonoBehaviour {
	

	public GameObject targetA;
	public GameObject targetB;
	public float speed = 0.1f;
	
	
	public void FixedUpdate(){	
		// t swings 1→0→1 with period 1/speed seconds, so speed 0.1 gives a 10-second round trip
		// starting at targetA.
		float t = Mathf.Cos(Time.time*speed*2*Mathf.PI)*0.5f+0.5f;
		this.transform.position = targetA.transform.position*t + targetB.transform.position*(1-t);	
	}
	
}
