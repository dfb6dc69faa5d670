/*
 * Start finds the objects tagged Player, Parent and movingPlatform, activates cameraTarget1 and
 * deactivates cameraTarget2. It then disables the platform's PlatformMover, so that script gets no
 * Update calls until it is re-enabled.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonTrigger1 : MonoBehaviour
{

	public GameObject buttonTop;

	public GameObject buttonTrigger;

	private GameObject apple;

	private GameObject movingPlatform;

	private GameObject redApple;

	public GameObject cameraTarget1;

	public GameObject cameraTarget2;

	public float fadeTime;

	private bool inProgress;

	private bool swap;

	public AudioClip click;

	public ButtonTrigger1()
	{
		this.fadeTime = 2f;
	}

	public virtual void Start()
	{
		this.redApple = GameObject.FindWithTag("Player");
		this.apple = GameObject.FindWithTag("Parent");
		// FindWithTag returns null when no object carries the tag, so the GetComponent call below
		// needs a movingPlatform-tagged object in the scene.
		this.movingPlatform = GameObject.FindWithTag("movingPlatform");
		this.cameraTarget1.active = true;
		this.cameraTarget2.active = false;
		((PlatformMover)this.movingPlatform.GetComponent(typeof(PlatformMover))).enabled = false;
	}

}
