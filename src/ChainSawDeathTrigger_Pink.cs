/*
 * Kills the chainsaw enemy when a "Parent"-tagged collider enters, bouncing a PinkController by
 * jumpHeight, then destroying chainsawParent one second later with a pop sound and star particles.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ChainSawDeathTrigger_Pink : MonoBehaviour
{
	public float jumpHeight;
	public object controller;
	public Transform chainsawStarParticles;
	public GameObject chainsaw;
	public GameObject chainsawParent;
    public AudioClip enemyPop;
    public AudioClip enemyHit;

	public ChainSawDeathTrigger_Pink()
	{
		// This is only the default bounce height; a value serialized in the Inspector replaces it.
		jumpHeight = 5f;
	}

	public IEnumerator OnTriggerEnter(Collider col)
	{
		PinkController controller = (PinkController)(col.GetComponent(typeof(PinkController)));
		
		if (col.CompareTag("Parent"))
		{
			if (controller != null)
			{
				AudioSource.PlayClipAtPoint(enemyHit, Camera.main.transform.position + new Vector3( 0, 0, 5));
				controller.SuperJump(jumpHeight);
			}
			
			((ChainsawPatrol)(chainsawParent.GetComponent(typeof(ChainsawPatrol)))).enabled = false;
			((EnemyDestroyPlayer_Pink)(col.GetComponent(typeof(EnemyDestroyPlayer_Pink)))).enabled = false;
			chainsaw.animation.Play("ChainSawDeath");
			
			yield return new WaitForSeconds(1);
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3( 0, 0, 5));
			Instantiate(chainsawStarParticles, chainsaw.transform.position, chainsawStarParticles.transform.rotation);
			// Destroying chainsawParent removes the patrol and the visual together, and
			// EnemyDestroyPlayer_Pink is re-enabled afterwards so the player can be hurt again.
			Destroy(chainsawParent);
			((EnemyDestroyPlayer_Pink)(col.GetComponent(typeof(EnemyDestroyPlayer_Pink)))).enabled = true;
		}
	}
}
