// Stand-in for the iTween library: the camera fade and audio tweens the scripts call, changed over (scaled) time.
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>How far the camera is covered by the fade: 0 clear, 1 covered.</summary>
	public static float cameraFade;
	static GameObject fader;

	float start, duration, fromFade, toFade, fromVolume, toVolume, fromPitch, toPitch;
	AudioSource source;

	public static GameObject CameraFadeAdd()
	{
		if (!fader) fader = new GameObject("iTween Camera Fade");
		cameraFade = 0;
		return fader;
	}
	public static void CameraFadeTo(float amount, float time) { FadeTween(cameraFade, amount, time); }
	public static void CameraFadeFrom(float amount, float time) { FadeTween(amount, cameraFade, time); }
	public static void AudioTo(GameObject target, float volume, float pitch, float time)
	{
		var t = Tween(target, time);
		t.source = target.audio;
		t.fromVolume = t.source.volume; t.toVolume = volume;
		t.fromPitch = t.source.pitch; t.toPitch = pitch;
	}

	static void FadeTween(float from, float to, float time)
	{
		var t = Tween(CameraFadeAdd(), time);
		cameraFade = t.fromFade = from;
		t.toFade = to;
	}
	/// <summary>A new tween replaces the one running on the same object.</summary>
	static iTween Tween(GameObject target, float time)
	{
		foreach (var old in target.GetComponents<iTween>()) Destroy(old);
		var t = target.AddComponent<iTween>();
		t.start = Time.time;
		t.duration = time;
		return t;
	}

	void Update()
	{
		float k = duration <= 0 ? 1 : Mathf.Clamp01((Time.time - start) / duration);
		if (source != null) { source.volume = Mathf.Lerp(fromVolume, toVolume, k); source.pitch = Mathf.Lerp(fromPitch, toPitch, k); }
		else cameraFade = Mathf.Lerp(fromFade, toFade, k);
		if (k >= 1) Destroy(this);
	}
}
