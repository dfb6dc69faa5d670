using UnityEngine;
[System.Serializable]
public class BGScroller : MonoBehaviour {
	//Defines speed variable.
	public float scrollSpeed = 0.5f;
	
	public virtual void Update () {
	//Scrolls the texture by the time multiplied by the scroll speed
		var offset = Time.time * scrollSpeed;
		renderer.material.mainTextureOffset = new Vector2(0, -offset);
	}
	
	
	
}
