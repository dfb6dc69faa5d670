/*
 * On click, hides the tutorial panel, sends CanDisplayTutorials to the Parent-tagged object, and
 * resumes both time and the Player's RedIdle animation.
 */
using UnityEngine;

public class DontShowTutorials : MonoBehaviour {

	public GameObject tutorialUI;

	private GameObject apple;
	private GameObject redapple;
	
	// Use this for initialization
	void Start () {
		apple = GameObject.FindWithTag("Parent");
		redapple = GameObject.FindWithTag("Player");

	}
	
	void OnClick () {
		NGUITools.SetActive(tutorialUI, false);
        apple.SendMessage("CanDisplayTutorials");
        Time.timeScale = 1;
        redapple.animation["RedIdle"].speed = 1;
	}
}
