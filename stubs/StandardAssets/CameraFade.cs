// Stand-in for the stock CameraFade script: the screen overlay colour moves to the target over the fade's duration.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	public Color currentScreenOverlayColor = new Color(0, 0, 0, 0);
	Color fromColor, targetColor;
	float start, duration;
	bool fading;

	public void StartFade(Color newScreenOverlayColor, float fadeDuration)
	{
		fromColor = currentScreenOverlayColor;
		targetColor = newScreenOverlayColor;
		start = Time.time;
		duration = fadeDuration;
		fading = true;
	}

	void Update()
	{
		if (!fading) return;
		float k = duration <= 0 ? 1 : Mathf.Clamp01((Time.time - start) / duration);
		currentScreenOverlayColor = new Color(Mathf.Lerp(fromColor.r, targetColor.r, k), Mathf.Lerp(fromColor.g, targetColor.g, k),
			Mathf.Lerp(fromColor.b, targetColor.b, k), Mathf.Lerp(fromColor.a, targetColor.a, k));
		fading = k < 1;
	}
}
