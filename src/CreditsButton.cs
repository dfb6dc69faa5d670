/*
 * On click, shows the credits panel and hides the menu buttons, the main menu background and the
 * logo.
 */
using UnityEngine;

public class CreditsButton : MonoBehaviour {

	public GameObject creditsUI;
	public GameObject menuButtons;	
	public GameObject mainMenuBG;
	public GameObject appleAvengersLogo;	
	
	void OnClick () {
		
		NGUITools.SetActive(creditsUI, true);
		NGUITools.SetActive(menuButtons, false);	
		NGUITools.SetActive(mainMenuBG, false);
		NGUITools.SetActive(appleAvengersLogo, false);
	}
}
