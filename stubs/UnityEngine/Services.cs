// Stand-in for Unity's Time, Input, Screen, PlayerPrefs, Application, Debug, attributes and enums; the host (Engine.cs) sets input and screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
		public static int frameCount { get; internal set; }
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly HashSet<string> pressed = new HashSet<string>(), released = new HashSet<string>();
		static readonly List<Touch> touches = new List<Touch>(), newTouches = new List<Touch>();

		internal static void Reset()
		{
			foreach (var s in new[] { held, down, up, pressed, released }) s.Clear();
			touches.Clear(); newTouches.Clear();
			mousePosition = Vector3.zero;
		}
		internal static void Press(string key) { if (held.Add(key)) pressed.Add(key); }
		internal static void Release(string key) { if (held.Remove(key)) released.Add(key); }
		internal static void Mouse(Vector3 position, bool isDown)
		{
			mousePosition = position;
			if (isDown) Press("Mouse0"); else Release("Mouse0");
		}
		internal static void Touch(Vector2 position) { newTouches.Add(new Touch { fingerId = newTouches.Count, position = position, phase = TouchPhase.Began }); }
		internal static void NewFrame()
		{
			down.Clear(); down.UnionWith(pressed); pressed.Clear();
			up.Clear(); up.UnionWith(released); released.Clear();
			touches.Clear(); touches.AddRange(newTouches); newTouches.Clear();
		}

		public static Vector3 mousePosition { get; private set; }
		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key.ToString()); }
		internal static bool GetKey(string key) { return held.Contains(key); }
		internal static bool GetKeyDown(string key) { return down.Contains(key); }
		internal static bool GetKeyUp(string key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return held.Contains("Mouse" + button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains("Mouse" + button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains("Mouse" + button); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		/// <summary>The default input manager: Horizontal from the arrows and A/D, Jump on Space.</summary>
		public static float GetAxisRaw(string axis)
		{
			// Any axis but Horizontal gives 0 here, unlike Unity, whose default Vertical axis
			// reads the up/down arrows and W/S and which throws for an axis name that is not set
			// up.
			if (axis != "Horizontal") return 0;
			return (held.Contains("RightArrow") || held.Contains("D") ? 1 : 0) - (held.Contains("LeftArrow") || held.Contains("A") ? 1 : 0);
		}
		/// <summary>
		/// The raw value is returned unsmoothed, unlike Unity, where keyboard axes ease towards -1,
		/// 0 or 1 by the axis sensitivity and gravity.
		/// </summary>
		public static float GetAxis(string axis) { return GetAxisRaw(axis); }
		/// <summary>
		/// Any button but Jump reads false here, unlike Unity, which throws for a button name that
		/// is not set up.
		/// </summary>
		public static bool GetButton(string button) { return button == "Jump" && held.Contains("Space"); }
		public static bool GetButtonDown(string button) { return button == "Jump" && down.Contains("Space"); }
		public static bool GetButtonUp(string button) { return button == "Jump" && up.Contains("Space"); }
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool showCursor = true;
	}

	/// <summary>Saved values in one file, written whenever one is set or deleted (so by the time the game quits) and read back at the next start.</summary>
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, object> values;

		internal static void Open(string file)
		{
			path = file;
			values = new Dictionary<string, object>();
			if (!File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path))
			{
				var p = line.Split('\t');
				if (p.Length < 3) continue;
				values[p[1]] = p[0] == "i" ? (object)int.Parse(p[2], CultureInfo.InvariantCulture) : p[0] == "f" ? (object)float.Parse(p[2], CultureInfo.InvariantCulture) : p[2];
			}
		}
		static Dictionary<string, object> Values { get { if (values == null) Open("PlayerPrefs.txt"); return values; } }
		static T Get<T>(string key, T defaultValue) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Values[key] = value; Save(); }
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void Save()
		{
			File.WriteAllLines(path, Values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		/// <summary>Loads at the end of the frame: every object not kept is removed, then the level is built.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void LoadLevel(string name) { LoadLevel(Engine.levels.First(l => l.Value.Key == name).Key); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.Log.Add(message == null ? "Null" : message.ToString());
			if (Host.Echo) Console.WriteLine(message);
		}
		/// <summary>
		/// Errors and warnings are logged just as Log does, with no level kept, unlike Unity, which
		/// marks them in the console.
		/// </summary>
		public static void LogError(object message) { Log(message); }
		public static void LogWarning(object message) { Log(message); }
		public static void LogException(Exception exception) { Log(exception); }
		/// <summary>
		/// Both overloads draw nothing, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type[] types;
		public RequireComponent(params Type[] requiredComponents) { types = requiredComponents; }
	}
	public sealed class SerializeField : Attribute { }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode
	{
		/// <summary>
		/// Only these names exist, and their numbers differ from Unity's (there Space is 32), so
		/// only the names match; Input looks keys up by name.
		/// </summary>
		None, Space, LeftArrow, RightArrow, UpArrow, DownArrow, Return, Escape,
		A, D, F, H, M, N, P, R, S, W, Mouse0
	}
}
