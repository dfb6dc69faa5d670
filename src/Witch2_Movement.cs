/*
 * Drives a witch boss that flies a waypoint loop, then attacks and resumes the loop. Update starts
 * a Battle coroutine each frame while battle is true, and starts CanGetHit while canGetHit is set.
 * Battle steers the rigidbody toward pathpoint[currentPathPoint] and counts laps. After three laps
 * it fires a force ball at the player and sets canGoo2 on one of three goo balls in rotation.
 * CanGetHit pauses Battle and holds the witch still at pathpoint[2].
 */
using UnityEngine;
using System;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang;


[Serializable]
public class Witch2_Movement : MonoBehaviour
{
	/// <summary>
	/// Awake puts the witch's own transform in slot 0, and slots 1 and 2 are read directly, so at
	/// least three entries are needed.
	/// </summary>
	public Transform[] pathpoint;
	public int currentPathPoint;
	public float speed= 5;
	public bool loop= true;
	public float rotateSpeed= 500;
	private Quaternion enemyRotate;
	public bool canCount= true;
	/// <summary>
	/// Counts laps: it rises when currentPathPoint reaches 3, and canCount limits that to once per
	/// lap until index 1 re-arms it.
	/// </summary>
	public int pathCount;
	public AudioClip forceBallSound;
	public GameObject animatedWitch;
	public GameObject forceBall;
	public Transform forceBallSpawnPoint;
	public bool canPlaySound= true;
	private GameObject player;
	public bool attacking;
	public bool canSpawnForceBall= true;
	public float forceBallSpeed= 500;
	public GameObject gooBallMiddle;
	public GameObject gooBallRight;
	public GameObject gooBallLeft;
	/// <summary>
	/// Cycles 0, 1, 2, 0 and picks which goo ball gets canGoo2 on each attack.
	/// </summary>
	public int gooCount;
	public bool canGoo= true;
	public bool canGetHit;
	public bool battle= true;
	public AudioClip witchAttack;
	public GameObject lumbricus;
	public bool lumbricusAudio= true;
	public AudioClip witchLaugh;
	public AudioClip plasmaSound;
	public virtual void Awake()
	{
		// The object tagged "Parent" is the player, and Battle turns the witch to face it when
		// attacking.
		player = GameObject.FindWithTag("Parent");
		pathpoint[0] = transform;
	}

	public virtual void Start()
	{
		animatedWitch.animation["WitchWormFly"].wrapMode = WrapMode.Loop;
		animatedWitch.animation["forceBallShoot"].wrapMode = WrapMode.Once;
		animatedWitch.animation["WitchHit"].wrapMode = WrapMode.Once;
	}

	public virtual IEnumerator Battle()
	{
		Vector3 target;
		Vector3 towardTarget;
		Vector3 velocity = Vector3.zero;
		float targetAngle;
		if (currentPathPoint < pathpoint.Length && !attacking)
		{
			target = pathpoint[currentPathPoint].position;
			towardTarget = target - transform.position;
			// Starts from the body's current velocity, so the witch keeps that speed while turning
			// and only gets speed toward the point once it faces within 2 degrees.
			velocity = rigidbody.velocity;
			if (towardTarget.magnitude < 1)
			{
				currentPathPoint = currentPathPoint + 1;
			}
			targetAngle = Vector3.Angle(towardTarget, transform.forward);
			if (targetAngle > 2)
			{
				enemyRotate = Quaternion.FromToRotation(Vector3.forward, towardTarget);
				// With rotateSpeed 500 at 60 frames per second, this turns at most about 8.3
				// degrees per frame.
				transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed * Time.deltaTime);
			}
			else
			{
				velocity = towardTarget.normalized * speed;
			}
		}
		else
		{
			if (loop)
			{
				// Past the last point, velocity stays zero this frame; with loop off during an
				// attack the index is left past the end.
				currentPathPoint = 0;
			}
		}
		rigidbody.velocity = velocity;
		if (currentPathPoint == 3 && canCount)
		{
			pathCount = pathCount + 1;
			canCount = false;
		}
		if (currentPathPoint == 1)
		{
			canCount = true;
			canSpawnForceBall = true;
			canGoo = true;
			lumbricusAudio = true;
		}
		// After three laps the witch faces the player and path movement stops; loop is cleared so
		// the index does not wrap while attacking.
		if (pathCount >= 3)
		{
			transform.LookAt(player.transform);
			attacking = true;
			loop = false;
			if (canSpawnForceBall)
			{
				GameObject forceBallClone;
				forceBallClone = (GameObject)UnityEngine.Object.Instantiate(forceBall, forceBallSpawnPoint.position, Quaternion.identity);
				animatedWitch.animation.Play("forceBallShoot");
				canSpawnForceBall = false;
				if (canPlaySound)
				{
					audio.clip = forceBallSound;
					audio.Play();
					canPlaySound = false;
				}
				// The clone sits at the spawn point until the shoot animation's length has passed.
				yield return new WaitForSeconds(animatedWitch.animation["forceBallShoot"].length);
				Vector3 moveDirection;
				moveDirection = transform.TransformDirection(Vector3.forward);
				// Force goes on only when a ray straight ahead hits some collider; otherwise the
				// ball keeps no push.
				if (Physics.Raycast(transform.position, moveDirection))
				{
					forceBallClone.rigidbody.AddForce(moveDirection * forceBallSpeed);
				}
				canPlaySound = true;
				if (lumbricusAudio)
				{
					lumbricus.audio.PlayOneShot(witchAttack);
					audio.PlayOneShot(plasmaSound);
					lumbricusAudio = false;
				}
				target = pathpoint[1].position;
				loop = true;
				pathCount = 0;
				attacking = false;
				yield return new WaitForSeconds(3);
				// Whichever check fires clears canGoo, so only one goo set runs per attack until
				// index 1 re-arms it.
				if (gooCount == 0 && canGoo)
				{
					lumbricus.audio.PlayOneShot(witchLaugh);
					((GreenGooBallMiddle)gooBallMiddle.GetComponent(typeof(GreenGooBallMiddle))).canGoo2 = true;
					((GooBallRight)gooBallRight.GetComponent(typeof(GooBallRight))).canGoo = true;
					((GooBallLeft)gooBallLeft.GetComponent(typeof(GooBallLeft))).canGoo = true;
					gooCount = gooCount + 1;
					canGoo = false;
				}
				if (gooCount == 1 && canGoo)
				{
					lumbricus.audio.PlayOneShot(witchLaugh);
					((GreenGooBallMiddle)gooBallMiddle.GetComponent(typeof(GreenGooBallMiddle))).canGoo = true;
					((GooBallRight)gooBallRight.GetComponent(typeof(GooBallRight))).canGoo2 = true;
					((GooBallLeft)gooBallLeft.GetComponent(typeof(GooBallLeft))).canGoo = true;
					gooCount = gooCount + 1;
					canGoo = false;
				}
				if (gooCount == 2 && canGoo)
				{
					lumbricus.audio.PlayOneShot(witchLaugh);
					((GreenGooBallMiddle)gooBallMiddle.GetComponent(typeof(GreenGooBallMiddle))).canGoo = true;
					((GooBallRight)gooBallRight.GetComponent(typeof(GooBallRight))).canGoo = true;
					((GooBallLeft)gooBallLeft.GetComponent(typeof(GooBallLeft))).canGoo2 = true;
					gooCount = 0;
					canGoo = false;
				}
			}
		}
	}

	/// <summary>
	/// canGetHit is cleared at once, so Update starts this only once each time the flag is set; the
	/// witch stays kinematic at pathpoint[2] for 3 seconds.
	/// </summary>
	public virtual IEnumerator CanGetHit()
	{
		battle = false;
		canGetHit = false;
		transform.position = pathpoint[2].position;
		rigidbody.velocity = Vector3.zero;
		rigidbody.isKinematic = true;
		yield return new WaitForSeconds(3);
		rigidbody.isKinematic = false;
		battle = true;
	}

	public virtual void Update()
	{
		// A new Battle instance starts every frame, and instances waiting at a yield run on
		// alongside later ones.
		if (battle)
		{
			StartCoroutine_Auto(Battle());
		}
		if (canGetHit)
		{
			StartCoroutine_Auto(CanGetHit());
		}
	}

	public virtual void Main()
	{
	}
}
