/*
 * On trigger entry by any collider, activates the object tagged "Player2" and deactivates those
 * tagged "Player" and "Powerup", all found once in Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class Knightpowerup : MonoBehaviour
{
	private GameObject knightapple;
	private GameObject redapple;
	private GameObject powerup;
	
	public void /* Unity */ Awake () {
		knightapple = GameObject.FindWithTag("Player2");
		redapple = GameObject.FindWithTag("Player");
		powerup = GameObject.FindWithTag("Powerup");
	}
	
	public void /* Unity */ OnTriggerEnter (Collider other) {
		knightapple.SetActiveRecursively(true);
		redapple.SetActiveRecursively(false);
		powerup.SetActiveRecursively(false);
	}
}
