/*
 * Tracks three lives for the red or stone player: each lost life explodes one heart, and zero
 * lives runs a death sequence before ending the game. Life() lowers currentLife, and the Health()
 * coroutine that Update() restarts each frame turns that value into animations. At zero it
 * re-enables collision between layers 9 and 10, slows time to 0.0001 and plays AppleDie on the
 * player chosen by the red and stone flags. It then stops the game music, plays the death clip and
 * calls SetGameOver five real seconds later. The last heart explodes only after that.
 */
using System;
using UnityEngine;

[Serializable]
public class AppleLife_Stone : MonoBehaviour
{

	/// <summary>
	/// Only 2, 1 and 0 trigger anything, so Life() calls past zero change nothing visible.
	/// </summary>
	public int currentLife = 3;
	public GameObject[] healthHeart;

	public GameObject[] healthParent;

	private GameObject apple;

	private GameObject apple2;

	public bool red = true;

	public bool stone;

	public AudioClip appleDeath;

	public GameObject gameMusic;

	private GameObject pauseButton;

	private bool canPlayDeathMusic = true;

	private bool canLose3 = true;

	public ApplePauseButton applePauseButton;

	public EnemyDestroyPlayer_Stone enemyDestroyPlayer;

	public RedStoneAnimation redStoneAnimation;

	public virtual void Start()
	{
		redStoneAnimation = (RedStoneAnimation)GetComponent(typeof(RedStoneAnimation));
		enemyDestroyPlayer = (EnemyDestroyPlayer_Stone)GetComponent(typeof(EnemyDestroyPlayer_Stone));
		// If no tagged controller exists, the death branches skip disabling applePauseButton.
		pauseButton = GameObject.FindWithTag("GameController");
		if (pauseButton != null)
		{
			applePauseButton = (ApplePauseButton)pauseButton.GetComponent(typeof(ApplePauseButton));
		}
		apple = GameObject.FindWithTag("Player");
		// Start() needs at least three hearts, each with a HeartExplode clip that is set here to
		// play once.
		healthHeart[0].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
		healthHeart[1].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
		healthHeart[2].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
	}

	/// <summary>
	/// Health() restarts every frame; canLose3 lets the zero-life branch run only once.
	/// </summary>
	public virtual void Update()
	{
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
			// Offsets the time scale: at 0.0001 the clip speed is 10000, so it plays at normal
			// real speed.
			healthHeart[0].GetComponent<Animation>()["HeartExplode"].speed = 1.000000f / Time.timeScale;
			// Multiplied by timeScale because WaitForSeconds counts scaled time, which gives one
			// real second.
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
			// Cleared before the first yield, so later coroutines skip this branch while it waits.
			canLose3 = false;
			Physics.IgnoreLayerCollision(9, 10 , false);
			if (red)
			{
				if (pauseButton != null)
				{
					applePauseButton.enabled = false;
				}
				enemyDestroyPlayer.enabled = false;
				Time.timeScale = 0.000100f;
				apple.GetComponent<Animation>().Play("AppleDie");
				apple.GetComponent<Animation>()["AppleDie"].speed = 1.000000f / Time.timeScale;
				apple.GetComponent<Animation>()["AppleDie"].wrapMode = WrapMode.ClampForever;
				// Continues only while this component is enabled.
				if (enabled)
				{
					gameMusic.active = false;
					if (canPlayDeathMusic)
					{
						GetComponent<AudioSource>().clip = appleDeath;
						GetComponent<AudioSource>().Play();
						GetComponent<AudioSource>().loop = false;
						GetComponent<AudioSource>().volume = 0.100000f;
						GetComponent<AudioSource>().panLevel = 0;
						canPlayDeathMusic = false;
					}
					// Five real seconds at the slowed scale, so the death clip plays before
					// SetGameOver.
					yield return new WaitForSeconds(5.000000f * Time.timeScale);
					((AppleGameManager)Camera.main.GetComponent(typeof(AppleGameManager))).SetGameOver();
				}
			}
			if (stone)
			{
				if (pauseButton != null)
				{
					applePauseButton.enabled = false;
				}
				enemyDestroyPlayer.enabled = false;
				redStoneAnimation.enabled = false;
				Time.timeScale = 0.000100f;
				// Found by tag at death time only.
				apple2 = GameObject.FindWithTag("Player2");
				apple2.GetComponent<Animation>().wrapMode = WrapMode.ClampForever;
				apple2.GetComponent<Animation>().Play("AppleDie");
				apple2.GetComponent<Animation>()["AppleDie"].speed = 1.000000f / Time.timeScale;
				if (enabled)
				{
					gameMusic.active = false;
					if (canPlayDeathMusic)
					{
						GetComponent<AudioSource>().clip = appleDeath;
						GetComponent<AudioSource>().Play();
						GetComponent<AudioSource>().loop = false;
						GetComponent<AudioSource>().volume = 0.100000f;
						GetComponent<AudioSource>().panLevel = 0;
						canPlayDeathMusic = false;
					}
					yield return new WaitForSeconds(5.000000f * Time.timeScale);
					((AppleGameManager)Camera.main.GetComponent(typeof(AppleGameManager))).SetGameOver();
				}
			}
			if (healthHeart[2] != null)
			{
				// Set again so the heart's speed and wait use the slowed scale even if neither
				// death branch ran.
				Time.timeScale = 0.000100f;
				healthHeart[2].GetComponent<Animation>().Play("HeartExplode");
				healthHeart[2].GetComponent<Animation>()["HeartExplode"].speed = 1.000000f / Time.timeScale;
				yield return new WaitForSeconds(1.000000f * Time.timeScale);
				UnityEngine.Object.Destroy(healthParent[2]);
			}
		}
	}
}
