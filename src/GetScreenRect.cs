/*
 * Logs once, at start, the pixel width and height of the attached GUITexture's screen rectangle.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GetScreenRect : MonoBehaviour
{
	public virtual void Start()
	{
		Rect theRect = guiTexture.GetScreenRect();
		Debug.Log((RuntimeServices.op_Addition(RuntimeServices.op_Addition("This gui element is ", theRect.width), " pixel wide.")));
		Debug.Log((RuntimeServices.op_Addition(RuntimeServices.op_Addition("This gui element is ", theRect.height), " pixel tall.")));
	}

	public virtual void Main()
	{
	}
}
