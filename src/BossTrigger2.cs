/*
 * A boss-fight floor button. When the "Parent" object enters, it hides buttonTop and sets
 * readyToHit2 on the FinalBossManager that Start found on lumbricus.
 */
using System;
using UnityEngine;

[Serializable]
public class BossTrigger2 : MonoBehaviour
{

	public GameObject lumbricus;

	public AudioClip buttonClick;

	public GameObject buttonTop;

	public bool canPlaySound;

	public FinalBossManager finalBossManager;

	public BossTrigger2()
	{
		this.canPlaySound = true;
	}

	public virtual void Start()
	{
		this.finalBossManager = (FinalBossManager)this.lumbricus.GetComponent(typeof(FinalBossManager));
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Parent"))
		{
			this.buttonTop.SetActiveRecursively(false);
			// canPlaySound limits the click to once per visit, and OnTriggerExit re-arms it. The
			// hidden buttonTop and readyToHit2 stay as they are on exit.
			if (this.canPlaySound)
			{
				AudioSource.PlayClipAtPoint(this.buttonClick, Camera.main.transform.position);
				this.canPlaySound = false;
			}
			this.finalBossManager.readyToHit2 = true;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Parent"))
		{
			this.canPlaySound = true;
		}
	}

}
