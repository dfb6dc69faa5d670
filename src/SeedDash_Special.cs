/*
 * Pickup for the special seed in the two dash scenes. Start picks DashScore in scene 64 or
 * DashScore_Privalin in scene 65 from the Parent-tagged object. When that object enters the
 * trigger, the scorer gets canAddSpecial set, particles spawn, the seed deactivates and the sound
 * plays.
 */
using UnityEngine;

[System.Serializable]
public class SeedDash_Special : MonoBehaviour
{
	public GameObject seedParticle;
	public AudioClip seedSound;
	public bool canPlaySound = true;
	
	private DashScore dashScore;
	private DashScore_Privalin dashScorePrivalin;
	private GameObject apple;
	
	public virtual void Start ()
	{
		apple = GameObject.FindWithTag("Parent");
		// Only the scorer for the loaded scene is fetched, and the trigger branches test the same
		// scene numbers.
		if (Application.loadedLevel == 64)
			dashScore = apple.GetComponent(typeof(DashScore)) as DashScore;
		if (Application.loadedLevel == 65)
			dashScorePrivalin = apple.GetComponent(typeof(DashScore_Privalin)) as DashScore_Privalin;
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		if (Application.loadedLevel == 64)
		{
			if (other.tag == "Parent")
			{
				// This sets canAddSpecial rather than canAddSeed, so the scorer counts this pickup
				// separately from ordinary seeds.
				dashScore.canAddSpecial = true;
				Instantiate(seedParticle, gameObject.transform.position, seedParticle.transform.rotation);
				gameObject.SetActiveRecursively(false);
				if (canPlaySound)
					apple.audio.PlayOneShot(seedSound);
			}
		}
		else if (Application.loadedLevel == 65)
		{
			if (other.tag == "Parent")
			{
				dashScorePrivalin.canAddSpecial = true;
				Instantiate(seedParticle, gameObject.transform.position, seedParticle.transform.rotation);
				gameObject.SetActiveRecursively(false);
				if (canPlaySound)
					apple.audio.PlayOneShot(seedSound);
			}
		}
	}

	public virtual void  Main ()
	{
	}
}
