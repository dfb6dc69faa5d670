// Stand-in for the cInput key-binding library: actions bound by name to keys and read from the stand-in engine's Input.
using System.Collections.Generic;
using UnityEngine;

public static class cInput
{
	static readonly Dictionary<string, string[]> keys = new Dictionary<string, string[]>();
	static readonly Dictionary<string, string[]> axes = new Dictionary<string, string[]>();
	/// <summary>Whether the key-binding menu is showing.</summary>
	public static bool showingMenu { get; private set; }
	/// <summary>The actions bound so far, in order.</summary>
	public static IEnumerable<string> actions { get { return keys.Keys; } }
	public static IEnumerable<string> axisNames { get { return axes.Keys; } }

	/// <summary>No bindings until InputStartup runs again, as on a fresh install.</summary>
	internal static void Reset() { keys.Clear(); axes.Clear(); showingMenu = false; }
	public static void SetKey(string action, string primary, string secondary) { keys[action] = new[] { primary, secondary }; }
	public static void SetAxis(string axis, string negative, string positive) { axes[axis] = new[] { negative, positive }; }
	public static void ShowMenu(bool show) { showingMenu = show; }

	static bool Any(string action, System.Func<string, bool> test)
	{
		string[] k;
		return keys.TryGetValue(action, out k) && (test(k[0]) || test(k[1]));
	}
	public static bool GetKey(string action) { return Any(action, Input.GetKey); }
	public static bool GetKeyDown(string action) { return Any(action, Input.GetKeyDown); }
	public static bool GetKeyUp(string action) { return Any(action, Input.GetKeyUp); }
	public static bool GetButton(string action) { return GetKey(action); }
	public static bool GetButtonDown(string action) { return GetKeyDown(action); }
	public static bool GetButtonUp(string action) { return GetKeyUp(action); }
	public static float GetAxisRaw(string axis)
	{
		string[] a;
		if (!axes.TryGetValue(axis, out a)) return 0;
		return (GetKey(a[1]) ? 1 : 0) - (GetKey(a[0]) ? 1 : 0);
	}
	public static float GetAxis(string axis) { return GetAxisRaw(axis); }
}
