/*
 * Works as a bomb fuse. Update adds frame time to lifeTime, and once it reaches destroyTime (3 s
 * by default) it plays the explosion sound on the "Parent" object's AudioSource, spawns the
 * explosion at the bomb and destroys the bomb.
 */
using System;
using UnityEngine;

[Serializable]
public class BombKill : MonoBehaviour
{

	public float destroyTime;

	public float lifeTime;

	public Transform explosion;

	public AudioClip explodeSound;

	private GameObject apple;

	public BombKill()
	{
		this.destroyTime = 3f;
	}

	public virtual void Awake()
	{
		this.apple = GameObject.FindWithTag("Parent");
	}

	public virtual void Update()
	{
		Physics.IgnoreLayerCollision(0, 11, true);
		this.lifeTime += Time.deltaTime;
		if (this.lifeTime >= this.destroyTime)
		{
			this.apple.audio.PlayOneShot(this.explodeSound);
			Instantiate(this.explosion, this.gameObject.transform.position, Quaternion.identity);
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

}
