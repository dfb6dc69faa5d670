/*
 * Shows the average frame rate in the attached GUIText and refreshes it every updateInterval
 * seconds.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FramesPerSecond : MonoBehaviour
{
	public float updateInterval = 0.5f;

	private float accum;

	private int frames;

	private float timeleft;

	public virtual void Start()
	{
		if (!(bool)guiText)
		{
			print("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;
	}

	public virtual void Update()
	{
		timeleft -= Time.deltaTime;
		// timeScale/deltaTime is the unscaled frame rate. For example, at 60 fps a 0.5 s window
		// adds about 60 thirty times, and 1800/30 shows 60.00.
		accum += (Time.timeScale / Time.deltaTime);
		++frames;
		if (timeleft <= 0)
		{
			guiText.text = (RuntimeServices.op_Addition("", (accum / frames).ToString("f2")));
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}

	public virtual void Main()
	{
	}
}
