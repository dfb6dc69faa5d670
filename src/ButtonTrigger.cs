/*
 * Start stores the objects tagged Player, Parent and forceField in private fields. It also makes
 * cameraTarget1 active and cameraTarget2 inactive when the scene begins.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonTrigger : MonoBehaviour
{

	public GameObject buttonTop;

	public GameObject buttonTrigger;

	private GameObject apple;

	private GameObject forceField;

	public GameObject cameraTarget1;

	public GameObject cameraTarget2;

	public AudioClip click;

	public AudioClip jingle;

	private GameObject redApple;

	public ButtonTrigger()
	{
	}

	public virtual void Start()
	{
		this.redApple = GameObject.FindWithTag("Player");
		this.apple = GameObject.FindWithTag("Parent");
		this.forceField = GameObject.FindWithTag("forceField");
		this.cameraTarget1.active = true;
		this.cameraTarget2.active = false;
	}

}
