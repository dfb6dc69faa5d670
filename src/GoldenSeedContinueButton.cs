/*
 * Closes the golden seed menu and resumes play, either on click or when the Jump binding is
 * pressed, restoring the time scale and the Player's RedIdle animation speed to 1.
 */
using UnityEngine;

public class GoldenSeedContinueButton : MonoBehaviour {
	public GameObject goldenSeedMenu;
	
	private GameObject apple;
	
	// Use this for initialization
	void Start () {	
		apple = GameObject.FindWithTag("Player");
	}
	
	void OnClick () {	
	Time.timeScale = 1;
	NGUITools.SetActive(goldenSeedMenu, false);
		apple.animation["RedIdle"].speed = 1;
	}
	
	void Update () {
        if (cInput.GetKeyDown("Jump")) {
            Time.timeScale = 1;
	        NGUITools.SetActive(goldenSeedMenu, false);
            apple.animation["RedIdle"].speed = 1;
        }
	}
}
