using UnityEngine;

public class LabelFullGame : MonoBehaviour {
	
	public GameObject gameMenuWonPanel;
	
	// Update is called once per frame
	void LateUpdate () {
		
		NGUITools.SetActive(gameMenuWonPanel, false);
		
	}
	
}
