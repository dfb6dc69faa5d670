/*
 * Flies a rigidbody boss around pathpoint targets and stages a ranged attack. Update starts a new
 * Battle coroutine every frame while battle is true, so earlier copies may still be inside their
 * two-second pause. When the boss reaches index 3 for the second lap, it faces the player, spawns
 * a tornado ring and then a tornado. Setting canGetHit parks the boss at pathpoint[2] as kinematic
 * for three seconds before battle resumes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Witch1_Movement : MonoBehaviour
{
	public Transform[] pathpoint;
	public int currentPathPoint;
	public float speed = 5;
	public bool loop = true;
	public float rotateSpeed = 500;
	private Quaternion enemyRotate;
	
	public bool canCount = true;
	public int pathCount = 1;
	public AudioClip tornadoSound;
	public GameObject animatedWitch;
	public GameObject tornado;
	public Transform tornadoSpawnPoint;
	public bool canPlaySound = true;
	
	private GameObject player;
	public bool attacking;
	public bool canSpawnTornado = true;
	public GameObject tornadoRing;
	public bool canSpawnTornadoRing = true;
	public Vector3 target;
	public bool canGetHit;
	
	public bool battle = true;
	public GameObject lumbricus;
	public AudioClip witchLaugh;
	public bool lumbricusAudio = true;
	public Witch1_Movement () {}

	public virtual void Awake ()
	{
		player = GameObject.FindWithTag("Parent");
		// Slot 0 becomes the boss itself, so that target is always within 1 unit and is passed at
		// once. Later code reads slots 1 and 2.
		pathpoint[0] = transform;
	}

	public virtual void Start ()
	{
		animatedWitch.animation["WitchWormFly"].wrapMode = WrapMode.Loop;
		animatedWitch.animation["forceBallShoot"].wrapMode = WrapMode.Once;
		animatedWitch.animation["WitchHit"].wrapMode = WrapMode.Once;
	}

	public virtual void Update ()
	{
		if (canGetHit)
		{
			StartCoroutine(CanGetHit());
		}
		if (battle)
		{
			StartCoroutine(Battle());
		}
	}

	public virtual IEnumerator Battle ()
	{
		Vector3 path;
		Vector3 move = Vector3.zero;
		float angle;
		if ( currentPathPoint < pathpoint.Length ){
			target = pathpoint[currentPathPoint].position;
			path = target - transform.position;
			move = rigidbody.velocity;
			// The boss moves to the next point once it is within 1 unit.
			if (path.magnitude < 1)
			{
				currentPathPoint++;
			}
			angle = Vector3.Angle(path, transform.forward);
			// The boss turns at rotateSpeed degrees per second until it is within 2° of the
			// target, keeping its current velocity. Only after that does it move at speed.
			if (angle > 2.0)
			{
				enemyRotate = Quaternion.FromToRotation(Vector3.forward, path);
				transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed * Time.deltaTime);
			}
			else
			{
				move = path.normalized * speed;
			}
		}
		else
		{
			if (loop)
			{
				currentPathPoint = 0;
			}
		}
		rigidbody.velocity = move;
		// Reaching index 3 counts one lap, and reaching index 1 re-arms the count. pathCount
		// starts at 1, so the first arrival at index 3 already triggers the attack.
		if (currentPathPoint == 3 && canCount)
		{
			pathCount++;
			canCount = false;
		}
		
		if (currentPathPoint == 1)
		{
			if (lumbricusAudio)
			{
				lumbricus.audio.PlayOneShot(witchLaugh);
				lumbricusAudio = false;
			}
			canCount = true;
			canSpawnTornado = true;
		}
		if ((pathCount >= 2))
		{
			transform.LookAt((player.transform));
			attacking = true;
			loop = false;
			rigidbody.velocity = Vector3.zero;
			
			if (canSpawnTornadoRing)
			{
				Instantiate((tornadoRing), tornadoSpawnPoint.position, Quaternion.identity);
				canSpawnTornadoRing = false;
			}
			animatedWitch.animation.Play("forceBallShoot");
			
			if (canPlaySound)
			{
				audio.clip = tornadoSound;
				audio.Play();
				canPlaySound = false;
			}
			yield return new WaitForSeconds(2);
			
			canSpawnTornadoRing = true;
			if (battle)
			{
				rigidbody.velocity = move;
			}
			if (canSpawnTornado)
			{
				Instantiate((tornado), tornadoSpawnPoint.position, Quaternion.identity);
				canSpawnTornado = false;
			}
			canPlaySound = true;	
			target = pathpoint[1].position;
			loop = true;
			// Resetting to 0 means two more arrivals at index 3 are needed before the next attack.
			pathCount = 0;
			attacking = false;
		}
		yield return null;
	}

	public virtual IEnumerator CanGetHit ()
	{
		// Stops new Battle coroutines and freezes physics for three seconds.
		battle = false;
		canGetHit = false;
		
		transform.position = pathpoint[2].position;
		rigidbody.velocity = Vector3.zero;
		rigidbody.isKinematic = true;
		yield return new WaitForSeconds(3);
		rigidbody.isKinematic = false;
		battle = true;
	}

}
