/*
 * On click, opens cInput's key-binding menu and hides the pause menu.
 */
using UnityEngine;

public class ControlsMenu : MonoBehaviour {

	public GameObject pauseMenu;
	
	void OnClick () {
		cInput.ShowMenu(true);
		NGUITools.SetActive(pauseMenu, false);     
	}
}
