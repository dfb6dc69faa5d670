/*
 * Acid projectile that lasts two seconds; on reaching the object tagged Parent it takes one from
 * its AppleLife, plays a hit sound and removes itself.
 */
using UnityEngine;

[System.Serializable]
public class ElfAcidHit : MonoBehaviour 
{

	
	public bool canHit = true;
	public AudioClip appleHit;

	private GameObject apple;
	public AppleLife appleLife;

	public virtual void Awake()
	{
		Destroy(gameObject, 2);

	}

	public virtual void Start()
	{
		apple = GameObject.FindWithTag("Parent");
		appleLife = (AppleLife)apple.GetComponent(typeof(AppleLife));
	}

	
	public virtual void OnTriggerEnter(Collider other)
	{
		if(gameObject != null)
		{

			if(other.gameObject == apple && canHit)
			{

				appleLife.currentLife = appleLife.currentLife - 1;
				// Cleared so that a second trigger before Destroy takes effect costs no further
				// life.
				canHit = false;
				other.audio.PlayOneShot(appleHit);
				Destroy(gameObject);

			}

		}
	}

	public virtual void Main(){}
}
