using UnityEngine;
using System.Collections;


[System.Serializable]
public class AppleLife_Camo : MonoBehaviour
{
		
	public int currentLife = 3;
	public GameObject[] healthHeart;
	public GameObject[] healthParent;
	private GameObject apple;
	private GameObject apple2;
	public bool red = true;
	public bool camo = false;
	public AudioClip appleDeath;
	public GameObject gameMusic;
	private GameObject pauseButton;
	private bool canPlayDeathMusic = true;
	private bool canLose3 = true;
	public ApplePauseButton applePauseButton;
	public EnemyDestroyPlayer_Camo enemyDestroyPlayer;
	public RedCamoAnimation redCamoAnimation;
	
	/// <summary>
	/// Start assumes healthHeart has at least three entries with a "HeartExplode" clip. A missing
	/// "GameController" object leaves applePauseButton unset, so every use of it below is guarded
	/// by the same null check.
	/// </summary>
	public void Start()
	{
		redCamoAnimation = (RedCamoAnimation)GetComponent (typeof(RedCamoAnimation));
		
		enemyDestroyPlayer = (EnemyDestroyPlayer_Camo)GetComponent (typeof(EnemyDestroyPlayer_Camo));
		
		pauseButton = GameObject.FindWithTag ("GameController");
		
		if (pauseButton != null) {
			
			applePauseButton = (ApplePauseButton)pauseButton.GetComponent (typeof(ApplePauseButton));
			
		}
		
		apple = GameObject.FindWithTag("Player");
		healthHeart[0].animation["HeartExplode"].wrapMode = WrapMode.Once;
		healthHeart[1].animation["HeartExplode"].wrapMode = WrapMode.Once;
		healthHeart[2].animation["HeartExplode"].wrapMode = WrapMode.Once;
			

	}

	public void Update () {
		// A new Health coroutine starts every frame, so several run at once. The one-shot flags
		// and the null checks on the hearts keep repeated runs from replaying the same effects.
		StartCoroutine(Health());
	}

	public void Life()
	{
		currentLife--;
	}


	public IEnumerator Health()
	{
		// Hearts are spent in index order. Heart 0 goes when currentLife reaches 2, and heart 1
		// when it reaches 1.
		if (currentLife == 2 && healthHeart[0] != null)
		{
			healthHeart[0].animation.Play("HeartExplode");
			// The speed is the inverse of timeScale, so the clip plays at real-time speed under
			// slow motion. At a timeScale of 0.0001 the speed is 10000.
			healthHeart[0].animation["HeartExplode"].speed = 1/Time.timeScale;
			// WaitForSeconds counts scaled time. Multiplying by timeScale gives about one real
			// second at any scale.
			yield return new WaitForSeconds(1*Time.timeScale);
			GameObject.Destroy(healthParent[0]);
							
				
		}
		
		if (currentLife == 1 && healthHeart[1] != null)
		{
			healthHeart[1].animation.Play("HeartExplode");
			healthHeart[1].animation["HeartExplode"].speed = 1/Time.timeScale;
			yield return new WaitForSeconds(1*Time.timeScale);
			GameObject.Destroy(healthParent[1]);
			
		}
		if(currentLife == 0 && canLose3)
		{
			canLose3 = false;

			// Passing false turns collision between layers 9 and 10 back on.
			Physics.IgnoreLayerCollision (9, 10, false);//Ignores collision for player and enemy layers, while collision exists for player and platforms
			
			if (red)
			{
				
				if(pauseButton != null)
				{
					
					applePauseButton.enabled = false;
					
				}
				
				enemyDestroyPlayer.enabled = false;
				Time.timeScale = 0.0001f;//Slow mo on death; makes death animation mor dramatic
				
				apple.animation.Play("AppleDie");//Sets dying animation
				apple.animation["AppleDie"].speed = 1/Time.timeScale;//Sets death animation speed for slow mo
				apple.animation["AppleDie"].wrapMode = WrapMode.ClampForever;//Freezes death animation at the last frame
					
				if(enabled)
				{
											
					gameMusic.active = false; //Turns off game music
						
					// This one-shot flag stops the death clip restarting when both the red and
					// the camo branch run.
					if(canPlayDeathMusic)
					{
													
						audio.clip = appleDeath; //Gets and plays apple death music
						audio.Play();
						audio.loop = false;
						audio.volume = 0.1f;
						audio.panLevel = 0;
						canPlayDeathMusic = false;
							
					}
						
					// Five scaled-time units times timeScale is about five real seconds before
					// game over.
					yield return new WaitForSeconds(5f*Time.timeScale); //Wait for apple to finish dying to show score
					((AppleGameManager)Camera.main.GetComponent(typeof(AppleGameManager))).SetGameOver();//Shows score
					
				}
			}
			
			
			if (camo)
			{
				
				if(pauseButton != null)
				{
					
					applePauseButton.enabled = false;
					
				}
				
				enemyDestroyPlayer.enabled = false;
				redCamoAnimation.enabled = false;
				Time.timeScale = 0.0001f;//Slow mo on death; makes death animation mor dramatic
				
				apple2 = GameObject.FindWithTag("Player2");
				
				// Here the wrap mode is set on the whole animation, before Play, rather than on
				// the single clip.
				apple2.animation.wrapMode = WrapMode.ClampForever;//Freezes death animation at the last frame
				apple2.animation.Play("AppleDie");//Sets dying animation
				apple2.animation["AppleDie"].speed = 1/Time.timeScale;//Sets death animation speed for slow mo
							
							
				if(enabled)
				{
					
					gameMusic.active = false; //Turns off game music
					
					if(canPlayDeathMusic)
					{
						
						audio.clip = appleDeath; //Gets and plays apple death music
						audio.Play();
						audio.loop = false;
						audio.volume = 0.1f;
						audio.panLevel = 0;
						canPlayDeathMusic = false;
						
					}
					
					yield return new WaitForSeconds(5f*Time.timeScale); //Wait for apple to finish dying to show score
					((AppleGameManager)Camera.main.GetComponent(typeof(AppleGameManager))).SetGameOver();//Shows score
					
				}
			}	
			// The last heart bursts after the death handling, under the already-reduced timeScale.
			if(healthHeart[2] != null)
			{
				Time.timeScale = 0.0001f;
				healthHeart[2].animation.Play("HeartExplode");
				healthHeart[2].animation["HeartExplode"].speed = 1/Time.timeScale;
				yield return new WaitForSeconds(1*Time.timeScale);
				GameObject.Destroy(healthParent[2]);
							
			}
		}
	}
}
