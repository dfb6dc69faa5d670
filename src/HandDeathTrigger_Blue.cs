/*
 * When a Parent-tagged collider enters, it bounces that object through BlueController.SuperJump if
 * it has one. It stops the hand's HandPatrol, plays HandDeath and disables the collider's
 * EnemyDestroyPlayer_Blue. One second later it plays the pop sound, spawns star particles at the
 * hand, destroys the hand and re-enables EnemyDestroyPlayer_Blue.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class HandDeathTrigger_Blue : MonoBehaviour
{
	public float jumpHeight = 5f;
	public object controller;
	public Transform handStarParticles;
	public GameObject hand;
	public AudioClip enemyPop;
	public AudioClip enemyHit;
	/// <summary>
	/// This is set on the first valid entry and never cleared, so later entries during or after the
	/// 1 s wait do nothing.
	/// </summary>
	private bool dying;
	
	public virtual IEnumerator OnTriggerEnter( Collider col )
	{
		BlueController controller = (BlueController) col.GetComponent(typeof(BlueController));
		if (col.CompareTag("Parent") && !dying)
		{
			dying = true;
			if (controller != null)
			{
				// Both clips play 5 units along world z from the main camera.
				AudioSource.PlayClipAtPoint(enemyHit, Camera.main.transform.position + new Vector3(0, 0, 5));
				controller.SuperJump(jumpHeight);
			}
			((HandPatrol)hand.GetComponent(typeof(HandPatrol))).enabled = false;
			hand.animation.Play("HandDeath");
			((EnemyDestroyPlayer_Blue)col.GetComponent(typeof(EnemyDestroyPlayer_Blue))).enabled = false;
			yield return new WaitForSeconds(1);
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
			UnityEngine.Object.Instantiate(handStarParticles, hand.transform.position, handStarParticles.transform.rotation);
			UnityEngine.Object.Destroy(hand);
			((EnemyDestroyPlayer_Blue)col.GetComponent(typeof(EnemyDestroyPlayer_Blue))).enabled = true;
		}
	}
	
	public virtual void Main()
	{
	}
	
}
