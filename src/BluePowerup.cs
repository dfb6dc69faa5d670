/*
 * Switches the player's form when the "Parent" object touches this trigger. Awake finds the
 * objects tagged Player, Player2 and Powerup. The contact then deactivates the powerup and the red
 * form and activates the blue form.
 */
using System;
using UnityEngine;

[Serializable]
public class BluePowerup : MonoBehaviour
{

	private GameObject blue;

	private GameObject red;

	private GameObject powerup;

	public BluePowerup()
	{
	}

	public virtual void Awake()
	{
		this.red = GameObject.FindWithTag("Player");
		this.blue = GameObject.FindWithTag("Player2");
		this.powerup = GameObject.FindWithTag("Powerup");
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Parent")
		{
			this.powerup.SetActiveRecursively(false);
			this.blue.SetActiveRecursively(true);
			this.red.SetActiveRecursively(false);
		}
	}

}
