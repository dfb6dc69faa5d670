/*
 * Plays the ending sequence as a timed coroutine of camera fades, captions and slides, then shows
 * one of two completion panels. Awake hides both panels before the first frame so neither is
 * visible early. Start creates the fade overlay, steps through the sequence with fixed waits, and
 * then checks saved progress to pick the panel. The slides array needs at least 2 entries and
 * labels at least 4.
 */
using UnityEngine;
using System.Collections;

public class EndingSlideManager : MonoBehaviour {

	
	public GameObject[] slides;
	public GameObject[] labels;
	public GameObject menuMusic;
	
	public GameObject gameCompleteYes;
	public GameObject gameCompleteNo;
	
	
	public void Awake() {
		
		NGUITools.SetActive(gameCompleteNo, false);
		NGUITools.SetActive(gameCompleteYes, false);
	}
	
	public IEnumerator Start () {		
		
		iTween.CameraFadeAdd();
		NGUITools.SetActive(slides[0], false);
		NGUITools.SetActive(slides[1], false);
		
		NGUITools.SetActive(labels[0], true);
		NGUITools.SetActive(labels[1], false);
		NGUITools.SetActive(labels[2], false);
		NGUITools.SetActive(labels[3], false);
		// CameraFadeTo(0, 2) clears the overlay over 2 seconds and CameraFadeTo(1, 2) darkens it,
		// so each caption is switched on as the view clears.
		iTween.CameraFadeTo(0, 2);
		yield return new WaitForSeconds(5);
		
		// The caption is switched off as the darkening starts, and the 2-second wait matches the
		// fade length before the next caption appears.
		iTween.CameraFadeTo(1, 2);
		NGUITools.SetActive(labels[0], false);
		yield return new WaitForSeconds(2);
		
		iTween.CameraFadeTo(0, 2);
		NGUITools.SetActive(labels[1], true);
		yield return new WaitForSeconds(6);
		
		iTween.CameraFadeTo(1, 2);
		NGUITools.SetActive(labels[1], false);
		yield return new WaitForSeconds(2);
		
		iTween.CameraFadeTo(0, 2);		
		NGUITools.SetActive(labels[2], true);
		yield return new WaitForSeconds(8);
		
		iTween.CameraFadeTo(1, 2);
		NGUITools.SetActive(labels[2], false);
		yield return new WaitForSeconds(2);
		
		iTween.CameraFadeTo(0, 2);		
		NGUITools.SetActive(slides[0], true);
		
		// Waits out the 2-second fade so the slide is visible before its caption appears.
		yield return new WaitForSeconds(2);
		NGUITools.SetActive(labels[3], true);
		yield return new WaitForSeconds(8);
		iTween.CameraFadeTo(1, 2);
		NGUITools.SetActive(labels[3], false);
		yield return new WaitForSeconds(2);
		
		iTween.CameraFadeTo(0, 2);		
		NGUITools.SetActive(slides[0], false);
		// Swaps slide 0 for slide 1 while the view clears; slide 1 then stays for 10 seconds.
		NGUITools.SetActive(slides[1], true);
		
		yield return new WaitForSeconds(10);
		
		iTween.CameraFadeTo(1, 2);
		yield return new WaitForSeconds(2);
		// After about 49 seconds of waits in total, the view clears with no slide or caption
		// showing, leaving only the completion panel chosen below.
		iTween.CameraFadeTo(0, 2);	
		NGUITools.SetActive(slides[1], false);
		
		//Logic to determine whether to load the "CONSTELLATION COMPLETE" image//
		
		
		if (PlayerPrefs.HasKey("Seed1") && PlayerPrefs.HasKey("Seed2") && PlayerPrefs.HasKey("Seed3")
            && PlayerPrefs.HasKey("Seed4") && PlayerPrefs.HasKey("Seed5") && PlayerPrefs.HasKey("Seed6")
            && PlayerPrefs.HasKey("Seed7") && PlayerPrefs.HasKey("Seed8") && PlayerPrefs.HasKey("Seed9")
            && PlayerPrefs.HasKey("Seed10") && PlayerPrefs.HasKey("Seed11") && PlayerPrefs.HasKey("Seed12")
            && PlayerPrefs.HasKey("Seed13") && PlayerPrefs.HasKey("Seed14") && PlayerPrefs.HasKey("Seed15")
            && PlayerPrefs.HasKey("Seed16") && PlayerPrefs.HasKey("Seed17") && PlayerPrefs.HasKey("Seed18")
            && PlayerPrefs.HasKey("Seed19") && PlayerPrefs.HasKey("Seed20") && PlayerPrefs.HasKey("Seed21")
            && PlayerPrefs.HasKey("Seed22") && PlayerPrefs.HasKey("Seed23") && PlayerPrefs.HasKey("Seed24")
            && PlayerPrefs.HasKey("Seed25") && PlayerPrefs.HasKey("Seed26") && PlayerPrefs.HasKey("Seed27")
            && PlayerPrefs.HasKey("Seed28") && PlayerPrefs.HasKey("Seed29") && PlayerPrefs.HasKey("Seed30")
            && PlayerPrefs.HasKey("Seed31") && PlayerPrefs.HasKey("Seed32") && PlayerPrefs.HasKey("Seed33")
            && PlayerPrefs.HasKey("Seed34") && PlayerPrefs.HasKey("Seed35") && PlayerPrefs.HasKey("Seed36")
            && PlayerPrefs.HasKey("Seed37") && PlayerPrefs.HasKey("Seed38") && PlayerPrefs.HasKey("Seed39")
            && PlayerPrefs.HasKey("Seed40") && PlayerPrefs.HasKey("Seed41") && PlayerPrefs.HasKey("Seed42")
            && PlayerPrefs.HasKey("Seed43") && PlayerPrefs.HasKey("Seed44") && PlayerPrefs.HasKey("Seed45"))
		{		
		// Shown only when all 45 keys Seed1 through Seed45 exist in PlayerPrefs; their stored
		// values are not read.
		NGUITools.SetActive(gameCompleteYes, true);		
			}
		
		else {		
		// A single missing seed key is enough to select this panel instead.
		NGUITools.SetActive(gameCompleteNo, true);
		}
	}
}
