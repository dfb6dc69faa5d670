/*
 * Caches three tagged objects in Awake, then on any trigger entry activates the Player2 object and
 * deactivates the Player and Powerup objects, along with their children.
 */
using System;
using UnityEngine;

[Serializable()]
public class yellowpowerup : MonoBehaviour
{
	private GameObject yellowapple;
	private GameObject redapple;
	private GameObject powerup;

	public virtual void Awake ()
	{
		yellowapple = GameObject.FindWithTag("Player2");
		redapple = GameObject.FindWithTag("Player");
		powerup = GameObject.FindWithTag("Powerup");
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		yellowapple.SetActiveRecursively(true);
		redapple.SetActiveRecursively(false);
		powerup.SetActiveRecursively(false);
	}

	public void Main ()
	{
	}
}
