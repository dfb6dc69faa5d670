/*
 * Drives a pumpkin enemy that wakes when the object tagged "Parent" comes within attackDistance.
 * After a one-second wind-up it launches itself at that target along the ground, and it explodes
 * four seconds later. Update checks the distance every frame and starts Attack. Attack raises
 * attackDistance to 100, so the pumpkin stays in attack mode as the target moves away. speed and
 * attackDistance are public, and the pumpkin death trigger changes both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PumpkinPatrol : MonoBehaviour
{
	public GameObject fireParticle;
	public Transform explosion;
	public GameObject animatedPumpkin;
	
	private Transform target;
	
	/// <summary>
	/// This is the initial wake radius; Attack overwrites it with 100.
	/// </summary>
	public float attackDistance = 5;
	public int rotateSpeed = 300;
	private Quaternion rotate;
	
	public float speed = 10;
	
	public AudioClip pumpkinExplode;
	public AudioClip pumpkinAwake;
	
	//Prevents the game from playing the pumpkin sound multipletimes when the pumpkin is being attacked
	public bool canPlaySound = true;
	
	public virtual void Start()
	{
		// The target is found once, so an object tagged Parent must exist when Start runs, or the
		// .transform access throws.
		target = GameObject.FindWithTag("Parent").transform;
		animatedPumpkin.animation["PumpkinJump"].wrapMode = WrapMode.Once;
		animatedPumpkin.animation["PumpkinAttack"].wrapMode = WrapMode.Loop;
	}
	
	public virtual void Update()
	{
		var attackVector = target.position - transform.position;
		var distanceToTarget = attackVector.magnitude;
		
		// While the target is in range, a new Attack coroutine is started on each frame.
		if( distanceToTarget <= attackDistance ) StartCoroutine( Attack() );
		if( distanceToTarget > attackDistance ) fireParticle.renderer.enabled = false;
	}
	
	public virtual IEnumerator Attack()
	{
		if( !audio.isPlaying && canPlaySound ) {
			audio.clip = pumpkinAwake;
			audio.Play();
			canPlaySound = false;
		}
		attackDistance = 100;
		animatedPumpkin.animation.CrossFade ("PumpkinAttack");
		fireParticle.renderer.enabled = true;
		yield return new WaitForSeconds (1);
		var moveDirection = target.position - transform.position;
		// Zeroing y keeps both the facing and the velocity horizontal.
		moveDirection.y = 0;
		rotate = Quaternion.FromToRotation (Vector3.forward, moveDirection);
		// Turns at most rotateSpeed * Time.deltaTime degrees in a single step, e.g. 300 * 0.016 ≈
		// 4.8 degrees at 60 fps.
		transform.rotation = Quaternion.RotateTowards (transform.rotation, rotate, rotateSpeed * Time.deltaTime);
		// The velocity is set once and not steered afterwards, so the pumpkin runs in a straight
		// line at speed units per second.
		Vector3 velocity = moveDirection.normalized * speed;
		rigidbody.velocity = velocity;
		yield return new WaitForSeconds (4);
		AudioSource.PlayClipAtPoint (pumpkinExplode, Camera.main.transform.position + new Vector3(0,0,5));
		Instantiate (explosion, transform.position, explosion.transform.rotation);
		// Deactivation hides the pumpkin and all its children without destroying them.
		gameObject.SetActiveRecursively (false);
	}
	
	public virtual void Main()
	{
	}
	
}
