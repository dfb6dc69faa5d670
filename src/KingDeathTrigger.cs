/*
 * Runs the king worm boss fight: after a five-second intro, bombs drop on a repeating timer, and
 * each entry of the collider tagged "Parent" into this trigger counts as a hit on the boss. The
 * first two hits play a stagger sequence that suspends the player's damage and the boss's flight
 * path, switches to the second camera, then restores everything and restarts bombs at a faster
 * rate. The third hit runs the death sequence in KillKing, which reveals the green apple, plays
 * the victory clip and destroys the boss.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class KingDeathTrigger : MonoBehaviour {
	
	public float jumpHeight = 5.0f;
	public System.Object controller;
	public Transform wormStarParticles; 
	public GameObject kingWorm;
	public GameObject kingParent;
	private GameObject apple;
	public Camera camera1;
	public Camera camera2;
	public int hitCount;
	public Transform bomb;
	public Transform explosion;
	public Transform bombDropPoint;
	private GameObject greenApple;
	private GameObject kingCollider;
	public AudioClip lumbricusHit;
	public AudioClip lumbricusTaunt;
	public AudioClip lumbricusIdle;
	public AudioClip bombDrop;
	public AudioClip enemyPop;
	public GameObject gameMusic;
	public AudioClip bossDefeated;
	
	public void Awake () 
	{
		// FindWithTag returns only active objects, so the apple is fetched here, before Start
		// deactivates it.
		greenApple=GameObject.FindWithTag("Finish");
		kingCollider=GameObject.FindWithTag("kingWorm");
	}
	
	public IEnumerator Start () 
	{
		greenApple.SetActiveRecursively(false);
		camera1.enabled=true;
		camera2.enabled=false;
		hitCount=0;
		yield return new WaitForSeconds (5);
		// The intro ends after five seconds with the Boss1UI start pop-up, as the other bosses'
		// managers show theirs; bombs start a second later, then drop every two seconds.
		((Boss1UI)GameObject.FindWithTag("Parent").GetComponent(typeof(Boss1UI))).startUI=true;
		InvokeRepeating("Bomb", 1, 2);
	}
	
	public IEnumerator OnTriggerEnter (Collider col) 
	{
		apple=GameObject.FindWithTag("Parent");
		// This can be null when the entering collider has no RedController; a "Parent"-tagged
		// collider still scores a hit, just without the bounce.
		RedController controller= (RedController)col.GetComponent(typeof(RedController));
		if (col.CompareTag("Parent"))
		{
			if (controller!=null)
			{
				AudioSource.PlayClipAtPoint(lumbricusHit, Camera.main.transform.position);
				AudioSource.PlayClipAtPoint(enemyPop,Camera.main.transform.position+new Vector3(0,0,5));
				controller.SuperJump(jumpHeight);
			}

			// KillKing runs synchronously up to its first yield, so hitCount is already
			// incremented when the check below runs: for example, hit 1 gives 1 and hit 2 gives 2,
			// so both stagger, while hit 3 gives 3, which skips the stagger and plays the death.
			StartCoroutine(KillKing());
			yield return new WaitForSeconds(0.1f);
			if (hitCount<3)
			{
				kingWorm.animation.CrossFade("kinghit");
				Instantiate(wormStarParticles, kingWorm.transform.position+new Vector3(-3,2,-12),wormStarParticles.transform.rotation);
				((EnemyDestroyPlayer)apple.GetComponent(typeof(EnemyDestroyPlayer))).enabled=false;
				((KingFlightPath)kingParent.GetComponent(typeof(KingFlightPath))).enabled=false;
				// With the trigger off, OnTriggerEnter stops firing, so no further hits register
				// until the trigger is restored below.
				collider.isTrigger=false;
				// Stops the repeating Bomb calls during the stagger.
				CancelInvoke();
				yield return new WaitForSeconds(0.9f);
				audio.PlayOneShot(lumbricusIdle);
				((RedController)apple.GetComponent(typeof(RedController))).SpawnPoint();
				kingParent.rigidbody.AddForce(Vector3.up*1000);
				kingWorm.animation.Play("kingflight");
				camera1.enabled=false;
				camera2.enabled=true;
				yield return new WaitForSeconds(1);
				((RedController)apple.GetComponent(typeof(RedController))).enabled=false;
				yield return new WaitForSeconds(2);
				audio.PlayOneShot(lumbricusTaunt);
				kingWorm.animation.Stop("kingflight");
				yield return new WaitForSeconds(1);
				((RedController)apple.GetComponent(typeof(RedController))).enabled=true;
				collider.isTrigger=true;
				camera1.enabled=true;
				camera2.enabled=false;
				((EnemyDestroyPlayer)apple.GetComponent(typeof(EnemyDestroyPlayer))).enabled=true;
				((KingFlightPath)kingParent.GetComponent(typeof(KingFlightPath))).enabled=true;
				kingWorm.animation.Play("kingflight");
				yield return new WaitForSeconds(5);
				// After each stagger, bombs fall every second instead of every two.
				InvokeRepeating("Bomb", 1, 1);
			}
		}
	}
	
	public IEnumerator KillKing()
	{
		hitCount+=1;
		if (hitCount>=3)
		{
			((RedController)apple.GetComponent(typeof(RedController))).SpawnPoint();
			((RedController)apple.GetComponent(typeof(RedController))).canControl=false;
			kingCollider.collider.isTrigger=true;
			kingParent.collider.isTrigger=true;
			// Stops bombs for the rest of the fight.
			CancelInvoke();
			kingWorm.animation.Play("kingdeath");
			camera2.enabled=true;
			camera1.enabled=false;
			((KingFlightPath)kingParent.GetComponent(typeof(KingFlightPath))).enabled=false;
			kingParent.rigidbody.AddForce(Vector3.up*2000);
			yield return new WaitForSeconds(2);
			((Boss1UI)apple.GetComponent(typeof(Boss1UI))).pauseEnd=true;
			yield return new WaitForSeconds(2);
			gameMusic.audio.Stop();
			((RedController)apple.GetComponent(typeof(RedController))).canControl=true;
			greenApple.SetActiveRecursively(true);
			greenApple.rigidbody.useGravity=true;
			camera1.enabled=true;
			camera2.enabled=false;
			((CameraScrolling)camera1.GetComponent(typeof(CameraScrolling))).distance=15;
			apple.audio.clip=bossDefeated;
			apple.audio.volume=0.5f;
			apple.audio.Play();
			Destroy(kingParent);
		}
		
	}
	
	public void Bomb()
	{
		Instantiate(bomb, bombDropPoint.transform.position, bomb.transform.rotation);
		AudioSource.PlayClipAtPoint(bombDrop, transform.position);
	}
	
	/// <summary>
	/// Unity calls Reset when the component is added in the editor, so the object always gets a
	/// trigger collider to detect hits.
	/// </summary>
	public void Reset () 
	{
		if (collider == null)
			gameObject.AddComponent(typeof(BoxCollider));
		collider.isTrigger = true;
	}
}
