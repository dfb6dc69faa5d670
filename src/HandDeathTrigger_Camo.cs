/*
 * On entry by a Parent-tagged collider, it bounces that object via CamoController.SuperJump when
 * present. It halts the hand's HandPatrol, plays HandDeath and turns off the collider's
 * EnemyDestroyPlayer_Camo. After 1 s it plays the pop sound, spawns star particles, destroys the
 * hand and turns EnemyDestroyPlayer_Camo back on.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class HandDeathTrigger_Camo : MonoBehaviour
{
	public float jumpHeight = 5f;
	public object controller;
	public Transform handStarParticles;
	public GameObject hand;
	public AudioClip enemyPop;
	public AudioClip enemyHit;
	
	public virtual IEnumerator OnTriggerEnter( Collider col )
	{
		CamoController controller = (CamoController) col.GetComponent(typeof(CamoController));
		// No flag tracks a dying hand, so each Parent-tagged entry starts its own sequence.
		if (col.CompareTag("Parent"))
		{
			if (controller != null)
			{
				// Sounds play at the main camera's position plus 5 on world z.
				AudioSource.PlayClipAtPoint(enemyHit, Camera.main.transform.position + new Vector3(0, 0, 5));
				controller.SuperJump(jumpHeight);
			}
			((HandPatrol)hand.GetComponent(typeof(HandPatrol))).enabled = false;
			hand.animation.Play("HandDeath");
			((EnemyDestroyPlayer_Camo)col.GetComponent(typeof(EnemyDestroyPlayer_Camo))).enabled = false;
			yield return new WaitForSeconds(1);
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
			UnityEngine.Object.Instantiate(handStarParticles, hand.transform.position, handStarParticles.transform.rotation);
			UnityEngine.Object.Destroy(hand);
			((EnemyDestroyPlayer_Camo)col.GetComponent(typeof(EnemyDestroyPlayer_Camo))).enabled = true;
		}
	}
	
	public virtual void Main()
	{
	}
	
}
