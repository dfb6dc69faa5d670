/*
 * Kills a pumpkin enemy once, when an object tagged "Parent" enters this trigger. If that object
 * has a VampireController, it gets a super jump and the pop sound plays. The PumpkinPatrol on
 * pumpkinParent is then frozen, and the player's EnemyDestroyPlayer_Vampire is turned off while
 * the jump animation plays. After two seconds the star particles spawn, the parent is destroyed
 * and the kill script is turned back on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PumpkinDeathTrigger_Vampire : MonoBehaviour
{
	public float jumpHeight = 5f;
	
	public object controller;
	
	public Transform pumpkinStarParticles;
	public GameObject pumpkin;
	public GameObject pumpkinParent;
	
	public AudioClip pumpkinPop;
	public AudioClip pumpkinExplode;
	/// <summary>
	/// Set on the first qualifying entry and never cleared, so any later entries do nothing.
	/// </summary>
	private bool dying;
	
	public virtual IEnumerator OnTriggerEnter( Collider col )
	{
		VampireController controller = (VampireController)col.GetComponent(typeof(VampireController));
		
		if( col.CompareTag( "Parent" ) && !dying ) {
			dying = true;
			
			// Only the jump and pop sound depend on the VampireController; the rest of the death
			// sequence runs either way.
			if( controller != null ) {
				// The clip plays at the main camera's position, offset by 5 along world z.
				AudioSource.PlayClipAtPoint (pumpkinPop, Camera.main.transform.position + new Vector3(0,0,5));
				controller.SuperJump( jumpHeight );
			}
			((PumpkinPatrol)pumpkinParent.GetComponent(typeof(PumpkinPatrol))).speed = 0;
			((PumpkinPatrol)pumpkinParent.GetComponent(typeof(PumpkinPatrol))).attackDistance = .01f;
			// A charge already under way would blow the parent up during the wait below, which
			// would stop this coroutine before the player's kill script is back on.
			((PumpkinPatrol)pumpkinParent.GetComponent(typeof(PumpkinPatrol))).StopAllCoroutines();
			// Clears the velocity that a charge may already have given the parent.
			pumpkinParent.rigidbody.velocity = Vector3.zero;
			((EnemyDestroyPlayer_Vampire)col.GetComponent(typeof(EnemyDestroyPlayer_Vampire))).enabled = false;
			pumpkin.animation.CrossFade ("PumpkinJump");
			// The pause lets the jump animation play before the explosion, and the kill script
			// stays off for the whole of it.
			yield return new WaitForSeconds (2);
			AudioSource.PlayClipAtPoint (pumpkinExplode, Camera.main.transform.position + new Vector3(0,0,5));
			Instantiate (pumpkinStarParticles, pumpkin.transform.position, pumpkinStarParticles.transform.rotation);
			Destroy (pumpkinParent);
			((EnemyDestroyPlayer_Vampire)col.GetComponent(typeof(EnemyDestroyPlayer_Vampire))).enabled = true;
		}
	}
	
	public virtual void Main()
	{
	}
	
}
