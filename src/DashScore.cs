/*
 * Keeps the run's score, plays the start countdown and the finish sequence, and stores a high
 * score in PlayerPrefs. Start nearly freezes game time for a four-step countdown, then restores it
 * and starts the music. Other code raises the public canAdd flags; Update polls them and adds 10,
 * 50, 100 or 250 points, refreshing the label and, for 50 and 100, showing a popup. Entering a
 * trigger tagged Finish runs a timed celebration that disables the movement controller, awards the
 * completion bonus through the same flag, and ends by comparing the score with the stored high
 * score.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DashScore : MonoBehaviour
{
	private int currentScore = 0;
	
	private int seedPoint = 10;
	private int specialPoint = 50;
	private int killPoint =  100;
	private int completePoint = 250;
	
	public bool canAddSeed = false;
	public bool canAddSpecial = false;
	public bool canAddKill = false;
	public bool canAddComplete = false;
	public GameObject pow50;
	public GameObject pow100;
	public GameObject finishGUI;
	public GameObject completionBonusGUI;
	public GameObject newHighScoreGUI;
	public GameObject scoreLabel;
	
	private UILabel scoreGUIVar;
	private UILabel highScoreGUIVar;
	
	public GameObject scoreGUI;
	public GameObject highScoreGUI;
	
	private CharacterController controller;
	
	private DashAnimation dashAnimation;
	
	public AudioClip powSound;
	private GameObject redApple;
	
	public GameObject gameMusic;
	public AudioClip appleHoorah;
	public Transform starParticles;
	public AudioClip fireWorks;
	public AudioClip appleCollect;
	
	public GameObject collectiblesUI;
	
	public int currentHighScore;
	public GameObject[] dashCountDown;
	
	private bool canAddScore = true;
	
	private AppleLife_Dash appleLife;
	
	public AudioClip countdownClip;
	
	public void Awake()
	{	
		// Music stays off until the countdown in Start ends.
		gameMusic.active = false;
	}
	
 	public IEnumerator Start() 
	{
		// WaitForSeconds counts scaled time, so each wait of 1 * 0.0001 scaled seconds lasts about
		// one real second while the game barely moves.
		Time.timeScale = 0.0001f;
	
		// Shown in the order 2, 1, 0 and then 3, so the array needs at least four entries.
		NGUITools.SetActive(dashCountDown[0], false);
		NGUITools.SetActive(dashCountDown[1], false);
		NGUITools.SetActive(dashCountDown[3], false);
		NGUITools.SetActive(dashCountDown[2], false);
		currentScore = 0;
		
		NGUITools.SetActive(pow50, false);
		NGUITools.SetActive(pow100, false);
		NGUITools.SetActive(finishGUI, false);
		
		scoreGUIVar = scoreGUI.GetComponent(typeof(UILabel)) as UILabel;
		highScoreGUIVar = highScoreGUI.GetComponent(typeof(UILabel)) as UILabel;
		appleLife = GetComponent(typeof(AppleLife_Dash)) as AppleLife_Dash;
		controller = GetComponent (typeof (CharacterController)) as CharacterController;
		
		dashAnimation = GetComponent (typeof (DashAnimation)) as DashAnimation;
		
		redApple = GameObject.FindWithTag("Player");
		
	
		yield return new WaitForSeconds(1 * Time.timeScale);
		NGUITools.SetActive(dashCountDown[2], true);
		audio.PlayOneShot(countdownClip);
		yield return new WaitForSeconds(1 * Time.timeScale);
		NGUITools.SetActive(dashCountDown[2], false);
		NGUITools.SetActive(dashCountDown[1], true);
		audio.PlayOneShot(countdownClip);
		yield return new WaitForSeconds(1 * Time.timeScale);
		NGUITools.SetActive(dashCountDown[1], false);
		NGUITools.SetActive(dashCountDown[0], true);
		audio.PlayOneShot(countdownClip);
		yield return new WaitForSeconds(1 * Time.timeScale);
		NGUITools.SetActive(dashCountDown[0], false);
		NGUITools.SetActive(dashCountDown[3], true);
		// Normal time and music resume on the fourth step; the last wait uses normal scale.
		Time.timeScale = 1.00f;
		gameMusic.active = true;
		audio.PlayOneShot(appleHoorah);
		yield return new WaitForSeconds(1);
		NGUITools.SetActive(dashCountDown[3], false);
	}
	
	public void Update()
	{
		// Each handler clears its own flag before anything else, so one raised flag adds points
		// once; coroutines run up to their first wait within this call.
		if(canAddSeed)
		CanAddSeed();
		
		if(canAddSpecial)
		StartCoroutine(CanAddSpecial());
		
		if(canAddKill)
		StartCoroutine(CanAddKill());
		
		if(canAddComplete)
		CanAddComplete();
		
	}
	public void CanAddSeed()
	{
		canAddSeed = false;
		currentScore += seedPoint;
		
		Debug.Log("Current Score is_" + currentScore);
		
		(scoreLabel.GetComponent(typeof(UILabel)) as UILabel).text = "" + currentScore;
		
	}
	
	public IEnumerator CanAddSpecial()
	{
		canAddSpecial = false;
		currentScore += specialPoint;
		
		Debug.Log("Current Score is_" + currentScore);
		
		(scoreLabel.GetComponent(typeof(UILabel)) as UILabel).text = "" + currentScore;
		
		
		// The popup hides one second later; a second award within that second is hidden early by
		// the first coroutine.
		NGUITools.SetActive(pow50, true);
		
		pow50.animation.Play();
		
		audio.PlayOneShot(powSound);
		yield return new WaitForSeconds(1);
		
		NGUITools.SetActive(pow50, false);
	}
	
	public IEnumerator CanAddKill()
	{
		canAddKill = false;
		
		currentScore += killPoint;
		
		Debug.Log("Current Score is_" + currentScore);
		
		(scoreLabel.GetComponent(typeof(UILabel)) as UILabel).text = "" + currentScore;
		
		NGUITools.SetActive(pow100, true);
		pow100.animation.Play();
		audio.PlayOneShot(powSound);
		yield return new WaitForSeconds(1);
		
		NGUITools.SetActive(pow100, false);
	}
	
	public void CanAddComplete()
	{
		canAddComplete = false;
		
		currentScore += completePoint;
		
		Debug.Log("Current Score is_" + currentScore);
		
		(scoreLabel.GetComponent(typeof(UILabel)) as UILabel).text = "" + currentScore;
	 	audio.PlayOneShot(powSound);
	}
	
	public void OnTriggerEnter(Collider other) 
	{
		// Deactivating the finish object prevents a second trigger and a second celebration.
		if (other.tag == "Finish") {
			other.gameObject.SetActiveRecursively(false);
			StartCoroutine(FinishLevel());
		}
	}
	public IEnumerator FinishLevel()
	{
		NGUITools.SetActive(finishGUI, true);
		finishGUI.animation.Play();
		audio.PlayOneShot(powSound);

		// Stops animation updates and the movement controller for the celebration; the controller
		// is looked up by its type name.
		dashAnimation.enabled = false;
		transform.LookAt(Camera.mainCamera.transform);
		// The collect animation plays a single time on the model found by the Player tag in Start.
		redApple.animation["AppleCollect"].wrapMode = WrapMode.Once;
		redApple.animation.Play("AppleCollect");
		gameMusic.active = false;
		audio.PlayOneShot(appleHoorah);
		Instantiate(starParticles, transform.position, starParticles.transform.rotation);
		audio.PlayOneShot(fireWorks);
		
		(GetComponent("DashController_Lightning") as DashController_Lightning).enabled = false;
			
		yield return new WaitForSeconds(1);
		
		audio.PlayOneShot(appleCollect);
		
		yield return new WaitForSeconds(1);
		
		NGUITools.SetActive(finishGUI, false);
		
		audio.PlayOneShot(fireWorks);
	
		// Update adds the 250-point bonus next frame, before UpdateScores runs four seconds later.
		canAddComplete = true;
		
		NGUITools.SetActive(completionBonusGUI, true);
		completionBonusGUI.animation.Play();
		audio.PlayOneShot(powSound);
		
		yield return new WaitForSeconds(2);
		
		NGUITools.SetActive(completionBonusGUI, false);
		
		audio.PlayOneShot(fireWorks);
		
	
		
		yield return new WaitForSeconds(2);
		
		AppleGameManager.SP.FoundMinis();
		NGUITools.SetActive(collectiblesUI, false);
		StartCoroutine(UpdateScores());
	}
	
	public IEnumerator UpdateScores()
	{
		// Score1 holds the stored high score; with no key yet, this run becomes the high score and
		// the banner shows.
		if(!PlayerPrefs.HasKey("Score1"))	
		{
		
			PlayerPrefs.SetInt("Score1", currentScore);
			PlayerPrefs.Save();
			
			currentHighScore = currentScore;
			scoreGUIVar.text = "Last Run: " + currentScore;
			highScoreGUIVar.text = "High Score: " + currentHighScore;
		
			if(canAddScore)
			{
							
				NGUITools.SetActive(newHighScoreGUI, true);
				newHighScoreGUI.animation.Play();
				// Dividing by timeScale keeps the banner at normal pace if time is scaled; at
				// scale 1 the speed is 1.
				newHighScoreGUI.animation["LogoAnimation"].speed = 1 / Time.timeScale;
				audio.PlayOneShot(powSound);
				yield return new WaitForSeconds(2 * Time.timeScale);
				// canAddScore limits the banner to one showing per component instance.
				canAddScore = false;
				NGUITools.SetActive(newHighScoreGUI, false);
			}
		}
		
	
		
		else if(PlayerPrefs.HasKey("Score1"))
		{
			
			currentHighScore = PlayerPrefs.GetInt("Score1");
					
			// A tie counts as a new high score: stored 500 and a run of 500 rewrites 500 and shows
			// the banner.
			if(currentHighScore <= currentScore)		
			{
				PlayerPrefs.SetInt("Score1", currentScore);
				PlayerPrefs.Save();
			
				scoreGUIVar.text = "Last Run: " + currentScore;
				highScoreGUIVar.text = "High Score: " + currentScore;
				
				if(canAddScore)
				{
					// The life component is disabled only on this branch, not on the first stored
					// score.
					appleLife.enabled = false;
					NGUITools.SetActive(newHighScoreGUI, true);
					newHighScoreGUI.animation["LogoAnimation"].speed = 1 / Time.timeScale;
					newHighScoreGUI.animation.Play();
					audio.PlayOneShot(powSound);
					yield return new WaitForSeconds(2 * Time.timeScale);
					canAddScore = false;
					NGUITools.SetActive(newHighScoreGUI, false);	
				}
			}
			
			else if(currentScore < currentHighScore)
			{
				// A lower score only updates the labels; nothing is saved.
				scoreGUIVar.text = "Last Run: " + currentScore;
				highScoreGUIVar.text = "High Score: " + currentHighScore;
			}
			
			
			
		}
	}
}
