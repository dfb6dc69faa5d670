/*
 * Moves a spinning tornado through a waypoint array by setting its rigidbody velocity each frame,
 * and destroys it with an explosion and sound after three laps. Awake fills the waypoints, Update
 * spins the object and calls Tornado, and a "Parent"-tagged trigger gets a Life message at most
 * once every two seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TornadoPatrol : MonoBehaviour
{
    public Transform[] pathpoint;
    public int currentPathPoint=0;
    public float speed= 30;
    public bool loop= true;
    public bool canCount= true;
    public int pathCount=0;
    public AudioClip forceSound;
	public GameObject forceExplosion;
	public bool canHit= true;
	public AudioClip appleHit;
	
    public virtual void Awake ()
    {
		
		// The array must already hold at least three entries. Index 0 is the tornado's own
		// transform, so its distance is zero and it is passed on the first frame of each lap.
		pathpoint[0] = this.transform;
		pathpoint[1] = GameObject.FindWithTag("snowBall").transform;
		pathpoint[2] = GameObject.FindWithTag("snowMan").transform;
    }
	
	public virtual void Update ()
    {		
		transform.Rotate(Vector3.up * Time.deltaTime*1000);
		Tornado();
	}
	
	public virtual void Tornado ()
    {
		Vector3 vel= default(Vector3);
		// Past the last index, looping resets the index to 0; otherwise velocity is zero.
		if (currentPathPoint < pathpoint.Length) {
			Vector3 position= pathpoint[currentPathPoint].position;
			Vector3 force= position - transform.position;
			vel= rigidbody.velocity;
			// Speed does not depend on distance: a point 10 or 100 units away is approached at 30
			// units per second alike.
			if (force.magnitude >= 1) vel = force.normalized * speed; else currentPathPoint++;
		} else if (loop) currentPathPoint = 0;
		rigidbody.velocity = vel;
		// One lap counts per arrival at index 1 (snowBall, the index becomes 2), and index 1 rearms it.
		if (currentPathPoint == 2 && canCount) {
			pathCount++;
			canCount = false;
		}
		if (currentPathPoint == 1) canCount = true;
		if (pathCount >= 3) {
				Destroy (gameObject);
				Instantiate (forceExplosion, transform.position, Quaternion.identity);
				AudioSource.PlayClipAtPoint (forceSound, Camera.main.transform.position + new Vector3(0,0,5));
		}
	}
			
	
	
	public virtual IEnumerator OnTriggerEnter (Collider other)
    {
		
		if (((gameObject != null) && (other.tag == "Parent")) && canHit) {
			other.SendMessage("Life", SendMessageOptions.DontRequireReceiver);
			canHit = false;
			other.audio.PlayOneShot(appleHit);
			// canHit stays false during this wait, so repeated entries within two seconds are
			// ignored.
			yield return new WaitForSeconds(2);
			canHit = true;
		}
    }

    public virtual void Main ()
    {
    
    }
}
