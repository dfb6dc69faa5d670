/*
 * Seed pickup for the two dash scenes. Start finds the Parent-tagged object and takes its
 * DashScore in scene 64 or its DashScore_Privalin in scene 65. When the Parent-tagged object
 * enters the trigger, the matching scorer gets canAddSeed set, particles spawn, the seed
 * deactivates and the sound plays from that object.
 */
using UnityEngine;

[System.Serializable]
public class SeedDash : MonoBehaviour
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
		// Only the reference for the loaded scene is set. In any other scene OnTriggerEnter
		// matches neither branch and does nothing.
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
				dashScore.canAddSeed = true;
				Instantiate(seedParticle, gameObject.transform.position, seedParticle.transform.rotation);
				// The seed is deactivated once it is collected, so it cannot be collected a second
				// time.
				gameObject.SetActiveRecursively(false);
				if (canPlaySound)
					apple.audio.PlayOneShot(seedSound);
			}
		}
		else if (Application.loadedLevel == 65)
		{
			if (other.tag == "Parent")
			{
				dashScorePrivalin.canAddSeed = true;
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
