/*
 * Keeps the count of seeds collected through SeedDestroy and writes "n / 10" to the Label-tagged
 * UILabel every frame. At 10 it calls FinishSeed. FinishSeed silences the seed-tagged pickup,
 * plays the completion clip once, turns on the hidden particle effect and sets
 * ApplePickup.gotAllSeeds.
 */
using UnityEngine;
[System.Serializable]
public class SeedManager : MonoBehaviour
{
	public int seedCount;
	public int totalCount = 10;
	
	private GameObject seedLabel;
	
	public GameObject seedParticle;
	public AudioClip seedSound;
	
	private GameObject seed;
	
	public bool canPlaySeed = true;
	
	public virtual void Awake ()
	{
		seedLabel = GameObject.FindWithTag("Label");
		// The particle object stays inactive until every seed is collected. FinishSeed reactivates
		// it.
		seedParticle.active = false;
		// Only the first object found with the seed tag is kept, so FinishSeed can only silence
		// that one.
		seed = GameObject.FindWithTag("seed");
	}
	

	public virtual void  Update ()
	{
		// A count outside 0 to 10 matches no case, so the label keeps its last text.
		switch(seedCount)
		{
		case 0:
			(seedLabel.GetComponent(typeof(UILabel)) as UILabel).text = "0 / 10";
			break;
		case 1:
			(seedLabel.GetComponent(typeof(UILabel)) as UILabel).text = "1 / 10";
			break;
		case 2:
			(seedLabel.GetComponent(typeof(UILabel)) as UILabel).text = "2 / 10";
			break;
		case 3:
			(seedLabel.GetComponent(typeof(UILabel)) as UILabel).text = "3 / 10";
			break;
		case 4:
			(seedLabel.GetComponent(typeof(UILabel)) as UILabel).text = "4 / 10";
			break;
		case 5:
			(seedLabel.GetComponent(typeof(UILabel)) as UILabel).text = "5 / 10";
			break;
		case 6:
			(seedLabel.GetComponent(typeof(UILabel)) as UILabel).text = "6 / 10";
			break;
		case 7:
			(seedLabel.GetComponent(typeof(UILabel)) as UILabel).text = "7 / 10";
			break;
		case 8:
			(seedLabel.GetComponent(typeof(UILabel)) as UILabel).text = "8 / 10";
			break;
		case 9:
			(seedLabel.GetComponent(typeof(UILabel)) as UILabel).text = "9 / 10";
			break;
		case 10:
			(seedLabel.GetComponent(typeof(UILabel)) as UILabel).text = "10 / 10";
			// FinishSeed runs on every frame that the count stays at 10.
			FinishSeed();
			break;
		}
	}

	public virtual void FinishSeed ()
	{
		if (seedParticle != null)
		{
			if (seed.active)
				(seed.GetComponent(typeof(SeedDestroy)) as SeedDestroy).canPlaySound = false;
			// canPlaySeed makes the completion clip play only once, even though FinishSeed repeats
			// every frame.
			if (canPlaySeed)
			{
				audio.PlayOneShot(seedSound);
				canPlaySeed = false;
			}
			seedParticle.active = true;
			seedParticle.particleEmitter.emit = true;
			(GetComponent(typeof(ApplePickup)) as ApplePickup).gotAllSeeds = true;
		}
	}

	public virtual void  Main ()
	{
	}
}
