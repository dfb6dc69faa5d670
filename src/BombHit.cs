/*
 * A bomb hitbox that Awake schedules for destruction after 0.5 s. If the "Parent" object enters it
 * first, it calls RedController.OnDeath. While AppleLife.currentLife is still above zero, it also
 * plays the AppleCollect animation and the hit sound.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BombHit : MonoBehaviour
{

	public AudioClip appleHit;

	public float jumpHeight;

	private GameObject redApple;

	private GameObject apple;

	public AppleLife appleLife;

	public RedController controller;

	public BombHit()
	{
		this.jumpHeight = 20f;
	}

	public virtual void Awake()
	{
		UnityEngine.Object.Destroy(this.gameObject, 0.5f);
		this.redApple = GameObject.FindWithTag("Player");
		this.apple = GameObject.FindWithTag("Parent");
	}

	public virtual void Start()
	{
		this.appleLife = (AppleLife)this.apple.GetComponent(typeof(AppleLife));
		this.controller = (RedController)this.apple.GetComponent(typeof(RedController));
	}

	public virtual IEnumerator OnTriggerEnter(Collider other)
	{
		if (other.gameObject == this.apple)
		{
			// Clearing isTrigger and ignoring the collision stops this bomb from registering the
			// same hit again during the 0.1 s wait before it is destroyed.
			this.collider.isTrigger = false;
			Physics.IgnoreCollision(other.collider, this.collider);
			this.controller.OnDeath();
			if (0 < this.appleLife.currentLife)
			{
				this.redApple.animation.Play("AppleCollect");
				this.apple.audio.PlayOneShot(this.appleHit);
			}
			yield return new WaitForSeconds(0.1f);
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

}
