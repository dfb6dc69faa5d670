using UnityEngine;

/// <summary>
/// On the hero: how far above it the scrolling camera looks (zoom zones such as PinkZoomOut set it).
/// </summary>
public class CameraTargetAttributes : MonoBehaviour
{
	public float heightOffset;
}
