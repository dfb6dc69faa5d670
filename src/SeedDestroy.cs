/*
 * When a Parent-tagged collider enters the trigger, this adds one to that object's
 * SeedManager.seedCount, spawns particles and deactivates the seed. The sound plays unless
 * SeedManager.FinishSeed has turned canPlaySound off.
 */
using UnityEngine;
[System.Serializable]
public class SeedDestroy : MonoBehaviour
{
	public GameObject seedParticle;
	public AudioClip seedSound;
	public bool canPlaySound = true;
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag("Parent"))
		{
			(other.GetComponent(typeof(SeedManager)) as SeedManager).seedCount += 1;
			Instantiate(seedParticle, gameObject.transform.position, seedParticle.transform.rotation);
			gameObject.SetActiveRecursively(false);
			if (canPlaySound)
				other.audio.PlayOneShot(seedSound);
		}
	}

	public virtual void  Main ()
	{
	}
}
