/*
 * Scrolls the main texture's y offset by one tile per second, starting at 0.5.
 */
using UnityEngine;

public class ScrollingTextureHorizontal : MonoBehaviour {
	public float scrollspeed = 0.1f;
	private float offset = 0.5f;

	public void Update() {
		offset += Time.deltaTime;
		// Only the x and y of this Vector3 reach the texture offset.
		renderer.material.SetTextureOffset("_MainTex", new Vector3(0, offset, offset));
	}
}
