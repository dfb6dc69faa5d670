using UnityEngine;

/// <summary>
/// The spider's turret brain, on the spider's parent; SpiderDeathTrigger switches it off when the
/// spider is stomped.
/// </summary>
[System.Serializable]
public class turretIA : MonoBehaviour
{
}
