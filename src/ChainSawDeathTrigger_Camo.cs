/*
 * Runs the same chainsaw kill sequence as the other colour variants, keyed to CamoController and
 * EnemyDestroyPlayer_Camo on the entering collider, which must carry the "Parent" tag.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ChainSawDeathTrigger_Camo : MonoBehaviour
{
	public float jumpHeight;
	public object controller;
	public Transform chainsawStarParticles;
	public GameObject chainsaw;
	public GameObject chainsawParent;
	
	GameObject apple;
    public AudioClip enemyPop;
    public AudioClip enemyHit;

	public ChainSawDeathTrigger_Camo()
	{
		jumpHeight = 5f;
	}

	public IEnumerator OnTriggerEnter(Collider col)
	{
		CamoController controller = (CamoController)(col.GetComponent(typeof(CamoController)));
		
		if (col.CompareTag("Parent"))
		{
			// Without a CamoController the chainsaw still dies, but there is no hit sound or
			// bounce.
			if (controller != null)
			{
				AudioSource.PlayClipAtPoint(enemyHit, Camera.main.transform.position + new Vector3( 0, 0, 5));
				controller.SuperJump(jumpHeight);
			}
			
			((ChainsawPatrol)(chainsawParent.GetComponent(typeof(ChainsawPatrol)))).enabled = false;
			((EnemyDestroyPlayer_Camo)(col.GetComponent(typeof(EnemyDestroyPlayer_Camo)))).enabled = false;
			chainsaw.animation.Play("ChainSawDeath");
			
			// The one-second wait lets the ChainSawDeath animation play before the object is
			// destroyed, and the player's damage component stays disabled for that whole time.
			yield return new WaitForSeconds(1);
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3( 0, 0, 5));
			Instantiate(chainsawStarParticles, chainsaw.transform.position, chainsawStarParticles.transform.rotation);
			Destroy(chainsawParent);
			((EnemyDestroyPlayer_Camo)(col.GetComponent(typeof(EnemyDestroyPlayer_Camo)))).enabled = true;
		}
	}
}
