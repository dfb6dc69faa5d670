/*
 * Tracks three lives for the red or pink player, exploding one heart per lost life and running a
 * death sequence at zero. Life() lowers currentLife, and Update() starts a new Health() coroutine
 * every frame to react to it. At zero the last heart explodes first, then time drops to 0.0001 and
 * the player's AppleDie clip plays. Game music stops, a death clip plays, and five real seconds
 * later SetGameOver is called. The red and pink flags pick which player object dies, and both can
 * be set.
 */
using System;
using UnityEngine;

[Serializable]
public class AppleLife_Pink : MonoBehaviour
{

	/// <summary>
	/// Only 2, 1 and 0 drive Health(), so values below zero match no branch.
	/// </summary>
	public int currentLife = 3;
	public GameObject[] healthHeart;

	public GameObject[] healthParent;

	private GameObject apple;

	private GameObject apple2;

	public bool red = true;

	public bool pink;

	public AudioClip appleDeath;

	public GameObject gameMusic;

	public GameObject propellerMusic;

	private GameObject pauseButton;

	private bool canPlayDeathMusic = true;

	private bool canLose3 = true;

	public ApplePauseButton applePauseButton;

	public RedPinkAnimation redPinkAnimation;

	public EnemyDestroyPlayer_Pink enemyDestroyPlayer;

	public virtual void Start()
	{
		enemyDestroyPlayer = (EnemyDestroyPlayer_Pink)GetComponent(typeof(EnemyDestroyPlayer_Pink));
		redPinkAnimation = (RedPinkAnimation)GetComponent(typeof(RedPinkAnimation));
		// Without a tagged controller, the death branches leave applePauseButton alone.
		pauseButton = GameObject.FindWithTag("GameController");
		if (pauseButton != null)
		{
			applePauseButton = (ApplePauseButton)pauseButton.GetComponent(typeof(ApplePauseButton));
		}
		apple = GameObject.FindWithTag("Player");
		healthHeart[0].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
		healthHeart[1].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
		healthHeart[2].GetComponent<Animation>()["HeartExplode"].wrapMode = WrapMode.Once;
	}

	public virtual void Update()
	{
		// Restarted every frame, so canLose3 is what keeps the zero-life branch to a single run.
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
			// At timeScale 0.0001 the speed is 10000, so the clip runs at its normal real-time
			// pace.
			healthHeart[0].GetComponent<Animation>()["HeartExplode"].speed = 1.000000f / Time.timeScale;
			// A scaled-time wait that lasts one real second at any time scale.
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
			canLose3 = false;
			// Re-enables collision between layers 9 and 10.
			Physics.IgnoreLayerCollision(9, 10 , false);
			if (healthHeart[2] != null)
			{
				// Set before the heart plays, so its speed and one-second wait are computed for
				// the slowed scale.
				Time.timeScale = 0.000100f;
				healthHeart[2].GetComponent<Animation>().Play("HeartExplode");
				healthHeart[2].GetComponent<Animation>()["HeartExplode"].speed = 1.000000f / Time.timeScale;
				yield return new WaitForSeconds(1.000000f * Time.timeScale);
				UnityEngine.Object.Destroy(healthParent[2]);
			}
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
				if (enabled)
				{
					gameMusic.active = false;
					// Shared by both branches, so the death clip starts at most once.
					if (canPlayDeathMusic)
					{
						GetComponent<AudioSource>().clip = appleDeath;
						GetComponent<AudioSource>().Play();
						GetComponent<AudioSource>().loop = false;
						GetComponent<AudioSource>().volume = 0.100000f;
						GetComponent<AudioSource>().panLevel = 0;
						canPlayDeathMusic = false;
					}
					// Five real seconds at the slowed scale, letting the death clip play before
					// SetGameOver.
					yield return new WaitForSeconds(5.000000f * Time.timeScale);
					((AppleGameManager)Camera.main.GetComponent(typeof(AppleGameManager))).SetGameOver();
				}
			}
			if (pink)
			{
				if (pauseButton != null)
				{
					applePauseButton.enabled = false;
				}
				enemyDestroyPlayer.enabled = false;
				Time.timeScale = 0.000100f;
				redPinkAnimation.enabled = false;
				// Found by tag only when this branch runs.
				apple2 = GameObject.FindWithTag("Player2");
				// Sets the default wrap mode on the Animation itself, not on the AppleDie state as
				// the red branch does.
				apple2.GetComponent<Animation>().wrapMode = WrapMode.ClampForever;
				apple2.GetComponent<Animation>().Play("AppleDie");
				apple2.GetComponent<Animation>()["AppleDie"].speed = 1.000000f / Time.timeScale;
				if (enabled)
				{
					gameMusic.active = false;
					propellerMusic.active = false;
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
		}
	}
}
