/*
 * Destroys a bat when the object tagged "Parent" enters this trigger. Start caches that object,
 * its VampireController and EnemyDestroyPlayer_Vampire, and the bat's BatPatrol, and
 * OnTriggerEnter relies on all of these, so Start must have run before any contact. On contact the
 * player gets a SuperJump if it has a VampireController, then the bat's patrol and wing animation
 * stop, a pop sound and star particles play, and the bat is removed.
 */
using System;
using UnityEngine;

[Serializable]
public class BatDeathTrigger_Vampire : MonoBehaviour
{

	public float jumpHeight;

	public Transform StarParticles;

	public GameObject bat;

	public AudioClip wormHit;

	public AudioClip enemyPop;

	private GameObject apple;

	public VampireController controller;

	public BatPatrol batPatrol;

	public EnemyDestroyPlayer_Vampire enemyDestroyPlayer;

	public BatDeathTrigger_Vampire()
	{
		this.jumpHeight = 5f;
	}

	public virtual void Start()
	{
		this.apple = GameObject.FindWithTag("Parent");
		this.controller = (VampireController)this.apple.GetComponent(typeof(VampireController));
		this.batPatrol = (BatPatrol)this.bat.GetComponent(typeof(BatPatrol));
		this.enemyDestroyPlayer = (EnemyDestroyPlayer_Vampire)this.apple.GetComponent(typeof(EnemyDestroyPlayer_Vampire));
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.gameObject == this.apple)
		{
			if (this.controller != null)
			{
				((AudioSource)this.bat.GetComponent(typeof(AudioSource))).enabled = false;
				// Both clips play at the main camera's position shifted 5 units along world z, not
				// at the bat's position.
				AudioSource.PlayClipAtPoint(this.wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));
				this.controller.SuperJump(this.jumpHeight);
			}
			this.bat.animation.Stop("batWingFlap");
			this.batPatrol.enabled = false;
			this.enemyDestroyPlayer.enabled = false;
			AudioSource.PlayClipAtPoint(this.enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
			Instantiate(this.StarParticles, this.bat.transform.position + new Vector3(0, 2, 0), this.StarParticles.transform.rotation);
			UnityEngine.Object.Destroy(this.bat);
			this.enemyDestroyPlayer.enabled = true;
		}
	}

}
