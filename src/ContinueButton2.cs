using UnityEngine;

/// <summary>
/// Click or Jump sets canFight on the Parent-tagged object's Boss2UI.
/// </summary>
public class ContinueButton2 : MonoBehaviour
{
	
	private GameObject apple;
	// Use this for initialization
	void Start () {
		apple = GameObject.FindWithTag("Parent");
	}
	
	void OnClick () {
		apple.GetComponent<Boss2UI>().canFight = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (cInput.GetKeyDown ("Jump")) {
			apple.GetComponent<Boss2UI>().canFight = true;
		}

	}
}
