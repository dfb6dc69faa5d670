/*
 * Tracks three lives for the dash-mode player: each lost life turns into a heart animation, and
 * the last one into a game-over sequence. Life() only lowers currentLife, and Update() starts a
 * fresh Health() coroutine every frame, which reads that value to pick a heart. At zero, Health()
 * slows time to 0.0001 and plays VampireDeath. After one real second it hides the collectibles UI,
 * laughs, calls SetGameOver and starts the score update. Start() must run first to cache the
 * components and player object used there.
 */
using System;
using UnityEngine;

[Serializable]
public class AppleLife_DashVampire : MonoBehaviour
{

	/// <summary>
	/// Only the values 2, 1 and 0 trigger anything in Health(), so further Life() calls past zero
	/// do nothing.
	/// </summary>
	public int currentLife = 3;
	public GameObject[] healthHeart;

	public GameObject[] healthParent;

	private GameObject privalin1;

	private GameObject privalin2;

	public bool privalin = true;

	public bool superPrivalin;

	public AudioClip appleDeath;

	private GameObject pauseButton;

	private bool canPlayDeathMusic = true;

	private bool canLose3 = true;

	public ApplePauseButton applePauseButton;

	private Dash_EnemyDestroyPlayer_Vampire enemyDestroyPlayer;

	private DashVampireAnimation dashVampireAnimation;

	public GameObject collectiblesUI;

	public AudioClip evilLaugh;

	private DashScore_Privalin dashScore;

	private bool canDash = true;

	public virtual void Start()
	{
		dashVampireAnimation = (DashVampireAnimation)GetComponent(typeof(DashVampireAnimation));
		enemyDestroyPlayer = (Dash_EnemyDestroyPlayer_Vampire)GetComponent(typeof(Dash_EnemyDestroyPlayer_Vampire));
		// When no object has this tag, applePauseButton keeps its Inspector value and the death
		// branches skip it.
		pauseButton = GameObject.FindWithTag("GameController");
		if (pauseButton != null)
		{
			applePauseButton = (ApplePauseButton)pauseButton.GetComponent(typeof(ApplePauseButton));
		}
		privalin1 = GameObject.FindWithTag("Player");
		// Expects at least three hearts, each with a HeartExplode clip.
		healthHeart[0].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
		healthHeart[1].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
		healthHeart[2].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
		dashScore = (DashScore_Privalin)GetComponent(typeof(DashScore_Privalin));
	}


	public virtual void Update()
	{
		// A heart branch reruns every frame until its heart reads as destroyed, while the
		// zero-life branch relies on canLose3 to run once.
		StartCoroutine(Health());
	}

	public virtual void Life()
	{
		currentLife += -1;
	}

	public virtual System.Collections.IEnumerator Health()
	{
		if (currentLife == 2 && healthHeart[0] != null)
		{
			healthHeart[0].GetComponent<Animation>().Play("HeartExplode");
			// Dividing by timeScale keeps the clip at normal real speed: at timeScale 0.0001 the
			// speed becomes 10000.
			healthHeart[0].GetComponent<Animation>()["HeartExplode"].speed = 1.000000f / Time.timeScale;
			// WaitForSeconds counts scaled time, so scaling by timeScale makes this about one real
			// second: at scale 0.0001 it waits 0.0001 scaled seconds.
			yield return new WaitForSeconds(1.000000f * Time.timeScale);
			UnityEngine.Object.Destroy(healthParent[0]);
		}
		if (currentLife == 1 && healthHeart[1] != null)
		{
			healthHeart[1].GetComponent<Animation>().Play("HeartExplode");
			healthHeart[1].GetComponent<Animation>()["HeartExplode"].speed = 1.000000f / Time.timeScale;
			yield return new WaitForSeconds(1.000000f * Time.timeScale);
			UnityEngine.Object.Destroy(healthParent[1]);
		}
		if (currentLife == 0 && canLose3)
		{
			// Cleared before any yield, so coroutines started on later frames skip this branch
			// while this one waits.
			canLose3 = false;
			Physics.IgnoreLayerCollision(9, 10 , false);
			if (privalin)
			{
				if (pauseButton != null)
				{
					applePauseButton.enabled = false;
				}
				enemyDestroyPlayer.enabled = false;
				dashVampireAnimation.enabled = false;
				// A near-zero scale freezes gameplay, and the clip speed and wait below compensate
				// so the death animation plays in real time.
				Time.timeScale = 0.000100f;
				privalin1.GetComponent<Animation>().Play("VampireDeath");
				privalin1.GetComponent<Animation>()["VampireDeath"].speed = 1.000000f / Time.timeScale;
				privalin1.GetComponent<Animation>()["VampireDeath"].wrapMode = WrapMode.ClampForever;
				if (enabled)
				{
					yield return new WaitForSeconds(1.000000f * Time.timeScale);
					NGUITools.SetActive(collectiblesUI, false);
					// These flags keep the laugh and the score update to one run, even when both
					// the privalin and the superPrivalin branch run.
					if (canPlayDeathMusic)
					{
						GetComponent<AudioSource>().volume = 0.500000f;
						GetComponent<AudioSource>().PlayOneShot(evilLaugh);
						canPlayDeathMusic = false;
					}
					((AppleGameManager)Camera.main.GetComponent(typeof(AppleGameManager))).SetGameOver();
					if (canDash)
					{
						dashScore.StartCoroutine(dashScore.UpdateScores());
						canDash = false;
					}
					privalin = false;
				}
			}
			if (superPrivalin)
			{
				if (pauseButton != null)
				{
					applePauseButton.enabled = false;
				}
				enemyDestroyPlayer.enabled = false;
				dashVampireAnimation.enabled = false;
				Time.timeScale = 0.000100f;
				// Looked up only at death time, not cached in Start().
				privalin2 = GameObject.FindWithTag("Player2");
				privalin2.GetComponent<Animation>()["VampireDeath"].wrapMode = WrapMode.ClampForever;
				privalin2.GetComponent<Animation>().Play("VampireDeath");
				privalin2.GetComponent<Animation>()["VampireDeath"].speed = 1.000000f / Time.timeScale;
				if (enabled)
				{
					yield return new WaitForSeconds(1.000000f * Time.timeScale);
					NGUITools.SetActive(collectiblesUI, false);
					if (canPlayDeathMusic)
					{
						GetComponent<AudioSource>().volume = 0.500000f;
						GetComponent<AudioSource>().PlayOneShot(evilLaugh);
						canPlayDeathMusic = false;
					}
					((AppleGameManager)Camera.main.GetComponent(typeof(AppleGameManager))).SetGameOver();
					if (canDash)
					{
						dashScore.StartCoroutine(dashScore.UpdateScores());
						canDash = false;
					}
					superPrivalin = false;
				}
			}
			// Runs after whichever death branch ran has finished waiting, so the last heart
			// explodes after SetGameOver.
			if (healthHeart[2] != null)
			{
				healthHeart[2].GetComponent<Animation>().Play("HeartExplode");
				healthHeart[2].GetComponent<Animation>()["HeartExplode"].speed = 1.000000f / Time.timeScale;
				yield return new WaitForSeconds(1.000000f * Time.timeScale);
				UnityEngine.Object.Destroy(healthParent[2]);
			}
		}
	}
}
