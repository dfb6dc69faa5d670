/*
 * Runs one level of the dash game: a countdown at the start, score keeping during play, and the
 * finish sequence that saves the best score. Start freezes play with a near-zero time scale and
 * hides the character, then counts down and restores normal time. During play, other code sets the
 * four public canAdd flags, and Update turns each one into points. A "Finish" trigger starts
 * FinishLevel, which stops the character, plays the celebration and adds the completion bonus. It
 * then runs UpdateScores, which compares the run with the best score kept under the PlayerPrefs
 * key "Score2".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class DashScore_Privalin : MonoBehaviour
{

	private int currentScore;

	private int seedPoint;

	private int specialPoint;

	private int killPoint;

	private int completePoint;

	public bool canAddSeed;

	public bool canAddSpecial;

	public bool canAddKill;

	public bool canAddComplete;

	public GameObject pow50;

	public GameObject pow100;

	public GameObject finishGUI;

	public GameObject completionBonusGUI;

	public GameObject newHighScoreGUI;

	public GameObject scoreLabel;

	public AudioClip powSound;

	private UILabel scoreGUIVar;

	private UILabel highScoreGUIVar;

	public GameObject scoreGUI;

	public GameObject highScoreGUI;

	private CharacterController controller;

	private DashVampireAnimation dashAnimation;

	private GameObject privalin1;

	public GameObject gameMusic;

	public AudioClip appleHoorah;

	public Transform starParticles;

	public AudioClip fireWorks;

	public AudioClip appleCollect;

	public GameObject collectiblesUI;

	private int currentHighScore;

	public GameObject[] dashCountDown;

	private bool canAddScore;

	private AppleLife_DashVampire appleLife;

	public AudioClip countdownClip;

	private DashVampireController dashController;

	public GameObject powerupUI;

	public GameObject batParticles;

	public GameObject smokeParticles;

	/// <summary>
	/// Points for each scoring event: 10 for a seed, 50 for a special, 100 for a kill and 500 for
	/// completing the level.
	/// </summary>
	public DashScore_Privalin()
	{
		this.seedPoint = 10;
		this.specialPoint = 50;
		this.killPoint = 100;
		this.completePoint = 500;
		// Stays true until the new-high-score banner has been shown, so this instance shows it at
		// most once.
		this.canAddScore = true;
	}

	public virtual void Awake()
	{
		// Music stays off through the countdown, and Start turns it back on at the go step.
		this.gameMusic.active = false;
	}

	public virtual System.Collections.IEnumerator Start()
	{
		this.smokeParticles.SetActiveRecursively(false);
		this.batParticles.SetActiveRecursively(false);
		// Collects every Renderer on this object and its children, so the character is hidden
		// during the countdown; the same array turns them back on afterwards.
		System.Array renderers = this.gameObject.GetComponentsInChildren(typeof(Renderer));
		{
			int index = 0;
			int count = renderers.Length;
			for (; index < count; index++)
			{
				Renderer appleRender = (Renderer)renderers.GetValue(index);
				appleRender.enabled = false;
			}
		}
		this.powerupUI.SetActiveRecursively(false);
		// A near-zero time scale holds physics and scaled-time movement almost still while the
		// countdown runs.
		Time.timeScale = 0.0001f;
		NGUITools.SetActive(this.dashCountDown[0], false);
		NGUITools.SetActive(this.dashCountDown[1], false);
		NGUITools.SetActive(this.dashCountDown[3], false);
		NGUITools.SetActive(this.dashCountDown[2], false);
		this.currentScore = 0;
		NGUITools.SetActive(this.pow50, false);
		NGUITools.SetActive(this.pow100, false);
		NGUITools.SetActive(this.finishGUI, false);
		this.scoreGUIVar = (UILabel)this.scoreGUI.GetComponent(typeof(UILabel));
		this.highScoreGUIVar = (UILabel)this.highScoreGUI.GetComponent(typeof(UILabel));
		this.appleLife = (AppleLife_DashVampire)this.GetComponent(typeof(AppleLife_DashVampire));
		this.dashController = (DashVampireController)this.GetComponent(typeof(DashVampireController));
		this.controller = (CharacterController)this.GetComponent(typeof(CharacterController));
		this.dashAnimation = (DashVampireAnimation)this.GetComponent(typeof(DashVampireAnimation));
		this.privalin1 = GameObject.FindWithTag("Player");
		// WaitForSeconds counts scaled time, so multiplying by the scale gives roughly one real
		// second: 1 × 0.0001 = 0.0001 scaled seconds, which at scale 0.0001 lasts about 1 real
		// second.
		yield return new WaitForSeconds((float)1 * Time.timeScale);
		// The countdown entries appear in the order 2, 1, 0, each with the countdown clip, and
		// entry 3 appears when play resumes.
		NGUITools.SetActive(this.dashCountDown[2], true);
		this.audio.PlayOneShot(this.countdownClip);
		yield return new WaitForSeconds((float)1 * Time.timeScale);
		NGUITools.SetActive(this.dashCountDown[2], false);
		NGUITools.SetActive(this.dashCountDown[1], true);
		this.audio.PlayOneShot(this.countdownClip);
		yield return new WaitForSeconds((float)1 * Time.timeScale);
		NGUITools.SetActive(this.dashCountDown[1], false);
		NGUITools.SetActive(this.dashCountDown[0], true);
		this.audio.PlayOneShot(this.countdownClip);
		yield return new WaitForSeconds((float)1 * Time.timeScale);
		this.smokeParticles.SetActiveRecursively(true);
		{
			int index = 0;
			int count = renderers.Length;
			for (; index < count; index++)
			{
				Renderer appleRender = (Renderer)renderers.GetValue(index);
				appleRender.enabled = true;
			}
		}
		NGUITools.SetActive(this.dashCountDown[0], false);
		NGUITools.SetActive(this.dashCountDown[3], true);
		// Time runs normally from here, so the waits below are ordinary seconds.
		Time.timeScale = 1f;
		this.gameMusic.active = true;
		this.audio.PlayOneShot(this.appleHoorah);
		// The cheer starts at full volume and drops to half after 0.1 s. The AudioSource keeps
		// that lower volume for every later one-shot.
		this.audio.volume = 1f;
		yield return new WaitForSeconds(0.100000001f);
		this.audio.volume = 0.5f;
		yield return new WaitForSeconds(0.899999976f);
		NGUITools.SetActive(this.dashCountDown[3], false);
		this.smokeParticles.SetActiveRecursively(false);
		yield break;
	}

	/// <summary>
	/// Each handler clears its own flag before adding points, so each raised flag scores once.
	/// StartCoroutine runs a coroutine up to its first yield at once, so the flag is cleared in
	/// this same frame.
	/// </summary>
	public virtual void Update()
	{
		if (this.canAddSeed)
		{
			this.CanAddSeed();
		}
		if (this.canAddSpecial)
		{
			this.StartCoroutine(this.CanAddSpecial());
		}
		if (this.canAddKill)
		{
			this.StartCoroutine(this.CanAddKill());
		}
		if (this.canAddComplete)
		{
			this.CanAddComplete();
		}
		return;
	}

	public virtual void CanAddSeed()
	{
		this.canAddSeed = false;
		this.currentScore += this.seedPoint;
		Debug.Log(RuntimeServices.op_Addition("Current Score is_", this.currentScore));
		((UILabel)this.scoreLabel.GetComponent(typeof(UILabel))).text = RuntimeServices.op_Addition(string.Empty, this.currentScore);
	}

	/// <summary>
	/// Adds the special points and shows the pow50 popup, which hides again after one second.
	/// </summary>
	public virtual System.Collections.IEnumerator CanAddSpecial()
	{
		this.canAddSpecial = false;
		this.currentScore += this.specialPoint;
		Debug.Log(RuntimeServices.op_Addition("Current Score is_", this.currentScore));
		((UILabel)this.scoreLabel.GetComponent(typeof(UILabel))).text = RuntimeServices.op_Addition(string.Empty, this.currentScore);
		NGUITools.SetActive(this.pow50, true);
		this.pow50.animation.Play();
		this.audio.PlayOneShot(this.powSound);
		yield return new WaitForSeconds((float)1);
		NGUITools.SetActive(this.pow50, false);
		yield break;
	}

	/// <summary>
	/// Same pattern as CanAddSpecial, using the kill points and the pow100 popup.
	/// </summary>
	public virtual System.Collections.IEnumerator CanAddKill()
	{
		this.canAddKill = false;
		this.currentScore += this.killPoint;
		Debug.Log(RuntimeServices.op_Addition("Current Score is_", this.currentScore));
		((UILabel)this.scoreLabel.GetComponent(typeof(UILabel))).text = RuntimeServices.op_Addition(string.Empty, this.currentScore);
		NGUITools.SetActive(this.pow100, true);
		this.pow100.animation.Play();
		this.audio.PlayOneShot(this.powSound);
		yield return new WaitForSeconds((float)1);
		NGUITools.SetActive(this.pow100, false);
		yield break;
	}

	/// <summary>
	/// Runs when FinishLevel raises canAddComplete. It has no popup because FinishLevel shows
	/// completionBonusGUI itself.
	/// </summary>
	public virtual void CanAddComplete()
	{
		this.canAddComplete = false;
		this.currentScore += this.completePoint;
		Debug.Log(RuntimeServices.op_Addition("Current Score is_", this.currentScore));
		((UILabel)this.scoreLabel.GetComponent(typeof(UILabel))).text = RuntimeServices.op_Addition(string.Empty, this.currentScore);
		this.audio.PlayOneShot(this.powSound);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Finish")
		{
			// Deactivating the finish object keeps it from triggering FinishLevel a second time.
			other.gameObject.SetActiveRecursively(false);
			this.StartCoroutine(this.FinishLevel());
		}
	}

	public virtual System.Collections.IEnumerator OnControllerColliderHit(ControllerColliderHit other)
	{
		if (other.gameObject.tag == "Powerup")
		{
			// The bat particles are moved to the character's position, shown, and hidden again one
			// second later.
			this.batParticles.transform.position = this.gameObject.transform.position;
			this.batParticles.SetActiveRecursively(true);
			yield return new WaitForSeconds((float)1);
			this.batParticles.SetActiveRecursively(false);
		}
		yield break;
	}

	/// <summary>
	/// Waits a total of 1 + 1 + 2 + 2 = 6 seconds before saving scores. The controller and
	/// DashVampireAnimation are disabled so the character stops moving and its crossfades cannot
	/// override the one-shot AppleCollect clip.
	/// </summary>
	public virtual System.Collections.IEnumerator FinishLevel()
	{
		NGUITools.SetActive(this.finishGUI, true);
		this.finishGUI.animation.Play();
		this.audio.PlayOneShot(this.powSound);
		this.dashController.enabled = false;
		this.dashAnimation.enabled = false;
		this.transform.LookAt(Camera.mainCamera.transform);
		this.privalin1.animation["AppleCollect"].wrapMode = WrapMode.Once;
		this.privalin1.animation.Play("AppleCollect");
		this.gameMusic.active = false;
		this.audio.PlayOneShot(this.appleHoorah);
		UnityEngine.Object.Instantiate(this.starParticles, this.transform.position, this.starParticles.transform.rotation);
		this.audio.PlayOneShot(this.fireWorks);
		yield return new WaitForSeconds((float)1);
		this.audio.PlayOneShot(this.appleCollect);
		yield return new WaitForSeconds((float)1);
		NGUITools.SetActive(this.finishGUI, false);
		this.audio.PlayOneShot(this.fireWorks);
		// The next Update adds the 500-point bonus, so it is counted well before UpdateScores runs
		// four seconds later.
		this.canAddComplete = true;
		NGUITools.SetActive(this.completionBonusGUI, true);
		this.completionBonusGUI.animation.Play();
		this.audio.PlayOneShot(this.powSound);
		yield return new WaitForSeconds((float)2);
		NGUITools.SetActive(this.completionBonusGUI, false);
		this.audio.PlayOneShot(this.fireWorks);
		yield return new WaitForSeconds((float)2);
		AppleGameManager.SP.FoundMinis();
		NGUITools.SetActive(this.collectiblesUI, false);
		this.StartCoroutine(this.UpdateScores());
		yield break;
	}

	public virtual System.Collections.IEnumerator UpdateScores()
	{
		// When no best score has been stored yet, this run becomes the best score and is reported
		// to Game Center under "PrivalinDash".
		if (!PlayerPrefs.HasKey("Score2"))
		{
			PlayerPrefs.SetInt("Score2", this.currentScore);
			PlayerPrefs.Save();
			GameCenterBinding.reportScore((long)this.currentScore, "PrivalinDash");
			this.currentHighScore = this.currentScore;
			this.scoreGUIVar.text = RuntimeServices.op_Addition("Last Run: ", this.currentScore);
			this.highScoreGUIVar.text = RuntimeServices.op_Addition("High Score: ", this.currentHighScore);
			if (this.canAddScore)
			{
				NGUITools.SetActive(this.newHighScoreGUI, true);
				this.newHighScoreGUI.animation.Play();
				// A speed of 1/timeScale plays the banner at real-time speed whatever the scale;
				// at scale 1 the speed is 1, and the 2 × scale wait below lasts 2 seconds.
				this.newHighScoreGUI.animation["LogoAnimation"].speed = 1f / Time.timeScale;
				this.audio.PlayOneShot(this.powSound);
				this.canAddScore = false;
				yield return new WaitForSeconds((float)2 * Time.timeScale);
				NGUITools.SetActive(this.newHighScoreGUI, false);
			}
		}
		else if (PlayerPrefs.HasKey("Score2"))
		{
			this.currentHighScore = PlayerPrefs.GetInt("Score2");
			// The <= test counts a tie as a new best. With 300 stored, a run of 300 is saved,
			// reported and shows the banner; a run of 250 goes to the else branch.
			if (this.currentHighScore <= this.currentScore)
			{
				PlayerPrefs.SetInt("Score2", this.currentScore);
				PlayerPrefs.Save();
				GameCenterBinding.reportScore((long)this.currentScore, "PrivalinDash");
				this.scoreGUIVar.text = RuntimeServices.op_Addition("Last Run: ", this.currentScore);
				this.highScoreGUIVar.text = RuntimeServices.op_Addition("High Score: ", this.currentScore);
				if (this.canAddScore)
				{
					// In this branch AppleLife_DashVampire is also disabled before the banner
					// shows.
					this.appleLife.enabled = false;
					NGUITools.SetActive(this.newHighScoreGUI, true);
					this.newHighScoreGUI.animation.Play();
					this.newHighScoreGUI.animation["LogoAnimation"].speed = 1f / Time.timeScale;
					this.audio.PlayOneShot(this.powSound);
					this.canAddScore = false;
					yield return new WaitForSeconds((float)2 * Time.timeScale);
					NGUITools.SetActive(this.newHighScoreGUI, false);
				}
			}
			else
			{
				// A lower run only updates the two labels; the stored best is left unchanged.
				if (this.currentScore < this.currentHighScore)
				{
					this.scoreGUIVar.text = RuntimeServices.op_Addition("Last Run: ", this.currentScore);
					this.highScoreGUIVar.text = RuntimeServices.op_Addition("High Score: ", this.currentHighScore);
				}
			}
		}
		yield break;
	}

	public virtual void Main()
	{
	}

}
