/*
 * Launches a goo ball straight up and back with no sideways push. It rests hidden and kinematic
 * until canGoo or canGoo2 is set, and Update then calls Goo or Goo2 to arm a pumpkin or mushroom
 * spawn and throw it. When it enters the floor object's trigger, it spawns the armed prefab,
 * hides, and snaps back to savedPosition as kinematic.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class GreenGooBallMiddle : MonoBehaviour
{
	public Vector3 savedPosition;
	public bool canGoo = false;
	public bool canGoo2 = false;
	public GameObject greenPumpkin;
	public GameObject greenMushroom;
	public bool canSpawnPumpkin = false;
	public bool canSpawnMushroom = false;
	public GameObject floor;
	
	public virtual void Awake()
	{
		// Every landing teleports the ball back to this position.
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
		// Clearing canGoo here stops Update from launching again on the next frame.
		canGoo = false;
		rigidbody.useGravity = true;
		rigidbody.AddForce(Vector3.up * 1500);
		// The net push is (0, 1500, −300), so the ball stays in its starting x lane.
		rigidbody.AddForce(Vector3.back * 300);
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
	}
	
	public virtual IEnumerator OnTriggerEnter( Collider other )
	{
		if (other.gameObject == floor)
		{
			// The mushroom is checked before the pumpkin here.
			if (canSpawnMushroom)
			{
				// The mushroom spawns at the landing point with no offset.
				GameObject greenMushroomClone = (GameObject) UnityEngine.Object.Instantiate(greenMushroom, transform.position, Quaternion.identity);
				canSpawnMushroom = false;
				gameObject.renderer.enabled = false;
				((ParticleEmitter)gameObject.GetComponentInChildren(typeof(ParticleEmitter))).particleEmitter.emit = false;
				yield return new WaitForSeconds(0.01f);
				gameObject.transform.position = savedPosition;
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
				// The mushroom clone lives 2 s and is then destroyed.
				yield return new WaitForSeconds(2);
				UnityEngine.Object.Destroy(greenMushroomClone);
			}
			// If both were armed, this runs about 2.01 s later with the ball already back at
			// savedPosition, so the pumpkin appears at savedPosition + (0, 2, 0).
			if (canSpawnPumpkin)
			{
				GameObject greenPumpkinClone = (GameObject) UnityEngine.Object.Instantiate(greenPumpkin, transform.position + new Vector3(0, 2, 0), Quaternion.identity);
				canSpawnPumpkin = false;
				gameObject.renderer.enabled = false;
				((ParticleEmitter)gameObject.GetComponentInChildren(typeof(ParticleEmitter))).particleEmitter.emit = false;
				yield return new WaitForSeconds(0.01f);
				gameObject.transform.position = savedPosition;
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
}
