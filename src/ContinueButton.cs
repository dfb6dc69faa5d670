using UnityEngine;

/// <summary>
/// Click or Jump sets canFight on the Parent-tagged object's Boss1UI.
/// </summary>
public class ContinueButton : MonoBehaviour
{
	
	private GameObject apple;
	// Use this for initialization
	void Start () {
		apple = GameObject.FindWithTag("Parent");
	}
	
	void OnClick () {
		apple.GetComponent<Boss1UI>().canFight = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (cInput.GetKeyDown ("Jump")) {
			apple.GetComponent<Boss1UI>().canFight = true;
		}

	}
}
