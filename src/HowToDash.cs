/*
 * On click, hides the background, this button, both dash level choices and the logo, shows the
 * dash panel, and disables the game manager's MenuButtonLock component.
 */
using UnityEngine;

public class HowToDash : MonoBehaviour {

	public GameObject BG;
	public GameObject dashBG;
	public GameObject dashLevel1;
	public GameObject dashLevel2;
	public GameObject chooseDashLogo;
	public GameObject gameManager;

	void OnClick () {
		NGUITools.SetActive(BG, false);
		NGUITools.SetActive(gameObject, false);
		NGUITools.SetActive(dashLevel1, false);
		NGUITools.SetActive(dashLevel2, false);
		NGUITools.SetActive(chooseDashLogo, false);
		NGUITools.SetActive(dashBG, true);
		gameManager.GetComponent<MenuButtonLock>().enabled = false;
	}
}
