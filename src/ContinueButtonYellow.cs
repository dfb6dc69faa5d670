using UnityEngine;

/// <summary>
/// Click or Jump sets erasePopup on the UI_Yellow of the object tagged Parent.
/// </summary>
public class ContinueButtonYellow : MonoBehaviour
{
	
	private GameObject apple;
	// Use this for initialization
	void Start () {
		apple = GameObject.FindWithTag("Parent");
	}
	
	void OnClick () {
		apple.GetComponent<UI_Yellow>().erasePopup = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (cInput.GetKeyDown ("Jump")) {
			apple.GetComponent<UI_Yellow>().erasePopup = true;
		}

	}
}
