/*
 * Handles a boss hit when an object tagged "spider" enters this trigger. Start caches both
 * witches' movement scripts and the FinalBossManager on lumbricus. The hit plays WitchHit and
 * explosions at both witches, nearly stops them and pushes them back, and after the animation
 * resumes flight at speed 20. It then increments both this script's and the manager's hitCount and
 * sets the manager's canDeactivate.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BossForceField : MonoBehaviour
{

	public GameObject lumbricus;

	public GameObject witch1;

	public GameObject witch2;

	public GameObject animatedWitch1;

	public GameObject animatedWitch2;

	public GameObject forceExplosion;

	public AudioClip explodeSound;

	public AudioClip witchHit;

	public AudioClip witchFlee;

	public int hitCount;

	public AudioClip witchScream;

	public Witch1_Movement witch1Movement;

	public Witch2_Movement witch2Movement;

	public FinalBossManager finalBossManager;

	public BossForceField()
	{
	}

	public virtual void Start()
	{
		this.witch1Movement = (Witch1_Movement)this.witch1.GetComponent(typeof(Witch1_Movement));
		this.witch2Movement = (Witch2_Movement)this.witch2.GetComponent(typeof(Witch2_Movement));
		this.finalBossManager = (FinalBossManager)this.lumbricus.GetComponent(typeof(FinalBossManager));
	}

	public virtual IEnumerator OnTriggerEnter(Collider other)
	{
		if (other.tag == "spider")
		{
			print("Witch1 Entered Trigger");
			this.animatedWitch1.animation.Play("WitchHit");
			this.animatedWitch2.animation.Play("WitchHit");
			Instantiate(this.forceExplosion, this.witch1.transform.position, Quaternion.identity);
			Instantiate(this.forceExplosion, this.witch2.transform.position, Quaternion.identity);
			AudioSource.PlayClipAtPoint(this.explodeSound, Camera.main.transform.position);
			this.witch1Movement.speed = 0.01f;
			this.witch1.rigidbody.AddForce(Vector3.back * 500);
			this.witch2Movement.speed = 0.01f;
			this.witch2.rigidbody.AddForce(Vector3.back * 500);
			// Turning the witch colliders into triggers lets them pass through solid colliders
			// while they are pushed back.
			this.witch1.collider.isTrigger = true;
			this.witch2.collider.isTrigger = true;
			// The wait uses the length of animatedWitch1's WitchHit clip for both witches.
			yield return new WaitForSeconds(this.animatedWitch1.animation["WitchHit"].length);
			this.animatedWitch1.animation.Play("WitchWormFly");
			this.animatedWitch2.animation.Play("WitchWormFly");
			this.witch1Movement.speed = 20f;
			this.witch2Movement.speed = 20f;
			this.finalBossManager.hitCount = this.finalBossManager.hitCount + 1;
			this.hitCount++;
			// The local hitCount picks a voice clip for the first, second and third hits. Any
			// later hit plays none.
			if (this.hitCount == 1)
			{
				this.lumbricus.audio.PlayOneShot(this.witchHit);
			}
			if (this.hitCount == 2)
			{
				this.lumbricus.audio.PlayOneShot(this.witchFlee);
			}
			if (this.hitCount == 3)
			{
				this.lumbricus.audio.PlayOneShot(this.witchScream);
			}
			this.finalBossManager.canDeactivate = true;
		}
	}

}
