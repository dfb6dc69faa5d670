using UnityEngine;
using System.Collections;

/// <summary>
/// Any key skips the 3-second wait; both paths load scene 2.
/// </summary>
public class FadeOutSplashScreen : MonoBehaviour {

	// Use this for initialization
		IEnumerator Start () {
		yield return new WaitForSeconds(3);
		Application.LoadLevel(2);
	}
	
	// Update is called once per frame
	void Update () {		
		if (Input.anyKeyDown) {
			Application.LoadLevel(2);
		}
	}
}
