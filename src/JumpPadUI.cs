/*
 * On first contact with jumpPad, it nearly freezes game time by setting timeScale to 0.0001 and
 * shows jumpUI. canHit stops this from happening twice.
 */
using System;

[Serializable]
public class JumpPadUI : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject jumpUI;

	public UnityEngine.GameObject jumpPad;

	public bool canHit = true;

	public virtual void Awake()
	{
		jumpUI.SetActiveRecursively(false);
	}

	public virtual void OnControllerColliderHit(UnityEngine.ControllerColliderHit hit)
	{
		if (hit.gameObject == jumpPad && canHit)
		{
			UnityEngine.Time.timeScale = 0.0001f;
			jumpUI.SetActiveRecursively(true);
			canHit = false;
		}
	}

	public virtual void Main()
	{
	}
}
