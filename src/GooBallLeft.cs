/*
 * Keeps a goo ball hidden and kinematic until canGoo or canGoo2 is set. Update then calls Goo or
 * Goo2, which arm a pumpkin or mushroom spawn, show the ball with particles and throw it under
 * gravity. Landing on the floor object shows the checkered platforms, sets the main camera's
 * CameraScrolling distance to 30, spawns the armed prefab, hides the ball and snaps it back to
 * savedPosition as kinematic. After further waits, it hides the platforms and sets the distance
 * back to 20.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class GooBallLeft : MonoBehaviour
{
	public Vector3 savedPosition;
	public bool canGoo = false;
	public bool canGoo2 = false;
	public GameObject greenPumpkin;
	public bool canSpawnPumpkin = false;
	public GameObject greenMushroom;
	public bool canSpawnMushroom = false;
	public GameObject floor;
	public GameObject checkeredPlatforms;
	
	public virtual void Awake()
	{
		// The platforms start inactive; only a floor landing turns them on.
		checkeredPlatforms.SetActiveRecursively(false);
		// This start position is where every landing returns the ball.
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
		// Clearing the flag makes the launch one-shot, since Update would otherwise add the forces
		// again the next frame.
		canGoo = false;
		rigidbody.useGravity = true;
		// The three pushes sum to (−700, 1500, −300) in world axes: up, back and to the left.
		rigidbody.AddForce(Vector3.up * 1500);
		rigidbody.AddForce(Vector3.back * 300);
		rigidbody.AddForce(Vector3.left * 700);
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
		rigidbody.AddForce(Vector3.left * 700);
	}
	
	public virtual IEnumerator OnTriggerEnter( Collider other )
	{
		// Only the assigned floor object counts as a landing; any other trigger contact is
		// ignored.
		if (other.gameObject == floor)
		{
			checkeredPlatforms.SetActiveRecursively(true);
			((CameraScrolling)Camera.main.GetComponent(typeof(CameraScrolling))).distance = 30;
			if (canSpawnPumpkin)
			{
				// The pumpkin appears 2 units above where the ball landed, before the ball is
				// moved back.
				GameObject greenPumpkinClone = (GameObject) UnityEngine.Object.Instantiate(greenPumpkin, transform.position + new Vector3(0, 2, 0), Quaternion.identity);
				canSpawnPumpkin = false;
				gameObject.renderer.enabled = false;
				((ParticleEmitter)gameObject.GetComponentInChildren(typeof(ParticleEmitter))).particleEmitter.emit = false;
				// The reset to savedPosition and the switch to kinematic happen only after this
				// 0.01 s wait.
				yield return new WaitForSeconds(0.01f);
				gameObject.transform.position = savedPosition;
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
			}
			// If both flags are armed, the pumpkin branch runs first and then the mushroom branch.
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
				// The mushroom clone is destroyed after 2 s, while the pumpkin clone is left in
				// place.
				yield return new WaitForSeconds(2);
				UnityEngine.Object.Destroy(greenMushroomClone);
			}
			// This runs after any spawn work, so after a mushroom landing the platforms stay up
			// about 7.01 s (0.01 + 2 + 5).
			yield return new WaitForSeconds(5);
			checkeredPlatforms.SetActiveRecursively(false);
			yield return new WaitForSeconds(1);
			((CameraScrolling)Camera.main.GetComponent(typeof(CameraScrolling))).distance = 20;
		}
	}
	
	public virtual void Main()
	{
	}
	
}
