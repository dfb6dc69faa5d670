/*
 * Awake hides the object tagged "Finish" and finds the player tagged "Parent"; OnTriggerEnter
 * handles each stomp and has KingWormBattleManager run AfterHit. KingFlee is the exit: roar, UI
 * pause, jump away, victory sound, reveal of the hidden object, boss deactivated and camera reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stomp trigger on the boss. Each player entry bounces the player and adds a hit, and KingFlee
/// runs once hitCount is above 2.
/// </summary>
[Serializable]
public class KingWormDeathTriggerW4 : MonoBehaviour
{
	public float jumpHeight = 10;
	public object controller;
	public Transform wormStarParticles;
	
	public GameObject king;
	public GameObject kingParent;
	
	private GameObject apple;
	
	/// <summary>
	/// Update compares this with 2; the default of 3 is already above it, so the serialized value
	/// decides when fleeing starts.
	/// </summary>
	public int hitCount = 3;
	
	private GameObject greenApple;
	public AudioClip lumbricusRoar;
	public AudioClip enemyPop;
	public GameObject gameMusic;
	public AudioClip bossDefeated;
	public AudioClip kingLaugh;
	public bool canPlayDefeat = true;
	public bool canLaugh = true;
	/// <summary>
	/// Set before KingFlee starts so Update starts it only once.
	/// </summary>
	private bool isFleeing;
	
	public void /* Unity */ Awake () {
		greenApple = GameObject.FindWithTag("Finish");
		// Gravity stays off while hidden and is turned back on when KingFlee reveals the object.
		greenApple.rigidbody.useGravity = false;
		greenApple.SetActiveRecursively(false);
		
		apple = GameObject.FindWithTag("Parent");
	}
	
	public void /* Unity */ Update () {
		if (hitCount > 2 && !isFleeing) {
			isFleeing = true;
			StartCoroutine(KingFlee());
		}
	}

	public IEnumerator KingFlee () {
	
		// Looping overrides the once-only roar set in KingWormBattleManager.Awake, so the roar
		// lasts through the 2 s wait.
		king.animation["KingRoar"].wrapMode = WrapMode.Loop;
		
		king.animation.Play("KingRoar");
		yield return new WaitForSeconds(2);
		
		apple.GetComponent<Boss4UI>().pauseEnd = true;
		
		yield return new WaitForSeconds(1);
		
		king.animation.CrossFade("KingJump");
		if (canLaugh) {
			kingParent.audio.clip = kingLaugh;
			kingParent.audio.Play();
			canLaugh = false;
		}
		
		yield return new WaitForSeconds(1);
		
		kingParent.rigidbody.useGravity = false;
		kingParent.rigidbody.AddForce(Vector3.up * 5000);
		
		yield return new WaitForSeconds(2);
		
		gameMusic.active = false;
		
		if (canPlayDefeat) {
			apple.audio.clip = bossDefeated;
			apple.audio.Play();
			apple.audio.volume = 0.5F;
			canPlayDefeat = false;
		}
		
		//Make the green apple appear
		greenApple.rigidbody.useGravity = true;
		greenApple.SetActiveRecursively(true);
		
		kingParent.SetActiveRecursively(false);
		
		Camera.main.GetComponent<CameraScrolling>().distance = 10;
		apple.GetComponent<CameraTargetAttributes>().heightOffset = 0;
	}

	/// <summary>
	/// Only colliders tagged "Parent" count; the bounce needs a RedController, but hitCount rises
	/// either way.
	/// </summary>
	public IEnumerator OnTriggerEnter (Collider col) {
		RedController controller = col.GetComponent<RedController>();
		
		if (col.CompareTag("Parent")) {
			if (controller != null) {
				kingParent.audio.PlayOneShot(enemyPop);
				controller.SuperJump(jumpHeight);
			}
			
			hitCount += 1;
			// Stops the same stomp from counting again; the collision returns after 0.01 + 2 + 1 +
			// 5 = 8.01 s.
			Physics.IgnoreCollision(col, gameObject.collider, true);
			yield return new WaitForSeconds(0.01f);
			kingParent.audio.PlayOneShot(lumbricusRoar);
			king.animation.Play("KingCharge");
			// On layer 1 at weight 0.4 the roar blends over the charge clip rather than replacing
			// it.
			king.animation["KingRoar"].layer = 1;
			king.animation.Play("KingRoar");
			king.animation["KingRoar"].weight = 0.4f;
			
			// The player cannot be destroyed by the boss for the 2 s after a stomp.
			apple.GetComponent<EnemyDestroyPlayer>().enabled = false;
			
			Instantiate(wormStarParticles, king.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
			
			yield return new WaitForSeconds(2);
			
			apple.GetComponent<EnemyDestroyPlayer>().enabled = true;
			
			king.animation.Stop();
			
			
			yield return new WaitForSeconds(1);
			
			// Started on the manager so AfterHit runs on that component.
			kingParent.GetComponent<KingWormBattleManager>().StartCoroutine(kingParent.GetComponent<KingWormBattleManager>().AfterHit());
				
				yield return new WaitForSeconds(5);
			
			
			
			if (gameObject != null) Physics.IgnoreCollision(col, gameObject.collider, false);
			
			
		}
	}
}
