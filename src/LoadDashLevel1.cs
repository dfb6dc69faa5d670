/*
 * On click, shows the loading screen, hides the dash menu UI, disables the game manager's
 * MenuButtonLock, plays a sound at the main camera and loads scene index 64.
 */
using UnityEngine;

public class LoadDashLevel1 : MonoBehaviour {

	public GameObject loadingScreen;
	public GameObject[] dashUI;
	public GameObject gameManager;
	public GameObject howToDashButton;
	public AudioClip woohoo;
	
	/// <summary>
	/// Cleared by the first click, so later clicks before the load do nothing.
	/// </summary>
	private bool canClick = true;
	
	void OnClick(){
		if (canClick){
			canClick = false;
		
			NGUITools.SetActive(loadingScreen, true);
			// Only indexes 0 to 7 are hidden, so dashUI needs at least eight entries.
			NGUITools.SetActive(dashUI[0], false);
			NGUITools.SetActive(dashUI[1], false);
			NGUITools.SetActive(dashUI[2], false);
			NGUITools.SetActive(dashUI[3], false);
			NGUITools.SetActive(dashUI[4], false);
			NGUITools.SetActive(dashUI[5], false);
			NGUITools.SetActive(dashUI[6], false);
			NGUITools.SetActive(dashUI[7], false);
			NGUITools.SetActive(howToDashButton, false);
			gameManager.GetComponent<MenuButtonLock>().enabled = false;
			AudioSource.PlayClipAtPoint(woohoo, Camera.main.transform.position);
			
			Application.LoadLevel(64);
		}
	}
}
