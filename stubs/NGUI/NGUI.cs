// Stand-in for the NGUI user-interface library: what the scripts call of it. A click is SendMessage("OnClick").
using UnityEngine;

public static class NGUITools
{
	/// <summary>Sets the object and all its children active or inactive.</summary>
	public static void SetActive(GameObject go, bool state) { go.SetActiveRecursively(state); }
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}
