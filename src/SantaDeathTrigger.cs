/*
 * Handles the player hitting Santa. A Parent-tagged collider entering the trigger bounces the
 * player with RedController.SuperJump, plays the hit animation, switches the player's
 * EnemyDestroyPlayer off for 1.2 s, spawns star particles and counts the hit. Update reads
 * hitCount every frame: after the first hit it lets SantaBattleManager spawn elves, and at three
 * it starts AfterDeath once. AfterDeath disables Santa's movement and battle scripts, stops its
 * rigidbody, signals Boss3UI, plays clips and pushes Santa away. It then deactivates Santa's
 * parent and lets the Finish-tagged apple fall.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class SantaDeathTrigger : MonoBehaviour
{
	public float jumpHeight = 10.0f;
	public object controller;
	public Transform wormStarParticles;
	public GameObject santa;
	public GameObject santaParent;
	private GameObject apple;
	private int hitCount;
	private GameObject greenApple;
	public Transform endPoint;
	private float rotSpeed = 50;
	public AudioClip santaHit;
	
	public AudioClip hiHoSilver;
	public AudioClip bossDefeated;
	
	public GameObject gameMusic;
	public bool canPlayAudio = true;
	private bool isDefeated;
	
	public AudioClip santaHit2;
	
	public virtual void Awake ()
	{
		greenApple = GameObject.FindWithTag("Finish");
		apple = GameObject.FindWithTag("Parent");
	}

	public virtual IEnumerator OnTriggerEnter (Collider col)
	{
		// The controller is null when the collider has no RedController. In that case the jump,
		// the sound and the collider toggle are skipped, but a Parent-tagged collider still plays
		// the hit and adds to the count.
		RedController controller = col.GetComponent(typeof(RedController)) as RedController;
		if (col.CompareTag("Parent"))
		{
			if (controller != null)
			{		
				// The trigger collider stays off until 1.2 s later, so the overlap cannot start
				// more hits during the hit animation.
				collider.enabled = false;
				santaParent.audio.PlayOneShot(santaHit);
				controller.SuperJump(jumpHeight);
			}
			santa.animation.Stop();
			santa.animation.Play("santaHit");
			(apple.GetComponent(typeof(EnemyDestroyPlayer)) as EnemyDestroyPlayer).enabled = false;
			Instantiate(wormStarParticles, santa.transform.position + new Vector3(0,2,0), wormStarParticles.transform.rotation);
			yield return new WaitForSeconds (1.2f);
			collider.enabled = true;
			santa.animation.Stop("santaHit");
			
			hitCount++;
			(apple.GetComponent(typeof(EnemyDestroyPlayer)) as EnemyDestroyPlayer).enabled = true;
			santa.animation.CrossFadeQueued("reindeerfly",3);
			yield return new WaitForSeconds (0.1f);
			// On the third hit no extra clip plays, and Update runs the defeat sequence.
			if (hitCount < 3)
				santaParent.audio.PlayOneShot(santaHit2);
			else
				yield break;
		}
	}

	//victory stuff
	
	public virtual void Update ()
	{
		// isDefeated starts AfterDeath once, though hitCount stays at 3.
		if (hitCount == 3 && !isDefeated)
		{
			isDefeated = true;
			StartCoroutine(AfterDeath());
		}
		// This runs every frame after the first hit and sets the same flag again.
		if (hitCount > 0)
			(santaParent.GetComponent(typeof(SantaBattleManager)) as SantaBattleManager).canSpawnElf = true;
	}

	public virtual IEnumerator AfterDeath ()
	{
		santa.animation.Play("santaHit");
		(apple.GetComponent(typeof(EnemyDestroyPlayer)) as EnemyDestroyPlayer).enabled = false;
		(santaParent.GetComponent(typeof(SantaMove)) as SantaMove).enabled = false;
		(santaParent.GetComponent(typeof(SantaBattleManager)) as SantaBattleManager).enabled = false;
		
		// SantaMove is disabled above, so nothing overwrites this zeroed velocity.
		santaParent.rigidbody.velocity = Vector3.zero;
		santaParent.rigidbody.angularVelocity = Vector3.zero;
		
		Vector3 faceDir = (Camera.main.transform.position - santaParent.transform.position);
		faceDir.y = 0;
		// This turn runs once, not every frame, so it moves at most rotSpeed × deltaTime degrees.
		// For example, 50 × 0.02 gives 1 degree.
		Quaternion rot = Quaternion.FromToRotation( Vector3.forward, faceDir );
		santaParent.transform.rotation = Quaternion.RotateTowards(santaParent.transform.rotation, rot, rotSpeed * Time.deltaTime);
		
		yield return new WaitForSeconds (1.2f);
		santa.animation.Stop("santaHit");
		santa.animation.CrossFadeQueued("reindeerfly",3,QueueMode.PlayNow);
		
		yield return new WaitForSeconds (2);
		
		(apple.GetComponent(typeof(Boss3UI)) as Boss3UI).pauseEnd = true;
		yield return new WaitForSeconds (1);
		
		if (canPlayAudio)
		{
			santaParent.audio.PlayOneShot(hiHoSilver);
			canPlayAudio = false;
		}
		yield return new WaitForSeconds (2);
		// Two 1000-unit forces launch Santa upward and backward.
		santaParent.rigidbody.AddForce(Vector3.up * 1000);
		santaParent.rigidbody.AddForce(Vector3.back * 1000);
		
		yield return new WaitForSeconds (2);
		gameMusic.active = false;
		apple.audio.PlayOneShot(bossDefeated);
		// This deactivates Santa's parent and its children, then gravity drops the Finish-tagged
		// apple.
		santaParent.SetActiveRecursively(false);
		greenApple.rigidbody.useGravity = true;
	}

	public virtual void  Main ()
	{
	}
}
