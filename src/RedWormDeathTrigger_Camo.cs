/*
 * Camo counterpart of the worm kill trigger, keyed to CamoController and EnemyDestroyPlayer_Camo.
 * A Parent-tagged collider with that controller makes the worm's audio go silent, plays the hit
 * sound and a SuperJump. Then wormdie plays, and the worm pops and is destroyed one second later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RedWormDeathTrigger_Camo : MonoBehaviour
{
	public float jumpHeight = 5.0f;
	public object controller;
	public Transform wormStarParticles;
	public GameObject worm;

	public AudioClip wormHit;
	public AudioClip enemyPop;

	public IEnumerator OnTriggerEnter (Collider col)
	{
		CamoController controller = col.GetComponent(typeof(CamoController)) as CamoController;
		if(col.CompareTag("Parent"))
		{
			if(controller != null)
			{
				(worm.GetComponent(typeof(AudioSource)) as AudioSource).enabled = false;
				// Both clips play 5 units along z from the main camera.
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0,0,5));
				controller.SuperJump(jumpHeight);
			}

			(worm.GetComponent(typeof(RedWormPatrol)) as RedWormPatrol).enabled = false;

			worm.animation.Play("wormdie");

			(col.GetComponent(typeof(EnemyDestroyPlayer_Camo)) as EnemyDestroyPlayer_Camo).enabled = false;

			// EnemyDestroyPlayer_Camo stays disabled until the worm is gone.
			yield return new WaitForSeconds(1);

			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0,0,5));

			Instantiate(wormStarParticles, worm.transform.position + new Vector3(0,2,0), wormStarParticles.transform.rotation);

			Destroy(worm);

			(col.GetComponent(typeof(EnemyDestroyPlayer_Camo)) as EnemyDestroyPlayer_Camo).enabled = true;
		}
	}

}
