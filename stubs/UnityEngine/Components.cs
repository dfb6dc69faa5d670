// Stand-in for Unity's audio, animation, rendering, camera, GUI and particle components: plain state that the scripts set and read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class AudioClip : Object
	{
		/// <summary>A blank placeholder of one second.</summary>
		public float length = 1;
	}

	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, panLevel = 1;
		public bool loop, playOnAwake = true;
		bool playing;
		float startedAt;
		/// <summary>From Play until Stop, or, unless it loops, until the clip has played out at this pitch (in real time).</summary>
		public bool isPlaying { get { return playing && clip != null && (loop || Time.realtimeSinceStartup - startedAt < clip.length / Mathf.Abs(pitch)); } }
		/// <summary>Every clip this source has started, in order.</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void Play() { playing = true; startedAt = Time.realtimeSinceStartup; played.Add(clip); }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip c) { played.Add(c); }
		/// <summary>
		/// In this stub volumeScale is ignored and the clip is only recorded; Unity plays it on
		/// this source, scaled by volumeScale.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) { played.Add(c); }
		/// <summary>Every clip played at a point, in order.</summary>
		public static readonly List<AudioClip> playedAtPoint = new List<AudioClip>();
		/// <summary>
		/// In this stub the clip is only recorded, and position and volume are ignored; Unity plays
		/// it from a temporary object at that position.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { playedAtPoint.Add(c); }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { playedAtPoint.Add(c); }
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum QueueMode { CompleteOthers, PlayNow }
	public enum PlayMode { StopSameLayer, StopAll }

	public partial class AnimationState
	{
		public string name;
		public float speed = 1, time, weight, length = 1;
		public WrapMode wrapMode;
		public bool enabled;
		public int layer;
	}

	public partial class AnimationClip : Object { }

	public partial class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public WrapMode wrapMode;
		/// <summary>The default clip, which Play() with no name plays.</summary>
		public AnimationClip clip;
		/// <summary>The last state played or faded to.</summary>
		public string current;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name, wrapMode = wrapMode };
				return s;
			}
		}
		public bool isPlaying { get { return states.Values.Any(s => IsPlaying(s.name)); } }
		public bool IsPlaying(string name)
		{
			AnimationState s;
			if (!states.TryGetValue(name, out s) || !s.enabled) return false;
			return s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong || s.wrapMode == WrapMode.ClampForever || s.speed == 0
				|| Time.time - s.time < s.length / Mathf.Abs(s.speed);
		}
		public bool Play() { return clip != null && Play(clip.name); }
		/// <summary>
		/// Any name gives a state here, and the call returns true; Unity returns false when the
		/// object has no animation of that name.
		/// </summary>
		public bool Play(string name)
		{
			foreach (var s in states.Values) s.enabled = false;
			var st = this[name];
			st.enabled = true;
			st.time = Time.time;
			current = name;
			return true;
		}
		/// <summary>
		/// In this stub the mode is ignored and every state is stopped; Unity's StopSameLayer stops
		/// only states on the same layer.
		/// </summary>
		public bool Play(string name, PlayMode mode) { return Play(name); }
		/// <summary>
		/// No fading happens in this stub: the state switches at once and fadeLength is ignored,
		/// while Unity blends over fadeLength.
		/// </summary>
		public void CrossFade(string name) { if (!IsPlaying(name)) Play(name); }
		public void CrossFade(string name, float fadeLength) { CrossFade(name); }
		public void CrossFade(string name, float fadeLength, PlayMode mode) { CrossFade(name); }
		public AnimationState CrossFadeQueued(string name) { return CrossFadeQueued(name, 0.3f, QueueMode.CompleteOthers); }
		public AnimationState CrossFadeQueued(string name, float fadeLength) { return CrossFadeQueued(name, fadeLength, QueueMode.CompleteOthers); }
		/// <summary>
		/// In this stub the state plays at once, with no queue or fade; Unity waits for the others
		/// and returns a separate queued copy of the state.
		/// </summary>
		public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode queue) { Play(name); return this[name]; }
		public void Stop() { foreach (var s in states.Values) s.enabled = false; }
		public void Stop(string name) { this[name].enabled = false; }
		public void Rewind() { foreach (var s in states.Values) s.time = Time.time; }
		public void Rewind(string name) { this[name].time = Time.time; }
	}

	public partial class Texture : Object { public int width = 64, height = 64; }
	public partial class Texture2D : Texture { }

	public partial class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; offsets.TryGetValue(propertyName, out v); return v; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	}

	public partial class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		/// <summary>
		/// Here this is the same object as material; in Unity, reading material gives the renderer
		/// its own copy of the shared one.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public partial class GUIElement : Behaviour { }
	public partial class GUIText : GUIElement { public string text = ""; }
	public partial class GUITexture : GUIElement
	{
		public Rect pixelInset;
		public Texture texture;
		/// <summary>
		/// In this stub only pixelInset counts; Unity also places the rectangle by the transform's
		/// position and scale.
		/// </summary>
		public Rect GetScreenRect() { return new Rect(pixelInset.x, pixelInset.y, pixelInset.width, pixelInset.height); }
	}

	public partial class ParticleEmitter : Component
	{
		public bool emit = true, enabled = true;
	}

	public partial class Camera : Behaviour
	{
		public float fieldOfView = 60;
		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
		public static Camera mainCamera { get { return main; } }
		/// <summary>The ray from the camera through a screen point, for a plain perspective view.</summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - transform.position); }
		/// <summary>The point at depth z in front of the camera under the screen point.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float x = (2 * position.x / Screen.width - 1) * t * Screen.width / Screen.height, y = (2 * position.y / Screen.height - 1) * t;
			return transform.TransformPoint(new Vector3(x * position.z, y * position.z, position.z));
		}
	}

	public static class GUI
	{
		/// <summary>What OnGUI drew this frame: the last texture and where.</summary>
		public static Texture lastTexture;
		public static Rect lastRect;
		public static void DrawTexture(Rect position, Texture image) { lastRect = position; lastTexture = image; }
	}

	public static class Gizmos
	{
		public static Color color;
		/// <summary>
		/// These draw nothing in this stub, unlike Unity, where they draw in the scene view.
		/// </summary>
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public partial class Component
	{
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }
	}

	public partial class GameObject
	{
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
	}
}
