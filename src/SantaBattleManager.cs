/*
 * Runs the Santa boss fight. Awake finds the animated Santa model and the player by tag, sets the
 * animation wrap modes and shows camera2 first. Start plays the flying loop, then after timed
 * pauses plays two clips, turns on the player's Boss3UI, switches to camera1 and starts the elf
 * loop. Each frame, Update sets the collider's trigger mode from the horizontal distance to the
 * player and calls Phase1, which starts DelayedShot coroutines that toss presents. SpawnElf and
 * RepeatElfSpawn restart each other, and they spawn elves only after SantaDeathTrigger sets
 * canSpawnElf.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SantaBattleManager : MonoBehaviour
{
	public Camera camera1;
	public Camera camera2;
	public GameObject firePoint;
	private GameObject player;
	private GameObject animatedSanta;
	public float speed = 5;		// Speed value of Santa	
	
	
	public float rotateSpeed = 500;  //waypoint rotation setting
	private Quaternion enemyRotate;	//Rotate quaternion
	
	
	
	//shooting
	public Transform present;
	public float projectileSpeed = 3000;
	private int counter;
	
	public AudioClip presentShoot;
	//elf spawning
	public GameObject elf;
	public GameObject elfSpawnPoint;
	public bool canSpawnElf;
	public AudioClip santaHoHo;
	
	//testing
	public float distance;
	public AudioClip stupidApple;
	public virtual void Awake ()
	{
		
		animatedSanta = GameObject.FindWithTag("worm");
		player = GameObject.FindWithTag("Parent");
		camera1.enabled = false;
		camera2.enabled = true;
		
		// Because santaHit plays Once, IsPlaying("santaHit") turns false when it ends.
		// ClampForever holds the last toss frame until DelayedShot stops it.
		animatedSanta.animation["reindeerfly"].wrapMode = WrapMode.Loop;
		animatedSanta.animation["santaHit"].wrapMode = WrapMode.Once;
		animatedSanta.animation["presentToss"].wrapMode = WrapMode.ClampForever;
	}
	
	public virtual IEnumerator Start ()
	{
		animatedSanta.animation.Play("reindeerfly");
		yield return new WaitForSeconds(3);
		audio.PlayOneShot(santaHoHo);
		(player.GetComponent(typeof(Boss3UI)) as Boss3UI).startUI = true;
		yield return new WaitForSeconds(2);
		audio.PlayOneShot(stupidApple);
		camera1.enabled = true;
		camera2.enabled = false;
		StartCoroutine(SpawnElf());
	}

	public virtual void Update ()
	{
		distance = player.transform.position.x - transform.position.x;
		// Example: player x 3.5 and Santa x 3 give a distance of 0.5, so the collider is solid. At
		// 1 or more either way, it becomes a trigger.
		if( distance >= 1 || distance <= -1 )
			collider.isTrigger = true;
		else
			collider.isTrigger = false;
		Phase1();
		// This stops all pending shots by name while the hit animation plays, so Santa does not
		// toss presents while stunned.
		if (animatedSanta.animation.IsPlaying("santaHit"))
			StopCoroutine("DelayedShot");
	}

	public virtual void Phase1 ()
	{
		if (enabled)
		if( transform.position.z < 2.5f )
		{
			// This runs on every frame that the conditions hold, so shots overlap. The string form
			// lets StopCoroutine("DelayedShot") find them.
			if (!(animatedSanta.animation.IsPlaying("santaHit")))
				StartCoroutine("DelayedShot", 0.75f);
		}
	}

	public virtual IEnumerator DelayedShot (float delay)
	{
		yield return new WaitForSeconds (0.75f);
		animatedSanta.animation.CrossFade("presentToss");
		yield return new WaitForSeconds (0.50f);
		animatedSanta.animation.Stop("presentToss");
		Debug.Log(counter);
		counter++;
		// The counter cycles through 0 to 19 and is only logged.
		if(counter >= 20)
			counter = 0;
		StopCoroutine("DelayedShot");
		Transform projectile;
		projectile = Instantiate(present, firePoint.transform.position, present.transform.rotation) as Transform;
		// Force goes along Santa's local up axis, scaled by projectileSpeed (3000 by default).
		projectile.rigidbody.AddForce(transform.up * projectileSpeed);
		audio.PlayOneShot(presentShoot);
		// PlayNow starts a 3-second crossfade back to the flying loop at once.
		animatedSanta.animation.CrossFadeQueued("reindeerfly",3, QueueMode.PlayNow);
		
	}

	public virtual IEnumerator SpawnElf ()
	{
		if (enabled)
		{
			// While spawning is off, the loop waits 5 s and checks again through RepeatElfSpawn.
			if (!(canSpawnElf))
			{
				yield return new WaitForSeconds (5);
				RepeatElfSpawn();
				yield break;
			}
			yield return new WaitForSeconds (5);
			GameObject cloneElf = null;
			cloneElf = Instantiate(elf, elfSpawnPoint.transform.position, Quaternion.identity) as GameObject;
			// The elf's collider is a trigger for its first 2 s and then turns solid. When
			// spawning is allowed, a cycle takes 7 s.
			cloneElf.rigidbody.collider.isTrigger = true;
			yield return new WaitForSeconds (2);
			cloneElf.rigidbody.collider.isTrigger = false;
			RepeatElfSpawn();
		}
	}

	public virtual void RepeatElfSpawn ()
	{
		StartCoroutine(SpawnElf());
	}

	public virtual void  Main ()
	{
	}
}
