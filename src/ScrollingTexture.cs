/*
 * Scrolls the main texture along x by scrollSpeed tiles per second since startup.
 */
using UnityEngine;

public class ScrollingTexture : MonoBehaviour {
	public float scrollSpeed = 0.5f;

	public void Update() {
		float offset = Time.time * scrollSpeed;
		renderer.material.mainTextureOffset = new Vector2(-offset, 0);
	}
}
