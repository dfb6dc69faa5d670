/*
 * Works the goo ball from a hidden, kinematic rest at its start position. Setting canGoo or
 * canGoo2 makes Update call Goo or Goo2, which arm a pumpkin or mushroom spawn, show it with
 * particles and throw it to the right under gravity. When it enters the floor object's trigger, it
 * spawns the armed prefab, hides, and returns to savedPosition as kinematic.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class GooBallRight : MonoBehaviour
{
	public Vector3 savedPosition;
	public bool canGoo = false;
	public bool canGoo2 = false;
	public GameObject greenPumpkin;
	public bool canSpawnPumpkin = false;
	public bool canSpawnMushroom = false;
	public GameObject greenMushroom;
	public GameObject floor;
	
	public virtual void Awake()
	{
		// Captured once here and reused by every landing to put the ball back.
		savedPosition = transform.position;
		gameObject.renderer.enabled = false;
		((ParticleEmitter)gameObject.GetComponentInChildren(typeof(ParticleEmitter))).particleEmitter.emit = false;
	}
	
	public virtual void Update()
	{
		if (canGoo)
		{
			Goo();
		}
		if (canGoo2)
		{
			Goo2();
		}
	}
	
	public virtual void Goo()
	{
		canSpawnPumpkin = true;
		rigidbody.isKinematic = false;
		gameObject.renderer.enabled = true;
		((ParticleEmitter)gameObject.GetComponentInChildren(typeof(ParticleEmitter))).particleEmitter.emit = true;
		// The flag is cleared inside Goo, so the forces are added in one frame only.
		canGoo = false;
		rigidbody.useGravity = true;
		rigidbody.AddForce(Vector3.up * 1500);
		rigidbody.AddForce(Vector3.back * 300);
		// The net push is (700, 1500, −300): up, back and to the right, mirroring the left-hand
		// ball.
		rigidbody.AddForce(Vector3.right * 700);
	}
	
	public virtual void Goo2()
	{
		canSpawnMushroom = true;
		rigidbody.isKinematic = false;
		gameObject.renderer.enabled = true;
		((ParticleEmitter)gameObject.GetComponentInChildren(typeof(ParticleEmitter))).particleEmitter.emit = true;
		canGoo2 = false;
		rigidbody.useGravity = true;
		rigidbody.AddForce(Vector3.up * 1500);
		rigidbody.AddForce(Vector3.back * 300);
		rigidbody.AddForce(Vector3.right * 700);
	}
	
	public virtual IEnumerator OnTriggerEnter( Collider other )
	{
		if (other.gameObject == floor)
		{
			if (canSpawnPumpkin)
			{
				// The pumpkin spawns 2 units above the landing point.
				GameObject greenPumpkinClone = (GameObject) UnityEngine.Object.Instantiate(greenPumpkin, transform.position + new Vector3(0, 2, 0), Quaternion.identity);
				canSpawnPumpkin = false;
				gameObject.renderer.enabled = false;
				((ParticleEmitter)gameObject.GetComponentInChildren(typeof(ParticleEmitter))).particleEmitter.emit = false;
				// The ball stays at the landing point for this 0.01 s before it is moved back and
				// frozen.
				yield return new WaitForSeconds(0.01f);
				gameObject.transform.position = savedPosition;
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
			}
			// With both flags armed, the pumpkin spawns first, then the mushroom at savedPosition
			// after the ball has been moved back.
			if (canSpawnMushroom)
			{
				GameObject greenMushroomClone = (GameObject) UnityEngine.Object.Instantiate(greenMushroom, transform.position, Quaternion.identity);
				canSpawnMushroom = false;
				gameObject.renderer.enabled = false;
				((ParticleEmitter)gameObject.GetComponentInChildren(typeof(ParticleEmitter))).particleEmitter.emit = false;
				yield return new WaitForSeconds(0.01f);
				gameObject.transform.position = savedPosition;
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
				// Only the mushroom clone is removed, 2 s after it spawns.
				yield return new WaitForSeconds(2);
				UnityEngine.Object.Destroy(greenMushroomClone);
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
}
