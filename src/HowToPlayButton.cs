/*
 * Opens the how-to-play panel and hides the main menu and its background, either on click or when
 * the Jump binding is pressed in any frame.
 */
using UnityEngine;

public class HowToPlayButton : MonoBehaviour {
	
	public GameObject howToPlay;
	public GameObject mainMenu;
	public GameObject mainMenuBG;
	
	void OnClick () {
		NGUITools.SetActive(mainMenu, false);
		NGUITools.SetActive(howToPlay, true);
		NGUITools.SetActive(mainMenuBG, false);
	}	
	
	// Update is called once per frame
	void Update () {
		
		if (cInput.GetKeyDown ("Jump")) {
			NGUITools.SetActive(mainMenu, false);
			NGUITools.SetActive(howToPlay, true);
			NGUITools.SetActive(mainMenuBG, false);
		}
	}
}
