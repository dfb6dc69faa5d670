/*
 * The first time the character controller touches the platform, the game nearly freezes, the
 * instruction panel appears and Timer_Score starts counting.
 */
using System;
using UnityEngine;

[Serializable]
public class TimedInstructions : MonoBehaviour
{
	
	public GameObject timedInstructionsUI;
	public GameObject platform;
	
	private bool canHit = true;
	
	public virtual void Awake()
	{
		NGUITools.SetActive(timedInstructionsUI, false);
		((Timer_Score)GetComponent(typeof(Timer_Score))).canCount = false;
	}
	
	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (hit.gameObject == platform && canHit)
		{
			// A tiny time scale slows the game almost to a stop without setting it to zero.
			Time.timeScale = 0.0001f;
			NGUITools.SetActive(timedInstructionsUI, true);
			((Timer_Score)GetComponent(typeof(Timer_Score))).canCount = true;
			canHit = false;
		}
	}
	
	public virtual void Main() {}
	
}
