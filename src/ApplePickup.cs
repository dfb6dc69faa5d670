using UnityEngine;

/// <summary>
/// On the hero. SeedManager sets gotAllSeeds once all ten seeds of the level are collected.
/// </summary>
[System.Serializable]
public class ApplePickup : MonoBehaviour
{
	public bool gotAllSeeds;
}
