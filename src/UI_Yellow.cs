using UnityEngine;

/// <summary>
/// The yellow apple's pop-up on the hero (tagged Parent): the first touch of the power-up freezes play
/// and shows yellowUI, as JumpPadUI's hint; ContinueButtonYellow sets erasePopup, which hides it and
/// lets play run again.
/// </summary>
public class UI_Yellow : MonoBehaviour
{
	public GameObject yellowUI;
	public bool erasePopup;
	public bool canHit = true;

	public virtual void Awake ()
	{
		NGUITools.SetActive(yellowUI, false);
	}

	public virtual void OnControllerColliderHit (ControllerColliderHit hit)
	{
		if (hit.gameObject.tag == "Powerup" && canHit)
		{
			Time.timeScale = 0.0001f;
			NGUITools.SetActive(yellowUI, true);
			canHit = false;
		}
	}

	public virtual void Update ()
	{
		if (erasePopup && yellowUI.active)
		{
			NGUITools.SetActive(yellowUI, false);
			Time.timeScale = 1;
		}
	}
}
