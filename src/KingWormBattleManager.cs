/*
 * Runs a boss fight as chained, timed coroutines on the object holding this component and its
 * rigidbody. Start plays an intro camera pan and a first jump toward bridgeTarget, then sets
 * canMeteor. While canMeteor holds, Update calls Phase1 every frame; Phase1 turns toward the
 * player and starts DelayedShot, which drops meteors and, after twenty, starts Phase2. Phase2
 * hands the attack to popUpBoss and the shaking platforms. Setting popUpWormCheckPoint makes
 * Update run HitKing, which undoes that and restarts the meteors, as AfterHit also does when
 * KingWormDeathTriggerW4 starts it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class KingWormBattleManager : MonoBehaviour
{
	public GameObject kingWormParent;
	public GameObject kingWorm;
	public GameObject[] meteorSpawnPoint;
	public GameObject[] meteorShadowSpawnPoint;
	/// <summary>
	/// Found by tag in Awake and read by Start and Phase1, so an object tagged "Parent" has to
	/// exist first.
	/// </summary>
	private GameObject player;
	
	public Camera cam1;
	public Camera cam2;
	public Camera cam3;
	
	public Transform introCameraStartPoint;
	public Transform introCameraEndPoint;
	
	public Transform bridgeTarget;
	public Transform stoneTarget;
	public Transform stonePosition;
	
	public Transform meteor;
	/// <summary>
	/// Size of the single AddForce call given to each spawned meteor.
	/// </summary>
	public float meteorSpeed = 50000;
	
	/// <summary>
	/// Counts DelayedShot runs that got past their one-second wait; at 20 it is reset and Phase2
	/// starts.
	/// </summary>
	public int counter;
	private int randomShot;
	public AudioClip meteorSound;
	
	public bool canMeteor;
	
	/// <summary>
	/// Lerp factor for the move toward bridgeTarget; it grows only while kingCanMove is true.
	/// </summary>
	private float weight;
	public float wormJumpSpeed = 0.1F;
	/// <summary>
	/// Gates the Update move toward bridgeTarget; Start, HitKing and AfterHit each open it for one
	/// second.
	/// </summary>
	private bool kingCanMove;
	
	private Quaternion rot ;
	/// <summary>
	/// Degrees per second that Phase1 may turn the boss.
	/// </summary>
	private float rotSpeed = 300 ;
	
	public GameObject[] shakingPlatforms;
	
	public GameObject popUpBoss;
	public GameObject fireBallPrefab;
	
	/// <summary>
	/// When true, Update starts HitKing, which clears it before its first yield, so one set gives
	/// one run.
	/// </summary>
	public bool popUpWormCheckPoint;
	
	public AudioClip lumbricusHit;
	public AudioClip lumbricusLaugh;
	public AudioClip lumbricusIdle;
	public AudioClip explosion;
	public AudioClip enemyPop;
	public GameObject gameMusic;
	public AudioClip bossDefeated;
	public AudioClip kingJump;
	
	public void /* Unity */ Awake () {
		player = GameObject.FindWithTag("Parent");
		// KingRoar and KingJump play once so the CrossFadeQueued charge calls can follow them; the
		// other clips loop.
		kingWorm.animation.wrapMode = WrapMode.Loop;
		kingWorm.animation["KingRoar"].wrapMode = WrapMode.Once;
		kingWorm.animation["KingJump"].wrapMode = WrapMode.Once;
	}
	
	/// <summary>
	/// Intro timeline: 5 s pan, 1 s to the UI, 1 s to player control and the jump clip, 1 s to the
	/// move, 1 s of moving, then 2 s before meteors begin, about 11 s in all.
	/// </summary>
	public IEnumerator /* Unity */ Start () {
		player.GetComponent<RedController>().canControl = false;
		kingCanMove = false;
		
		cam1.enabled = false;
		cam2.enabled = true;
		cam3.enabled = false;
		
		var startPosition = introCameraStartPoint.position;
		var endPosition = introCameraEndPoint.position;
		
		// The pan lasts 5 s, matching the wait below, so cam1 takes over as it ends.
		StartCoroutine(MoveSmooth(cam2.transform, startPosition, endPosition, 5.0f));
		yield return new WaitForSeconds(5);
		audio.PlayOneShot(lumbricusLaugh);
		cam1.enabled = true;
		cam2.enabled = false;
		kingWorm.animation.Play("KingCharge");
		
		yield return new WaitForSeconds(1);
		player.GetComponent<Boss4UI>().startUI = true;
		
		yield return new WaitForSeconds(1);
		
		player.GetComponent<RedController>().canControl = true;
		kingWorm.animation.CrossFade("KingJump");
		
		yield return new WaitForSeconds(1);
		
		// Gravity is off while Update moves the position directly, and back on once the move
		// stops.
		rigidbody.useGravity = false;
		kingCanMove = true;
		audio.PlayOneShot(kingJump);
		
		yield return new WaitForSeconds(1);
		
		kingCanMove = false;
		rigidbody.useGravity = true;
		
		
		yield return new WaitForSeconds(2);
		
		canMeteor = true;
		
		// CompleteOthers lets the jump clip finish before the charge clip fades in over 3 s.
		kingWorm.animation.CrossFadeQueued("KingCharge", 3f, QueueMode.CompleteOthers);
	}
	
	public void /* Unity */ Update () {
		
		if (popUpWormCheckPoint) StartCoroutine(HitKing());
		
		// Looks up an object by name every frame; while one exists, collisions between the
		// fireBallPrefab field's collider and this collider are ignored.
		if (GameObject.Find("fireBallPrefab") != null) Physics.IgnoreCollision(fireBallPrefab.collider, collider);
		
		if (canMeteor) {
			Phase1();
		}
		
		if (!kingCanMove) return;
		
		if (kingCanMove) {
			// At 60 fps and wormJumpSpeed 0.1 this adds about 0.0017 a frame; lerping from the
			// current position with a rising weight eases the boss in toward the target.
			weight += Time.deltaTime * wormJumpSpeed;
			transform.position = Vector3.Lerp(transform.position, bridgeTarget.position, weight);
		}
	}
	
	/// <summary>
	/// i rises by deltaTime/time each frame, so with time 5 it reaches 1 after about 5 s; Lerp
	/// clamps any overshoot, so the last frame sits on endPosition.
	/// </summary>
	public IEnumerator MoveSmooth( Transform thisTransform, Vector3 startPosition, Vector3 endPosition, float time ) {
	    float i = 0.0f;
	    float rate = 1.0f / time;
	    while (i < 1.0f) {
	        i += Time.deltaTime * rate;
	        thisTransform.position = Vector3.Lerp( startPosition, endPosition, i );
	        yield return null;
	    }
	}
	
	public void Phase1 () {
	
		// Zeroing spin keeps physics from turning the boss against the rotation set below.
		rigidbody.angularVelocity = Vector3.zero;
		
		Vector3 vectorToPlayer = player.transform.position - transform.position;
	    // Dropping y limits the turn to yaw, so the boss never tilts toward a player above or
	    // below it.
	    vectorToPlayer.y = 0;
	    rot = Quaternion.FromToRotation(Vector3.forward, vectorToPlayer);
	    transform.rotation = Quaternion.RotateTowards(transform.rotation, rot, rotSpeed * Time.deltaTime);
		
		// Started by name so the StopCoroutine("DelayedShot") call can reach it; a new one starts
		// every frame while canMeteor holds.
		StartCoroutine("DelayedShot", 1.0f);
		
	}
	
	public IEnumerator DelayedShot (float delay) {
		
		if(canMeteor) {
		
			cam1.enabled = false;
			cam2.enabled = false;
			cam3.enabled = true;
		
			yield return new WaitForSeconds(1.0f);
			
			counter += 1;
			// After the twentieth shot this run waits one more second before Phase2, which clears
			// canMeteor.
			if (counter >= 20) {
				
				yield return new WaitForSeconds(1);
				
				counter = 0;
				StartCoroutine(Phase2());
			}
			
			// Halts the other DelayedShot runs still waiting, so the per-frame starts from Phase1
			// give about one meteor a second rather than one a frame.
			StopCoroutine("DelayedShot");
			

			// The int Range excludes 7, so indices 0 to 6 are picked and meteorSpawnPoint needs at
			// least seven entries.
			randomShot = Mathf.Abs(UnityEngine.Random.Range(0,7));
			var projectile = (Transform)Instantiate (meteor, meteorSpawnPoint[randomShot].transform.position, meteor.rotation);
			// Pushes the meteor along the boss's downward axis.
			projectile.rigidbody.AddForce(-transform.up * meteorSpeed);
	
			audio.PlayOneShot(meteorSound);
			
		}

	}
	
	/// <summary>
	/// Stops meteors, jumps, then floats: gravity off and an upward push for 1 s, after which
	/// velocity is zeroed so the boss hangs in place before RedWormAttack.
	/// </summary>
	public IEnumerator Phase2 () {
		canMeteor = false;
		
		kingWorm.animation.CrossFade("KingJump");
		audio.PlayOneShot(kingJump);
		
		yield return new WaitForSeconds(1);
		
		cam1.enabled = true;
		cam2.enabled = false;
		cam3.enabled = false;
		
		rigidbody.useGravity = false;
		rigidbody.AddForce(Vector3.up * 5000);
		
		popUpBoss.GetComponent<PopUpWormBoss>().checkCount = 0;
		popUpWormCheckPoint = false;
		
		yield return new WaitForSeconds(1);
		
		rigidbody.velocity = new Vector3(0,0,0);
		rigidbody.angularVelocity = new Vector3(0,0,0);
		
		kingWorm.animation.CrossFadeQueued("KingCharge", 3f, QueueMode.CompleteOthers);
		
		RedWormAttack();
		
	}
	
	/// <summary>
	/// Enables PopUpWormBoss with physics and the IceShake on shakingPlatforms 0 to 6, so the array
	/// needs at least seven entries; HitKing reverses each step.
	/// </summary>
	public void RedWormAttack () {
		
		popUpBoss.GetComponent<PopUpWormBoss>().enabled = true;
		popUpBoss.rigidbody.isKinematic = false;
		
		shakingPlatforms[0].GetComponent<IceShake>().enabled = true;
		shakingPlatforms[1].GetComponent<IceShake>().enabled = true;
		shakingPlatforms[2].GetComponent<IceShake>().enabled = true;
		shakingPlatforms[3].GetComponent<IceShake>().enabled = true;
		shakingPlatforms[4].GetComponent<IceShake>().enabled = true;
		shakingPlatforms[5].GetComponent<IceShake>().enabled = true;
		shakingPlatforms[6].GetComponent<IceShake>().enabled = true;
		
	}
	
	/// <summary>
	/// Undoes RedWormAttack, drops the boss at stoneTarget, laughs, waits 6 s, then repeats the
	/// jump, float and move of Start and sets canMeteor about 12 s after starting.
	/// </summary>
	public IEnumerator HitKing () {
		
		popUpWormCheckPoint = false;
		
		popUpBoss.GetComponent<PopUpWormBoss>().enabled = false;
		popUpBoss.rigidbody.velocity = new Vector3(0,0,0);
		popUpBoss.rigidbody.isKinematic = true;
		
		shakingPlatforms[0].GetComponent<IceShake>().enabled = false;
		shakingPlatforms[1].GetComponent<IceShake>().enabled = false;
		shakingPlatforms[2].GetComponent<IceShake>().enabled = false;
		shakingPlatforms[3].GetComponent<IceShake>().enabled = false;
		shakingPlatforms[4].GetComponent<IceShake>().enabled = false;
		shakingPlatforms[5].GetComponent<IceShake>().enabled = false;
		shakingPlatforms[6].GetComponent<IceShake>().enabled = false;
		
		// Set directly, not by force, so the boss lands at stoneTarget whatever its velocity.
		transform.position = stoneTarget.position;
		rigidbody.useGravity = true;
		rigidbody.angularVelocity = new Vector3(0,0,0);
		
		yield return new WaitForSeconds(1);
	
		audio.PlayOneShot(lumbricusLaugh);
		
		rigidbody.angularVelocity = new Vector3(0,0,0);
		yield return new WaitForSeconds(6);
		
		kingWorm.animation.CrossFade("KingJump");
		
		yield return new WaitForSeconds(1);
		
		rigidbody.useGravity = false;
		rigidbody.AddForce(Vector3.up * 5000);
		
		kingWorm.animation.CrossFadeQueued("KingCharge", 3f, QueueMode.CompleteOthers);
		
		yield return new WaitForSeconds(1);
		
		rigidbody.velocity = new Vector3(0,0,0);
		rigidbody.angularVelocity = new Vector3(0,0,0);
		
		kingCanMove = true;
		
		yield return new WaitForSeconds(1);
		
		kingCanMove = false;
		rigidbody.useGravity = true;
		
		yield return new WaitForSeconds(2);
		
		canMeteor = true;
		
	}
	
	/// <summary>
	/// The same jump, float, move and meteor restart as the end of HitKing, without the stoneTarget
	/// reset; KingWormDeathTriggerW4 starts it after each stomp.
	/// </summary>
	public IEnumerator AfterHit () {
		
		kingWorm.animation.CrossFade("KingJump");
		
		yield return new WaitForSeconds(1);
		
		rigidbody.useGravity = false;
		rigidbody.AddForce(Vector3.up * 5000);
		audio.PlayOneShot(kingJump);
		
		kingWorm.animation.CrossFadeQueued("KingCharge", 3f, QueueMode.CompleteOthers);
		
		yield return new WaitForSeconds(1);
		
		rigidbody.velocity = new Vector3(0,0,0);
		rigidbody.angularVelocity = new Vector3(0,0,0);
		
		kingCanMove = true;
		
		yield return new WaitForSeconds(1);
		
		kingCanMove = false;
		rigidbody.useGravity = true;
		
		yield return new WaitForSeconds(2);
		
		canMeteor = true;
	}
}
