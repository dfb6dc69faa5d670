/*
 * Runs a three-hit boss fight. Start plays an intro in which camera3 glides between two points
 * while the boss is hidden; the boss then appears, its animation slows in steps, camera1 takes
 * over, the UI and player control come on, and Phase1 starts firing. Each iceblock collision
 * raises hitCount, pauses firing and calls Phase1 again two seconds later, while Update raises
 * projectile speed per hit. Phase2 and Phase3 hide the boss, sometimes spawn a jump pad, crates
 * and platforms, and bring it back at a random spawn point. Once hitCount reaches totalCount,
 * Update starts BossDefeated a single time, which drops the key, reveals the jump pad and destroys
 * kingParent.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class KingCactusBattle : MonoBehaviour 
{
	public Camera camera1;
	public Camera camera2;
	public Camera camera3;
	public GameObject[] kingCactusRenderer;
	private GameObject kingCactus;
	public GameObject kingParent;
	public Transform tntCrate;
	public GameObject tntSpawn1;
	public GameObject tntSpawn2;
	/// <summary>
	/// Counts iceblock hits; it only increases, and reaching totalCount (3) ends the fight.
	/// </summary>
	private int hitCount;
	private int totalCount = 3;
	public Transform[] kingSpawn;
	/// <summary>
	/// Index into kingSpawn, set to 0 or 1 by Phase3.
	/// </summary>
	private int randomSpawn;
	public Transform look;
	public Transform jumpPad;
	public GameObject JumpPadSpawnPoint;
	public Transform introCameraStartPoint;
	public Transform introCameraEndPoint;
	private GameObject apple;
	public GameObject smokeBurst;
	public GameObject smokePoint;
	public GameObject sandDustSpawnPoint;
	public GameObject sandDust;
	private Quaternion rot;
	private float rotSpeed = 500;
	private GameObject key;
	private GameObject staticJumpPad;
	public AudioClip kingCactusLaugh;
	public AudioClip kingCactusHit;
	public AudioClip kingCactusTwirl;
	public AudioClip explodeSound;
	public AudioClip bossDefeated;
	public GameObject bossMusic;
	/// <summary>
	/// Cleared after the defeat clip plays, so BossDefeated plays it at most once.
	/// </summary>
	public bool canPlayEndAudio = true;
	private bool isDefeated;
	public GameObject explosion;
	public GameObject[] platforms;
	

	/// <summary>
	/// Runs before Start, so firing is already off during the intro and the tagged objects are
	/// cached before Start uses apple and kingCactus.
	/// </summary>
	public virtual void  Awake ()
	{
		kingParent.GetComponent<KingCactusShoot>().enabled = false;
		kingCactus = GameObject.FindWithTag("kingCactus");
		apple = GameObject.FindWithTag("Parent");
		key = GameObject.FindWithTag("Key");
		staticJumpPad = GameObject.FindWithTag("jumpParent");
		
		// Stays hidden until BossDefeated reactivates it.
		staticJumpPad.SetActiveRecursively(false);
	}
	
	
	public virtual IEnumerator  Start ()
	{
		apple.GetComponent<RedController>().canControl = false;
		camera2.enabled = false;
		camera1.enabled = false;
		camera3.enabled = true;
		// Indexes 0 to 13 are used, so kingCactusRenderer needs at least 14 entries or this
		// throws.
		kingCactusRenderer[0].renderer.enabled = false;
		kingCactusRenderer[1].renderer.enabled = false;
		kingCactusRenderer[2].renderer.enabled = false;
		kingCactusRenderer[3].renderer.enabled = false;
		kingCactusRenderer[4].renderer.enabled = false;
		kingCactusRenderer[5].renderer.enabled = false;
		kingCactusRenderer[6].renderer.enabled = false;
		kingCactusRenderer[7].renderer.enabled = false;
		kingCactusRenderer[8].renderer.enabled = false;
		kingCactusRenderer[9].renderer.enabled = false;
		kingCactusRenderer[10].renderer.enabled = false;
		kingCactusRenderer[11].renderer.enabled = false;
		kingCactusRenderer[12].renderer.enabled = false;
		kingCactusRenderer[13].renderer.enabled = false;
		
		Vector3 startPosition = introCameraStartPoint.position;
		Vector3 endPosition = introCameraEndPoint.position;
		// MoveCamera runs alongside this coroutine; the matching 4-second wait lets the laugh play
		// as the camera arrives.
		StartCoroutine(MoveCamera(camera3.transform, startPosition, endPosition, 4.0f));
		yield return new WaitForSeconds(4);
		audio.PlayOneShot(kingCactusLaugh);
		kingCactusRenderer[0].renderer.enabled = true;
		kingCactusRenderer[1].renderer.enabled = true;
		kingCactusRenderer[2].renderer.enabled = true;
		kingCactusRenderer[3].renderer.enabled = true;
		kingCactusRenderer[4].renderer.enabled = true;
		kingCactusRenderer[5].renderer.enabled = true;
		kingCactusRenderer[6].renderer.enabled = true;
		kingCactusRenderer[7].renderer.enabled = true;
		kingCactusRenderer[8].renderer.enabled = true;
		kingCactusRenderer[9].renderer.enabled = true;
		kingCactusRenderer[10].renderer.enabled = true;
		kingCactusRenderer[11].renderer.enabled = true;
		kingCactusRenderer[12].renderer.enabled = true;
		kingCactusRenderer[13].renderer.enabled = true;
		kingCactus.animation.Play("kingcactusdissappear");
		Instantiate(smokeBurst, smokePoint.transform.position, smokeBurst.transform.rotation);
		yield return new WaitForSeconds(1);
		// Nine steps from 0.9 down to 0.1, each held 0.1 s, slow the animation over about 0.9 s
		// before a one-second hold.
		kingCactus.animation["kingcactusdissappear"].speed = 0.9f;
		yield return new WaitForSeconds(0.1f);
		kingCactus.animation["kingcactusdissappear"].speed = 0.8f;
		yield return new WaitForSeconds(0.1f);
		kingCactus.animation["kingcactusdissappear"].speed = 0.7f;
		yield return new WaitForSeconds(0.1f);
		kingCactus.animation["kingcactusdissappear"].speed = 0.6f;
		yield return new WaitForSeconds(0.1f);
		kingCactus.animation["kingcactusdissappear"].speed = 0.5f;
		yield return new WaitForSeconds(0.1f);
		kingCactus.animation["kingcactusdissappear"].speed = 0.4f;
		yield return new WaitForSeconds(0.1f);
		kingCactus.animation["kingcactusdissappear"].speed = 0.3f;
		yield return new WaitForSeconds(0.1f);
		kingCactus.animation["kingcactusdissappear"].speed = 0.2f;
		yield return new WaitForSeconds(0.1f);
		kingCactus.animation["kingcactusdissappear"].speed = 0.1f;
		yield return new WaitForSeconds(0.1f);
		yield return new WaitForSeconds(1);
		
		kingCactus.animation.CrossFade("kingcactuspause", 0.5f);
		kingCactus.animation["kingcactuspause"].wrapMode = WrapMode.Loop;
		
		// Control returns only after about 10 seconds of intro: 4 + 1 + 0.9 + 1 + 2 + 1.
		camera1.enabled = true;
		camera2.enabled = false;
		camera3.enabled = false;
		
		yield return new WaitForSeconds(2);
		apple.GetComponent<Boss2UI>().startUI = true;
		yield return new WaitForSeconds(1);
		apple.GetComponent<RedController>().canControl = true;
		Phase1();
	}
	
	
	public virtual void  Update ()
	{
		// isDefeated starts BossDefeated once, though hitCount stays at totalCount after the third hit.
		if(hitCount >= totalCount && !isDefeated)
		{
			isDefeated = true;
			StartCoroutine(BossDefeated());
		}
		
		// Speed tiers by hit count: 0 gives 2000, 1 gives 2500, 2 gives 3000. At 3 or more, the
		// last value stays.
		if(hitCount == 0)
		{
			GetComponent<KingCactusShoot>().projectileSpeed = 2000;
		}
		
		if(hitCount == 1)
		{
			GetComponent<KingCactusShoot>().projectileSpeed = 2500;
		}
		
		if(hitCount == 2)
		{
			GetComponent<KingCactusShoot>().projectileSpeed = 3000;
		}
	
	}
	

	public virtual void  Phase1 ()
	{
		// Clears the looping set in Start so the cross-fade to the fire animation can take over.
		kingCactus.animation["kingcactuspause"].wrapMode = WrapMode.Default;
		kingCactus.animation.CrossFade("kingcactusfire");
		// Firing resumes only while the boss is not beaten.
		kingParent.GetComponent<KingCactusShoot>().enabled = hitCount < totalCount;
	}
	
	
	public virtual IEnumerator  Phase2 ()
	{
		// Hides the boss with the disappear clip at full speed and stops firing for the whole
		// repositioning.
		Instantiate(sandDust, sandDustSpawnPoint.transform.position, sandDust.transform.rotation);
		kingCactus.animation["kingcactusdissappear"].speed = 1;
		kingCactus.animation.CrossFade("kingcactusdissappear");
		kingParent.GetComponent<KingCactusShoot>().enabled = false;
		yield return new WaitForSeconds(2);
		// After the two-second vanish, the collider becomes a trigger until Phase3 makes it solid
		// again.
		collider.isTrigger = true;
		// The int overload of Random.Range excludes the upper bound, so canSpawn is 0 or 1, an
		// even chance.
		var canSpawn = Mathf.Abs(Random.Range(0, 2));

		if(canSpawn >= 1)
		{
			// On 1, a jump pad and two crates spawn and the platforms appear. The boss returns 2 s
			// later, and the platforms vanish 8 s after that.
			Instantiate(jumpPad, JumpPadSpawnPoint.transform.position, jumpPad.rotation);
			Instantiate(tntCrate, tntSpawn1.transform.position, tntCrate.rotation);
			Instantiate(tntCrate, tntSpawn2.transform.position, tntCrate.rotation);
			
			platforms[1].SetActiveRecursively(true);
			platforms[0].SetActiveRecursively(true);
			yield return new WaitForSeconds(2);
			StartCoroutine(Phase3());
			yield return new WaitForSeconds(8);
			platforms[1].SetActiveRecursively(false);
			platforms[0].SetActiveRecursively(false);
		}
		else
		{
			if(canSpawn < 1)
			{
				StartCoroutine(Phase3());
			}
		}
	}
	
	
	public virtual IEnumerator  Phase3 ()
	{
		audio.PlayOneShot(kingCactusLaugh);
		// Yields 0 or 1, so kingSpawn needs at least two entries.
		randomSpawn = Mathf.Abs(Random.Range(0, 2));
		kingParent.transform.position = kingSpawn[randomSpawn].position;
		collider.isTrigger = false;
		Instantiate(smokeBurst, smokePoint.transform.position, smokeBurst.transform.rotation);
		// Nine steps of 0.4 s each slow the reappearance over 3.6 s before the clip is stopped.
		kingCactus.animation["kingcactusdissappear"].speed = 0.9f;
		yield return new WaitForSeconds(0.4f);
		kingCactus.animation["kingcactusdissappear"].speed = 0.8f;
		yield return new WaitForSeconds(0.4f);
		kingCactus.animation["kingcactusdissappear"].speed = 0.7f;
		yield return new WaitForSeconds(0.4f);
		kingCactus.animation["kingcactusdissappear"].speed = 0.6f;
		yield return new WaitForSeconds(0.4f);
		kingCactus.animation["kingcactusdissappear"].speed = 0.5f;
		yield return new WaitForSeconds(0.4f);
		kingCactus.animation["kingcactusdissappear"].speed = 0.4f;
		yield return new WaitForSeconds(0.4f);
		kingCactus.animation["kingcactusdissappear"].speed = 0.3f;
		yield return new WaitForSeconds(0.4f);
		kingCactus.animation["kingcactusdissappear"].speed = 0.2f;
		yield return new WaitForSeconds(0.4f);
		kingCactus.animation["kingcactusdissappear"].speed = 0.1f;
		yield return new WaitForSeconds(0.4f);
		kingCactus.animation.Stop("kingcactusdissappear");
		kingParent.transform.LookAt(look);
		kingCactus.animation.CrossFade("kingcactuspause");
		// Restores normal speed so the next Phase2 plays the disappear clip at its usual rate.
		kingCactus.animation["kingcactusdissappear"].speed = 1;

		// Phase1 re-enables shooting only if the boss has not already been beaten.
		Phase1();
	}
	
	
	public virtual IEnumerator BossDefeated ()
	{
		// Turns the boss to face the main camera before the two-second pause.
		kingParent.transform.LookAt(Camera.main.transform);
		GetComponent<KingCactusShoot>().enabled = false;
		yield return new WaitForSeconds(2);
		apple.GetComponent<Boss2UI>().pauseEnd = true;
		yield return new WaitForSeconds(1);
		bossMusic.active = false;
		
		if(canPlayEndAudio) 
		{
			// Swaps the clip on apple's AudioSource, replacing whatever it held, then plays it.
			apple.audio.clip = bossDefeated;
			apple.audio.Play();
			canPlayEndAudio = false;
		}
		
		yield return new WaitForSeconds(0.01f);
		audio.PlayOneShot(explodeSound);
		// The key and the explosion use kingParent's position, so both must come before Destroy.
		key.transform.position = kingParent.transform.position;
		
		staticJumpPad.SetActiveRecursively(true);
		// The explosion spawns 5 units above the boss.
		Instantiate(explosion, kingParent.transform.position + new Vector3(0, 5, 0), explosion.transform.rotation);
		Destroy(kingParent);
	}
	
	
	/// <summary>
	/// Unity runs this as a coroutine. Only objects tagged iceblock count, and every contact adds a
	/// hit, including several within the two-second recovery.
	/// </summary>
	public virtual IEnumerator  OnCollisionEnter (Collision collision)
	{
		if(collision.gameObject.tag == "iceblock")	
		{	
			audio.PlayOneShot(explodeSound);
			kingParent.GetComponent<KingCactusShoot>().enabled = false;
			kingCactus.animation.Play("kingcactushit");
			kingCactus.animation["kingcactushit"].wrapMode = WrapMode.Once;
			hitCount++;
			yield return new WaitForSeconds(1);
			audio.PlayOneShot(kingCactusHit);
			yield return new WaitForSeconds(1);
			// Two seconds after a hit, firing resumes, unless this hit brought hitCount to
			// totalCount.
			Phase1();
		}
	}
	
	
	/// <summary>
	/// Moves a transform from start to end over roughly time seconds, one step per frame.
	/// </summary>
	public virtual IEnumerator  MoveCamera (Transform thisTransform, Vector3 startPosition, Vector3 endPosition, float time) 
	{
		float i = 0.0f;
		// The progress step is scaled by 1/time. With time 4 and 60 fps, i grows by about 0.0042
		// per frame, so the move takes roughly 240 frames.
		float rate = 1.0f/time;

		while (i < 1.0f) 
		{
			i += Time.deltaTime * rate;
			// The final step can push i past 1, but Lerp clamps it, so the transform ends exactly
			// at endPosition.
			thisTransform.position = Vector3.Lerp(startPosition, endPosition, i);
			yield return null;
		}
	}
}
