/*
 * Runs the intro as a timed coroutine of slides, captions, camera fades and music, then loads
 * scene index 3; any key press or new touch skips straight there. Awake hides slides 0 to 4 and
 * captions 1 to 7 and shows caption 0 before the first frame, so slides needs 5 entries and label
 * needs 8. Start waits with the view dark, fades in, and then steps through the slides with fixed
 * waits.
 */
using UnityEngine;
using System.Collections;

public class IntroSlideManager : MonoBehaviour {
	
	public GameObject[] slides;
	public GameObject[] label;
	public GameObject audioController;
	public void Awake() {
		
		NGUITools.SetActive(slides[4],false);
		NGUITools.SetActive(slides[0],false);
		NGUITools.SetActive(slides[1],false);
		NGUITools.SetActive(slides[2],false);
		NGUITools.SetActive(slides[3],false);
		NGUITools.SetActive(label[1],false);
		NGUITools.SetActive(label[2],false);
		NGUITools.SetActive(label[3],false);
		NGUITools.SetActive(label[4],false);
		NGUITools.SetActive(label[5],false);
		NGUITools.SetActive(label[6],false);
		NGUITools.SetActive(label[7],false);
		NGUITools.SetActive(label[0],true);
	}
	
	public IEnumerator Start () {
		
		//Camera is faded out by default//
		iTween.CameraFadeAdd();
		// Caption 0 stays up over the dark screen for these 5 seconds.
		yield return new WaitForSeconds(5);
		
		//All slides are disabled in hierarchy, all text/audio disabled//
		//Fade in goes here, fade out goes at the END of sequence//
		NGUITools.SetActive(label[0], false);
		// Starts fully dark and clears over 3 seconds while the music and the first slide begin.
		iTween.CameraFadeFrom(1,3);
		
		audioController.audio.Play();
		NGUITools.SetActive(slides[0], true);
		yield return new WaitForSeconds(2);
		NGUITools.SetActive(label[1], true);
		yield return new WaitForSeconds(6);
		NGUITools.SetActive(label[1], false);
		NGUITools.SetActive(slides[0], false);
		yield return new WaitForSeconds(1);
		NGUITools.SetActive(slides[4], true);
		NGUITools.SetActive(label[2], true);
		yield return new WaitForSeconds(8);
		NGUITools.SetActive(label[2], false);
		// Darkens for 2 seconds, then clears while slide 4 is swapped for slide 1, hiding the
		// change.
		iTween.CameraFadeTo(1, 2);
		yield return new WaitForSeconds(2);
		iTween.CameraFadeTo(0, 2);	
		NGUITools.SetActive(slides[4], false);
		NGUITools.SetActive(slides[1], true);
		yield return new WaitForSeconds(2);
		NGUITools.SetActive(label[3], true);
		yield return new WaitForSeconds(7);
		iTween.CameraFadeTo(1, 2);
		NGUITools.SetActive(label[3], false);
		yield return new WaitForSeconds(1);
		iTween.CameraFadeTo(0, 2);		
		NGUITools.SetActive(slides[1], false);
		NGUITools.SetActive(slides[2], true);
		yield return new WaitForSeconds(3);
		NGUITools.SetActive(label[5], true);
		yield return new WaitForSeconds(10);
		iTween.CameraFadeTo(1, 2);
		NGUITools.SetActive(label[5], false);
		yield return new WaitForSeconds(2);
		iTween.CameraFadeTo(0, 2);	
		NGUITools.SetActive(slides[2], false);
		NGUITools.SetActive(slides[3], true);
		yield return new WaitForSeconds(2);
		NGUITools.SetActive(label[6], true);
		yield return new WaitForSeconds(6);
		NGUITools.SetActive(label[6], false);
		NGUITools.SetActive(label[7], true);
		yield return new WaitForSeconds(8);
		// This final fade to dark takes 4 seconds, but the slides are removed after 2, partway
		// through it.
		iTween.CameraFadeTo(1, 4);
		yield return new WaitForSeconds(2);
		NGUITools.SetActive(slides[3], false);
		NGUITools.SetActive(label[7], false);
		// Fades the audio controller's volume to 0 at pitch 1 over 2 seconds, matched by the wait
		// before loading.
		iTween.AudioTo(audioController, 0, 1, 2);
		yield return new WaitForSeconds(2);

		// Reached after about 69 seconds of waits, unless Update has already loaded the scene.
		Application.LoadLevel(3);
	}
	
	private void Update () {
		
       // Runs every frame alongside the coroutine, so a new touch or key press loads scene 3 at
       // once and cuts the sequence short.
       for (int i = 0; i < Input.touchCount; i++) {
           if (Input.GetTouch(i).phase == TouchPhase.Began) {
				Application.LoadLevel(3);
           }
      }
		if (Input.anyKeyDown) {
			Application.LoadLevel(3);
        }
	}
}
