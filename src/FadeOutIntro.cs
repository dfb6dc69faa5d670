/*
 * After six seconds, fades the camera to black over four seconds, then loads scene index 2.
 */
using UnityEngine;
using System.Collections;

public class FadeOutIntro : MonoBehaviour {
		public IEnumerator Start () {
		
		yield return new WaitForSeconds(6);
		GetComponent<CameraFade>().StartFade(new Color(0, 0, 0, 1), 4);
		yield return new WaitForSeconds(4);
		Application.LoadLevel(2);
	}
}
