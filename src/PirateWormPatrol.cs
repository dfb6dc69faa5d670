using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class PirateWormPatrol : MonoBehaviour // triggers the worms to spring up as you're about to hit them
{
	public Transform target; // target for the dug up worm to strike at
	public GameObject pirateWorm; // the dug up worm with pirate parent
	
	public float detectRange = 30;
	public float rotateSpeed = 10;
	
	private bool inRange;
	
	/// <summary>
	/// Strike plays once and idle loops, so after a strike the worm shows idle again.
	/// </summary>
	public void Start()
	{
		pirateWorm.animation.Play("PirateIdle");
		
		pirateWorm.animation["PirateStrike"].wrapMode = WrapMode.Once;
		pirateWorm.animation["PirateIdle"].wrapMode = WrapMode.Loop;
	}
	
	public void Update()
	{
	    // uses a raycast toward the player and the distance between player and worm;
	    // once within the distance, the worm strikes
	    
	    RaycastHit hit;
		
		hit = new RaycastHit();
		Vector3 direction = target.position - transform.position;
		float magnitude = direction.magnitude;
		
		// The ray has no length limit, so any hit passes; the range is checked by distance below.
		if (Physics.Raycast(transform.position, direction, out hit)) // cast out detection toward the target
		{
			if (magnitude <= detectRange) // if within detection range
			{
			    // A new coroutine starts every frame while in range, each restarting the strike.
			    StartCoroutine_Auto(PirateStrike());
			}
			else if(magnitude > detectRange && !pirateWorm.animation.IsPlaying("PirateStrike"))
			{
				pirateWorm.animation.Play("PirateIdle"); // call idle anim
			}
		}
	}
	
	public IEnumerator PirateStrike()
	{
		Vector3 tgtDirection = target.position - transform.position;
		// Flattened so the worm only turns about the vertical axis.
		tgtDirection.y = 0;
		
		pirateWorm.animation.Play("PirateStrike"); // call the strike animation
		yield return new WaitForSeconds (1);
		
		Quaternion rotate = Quaternion.LookRotation(tgtDirection);
		// One Slerp step after the wait, so the worm turns only part way toward the player each
		// time.
		transform.rotation = Quaternion.Slerp(transform.rotation, rotate, Time.deltaTime * rotateSpeed);
	}
}
