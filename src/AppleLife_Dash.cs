using UnityEngine;
using System.Collections;

[System.Serializable]
public class AppleLife_Dash : MonoBehaviour
{
   //LIFE
	public int currentLife = 3;
	public GameObject[] healthHeart;
	public GameObject[] healthParent;
	
	//APPLE TYPE
	private GameObject apple;
	private GameObject apple2;
	public bool red = true;
	public bool yellow = false;	
	
	//SFX
	public AudioClip appleDeath;
	
	//MUSIC
	private GameObject pauseButton;
	
	//CONTROLLER
	private bool canPlayDeathMusic = true;
	private bool canLose3 = true;
	public ApplePauseButton applePauseButton;
	private Dash_EnemyDestroyPlayer enemyDestroyPlayer;
	private DashAnimation redYellowAnimation;
	public GameObject collectiblesUI;
	
	//EVIL LAUGH
	public AudioClip evilLaugh;
	
	//DASH COLLECT
	private DashScore dashScore;
	private bool canDash = true; //Dictates if dash score can be increased after each death or not, so we don't get infinite scores for one death.
		
	
	/// <summary>
	/// Start assumes healthHeart has at least three entries with a "HeartExplode" clip, and that
	/// DashScore sits on this object.
	/// </summary>
	public void Start()
	{
		
		redYellowAnimation = (DashAnimation)GetComponent (typeof(DashAnimation));
		
		enemyDestroyPlayer = (Dash_EnemyDestroyPlayer)GetComponent (typeof(Dash_EnemyDestroyPlayer));
		
		pauseButton = GameObject.FindWithTag ("GameController");
		
		if (pauseButton != null) {
			
			applePauseButton = (ApplePauseButton)pauseButton.GetComponent (typeof(ApplePauseButton));
			
		}
		
		apple = GameObject.FindWithTag("Player");
		healthHeart[0].animation["HeartExplode"].wrapMode = WrapMode.Once;
		healthHeart[1].animation["HeartExplode"].wrapMode = WrapMode.Once;
		healthHeart[2].animation["HeartExplode"].wrapMode = WrapMode.Once;
		
		dashScore = (DashScore)GetComponent (typeof(DashScore));

	}

	public void Update () {
		// A new Health coroutine starts every frame, so several run concurrently. The flags below
		// keep the game-over steps from repeating.
		StartCoroutine(Health());
	}

	public void Life()
	{
		currentLife--;
	}


	public IEnumerator Health()
	{
		if (currentLife == 2 && healthHeart[0] != null)
		{
			healthHeart[0].animation.Play("HeartExplode");
			// The speed is the inverse of timeScale, so the clip keeps real-time speed. At a
			// timeScale of 0.0001 the speed is 10000.
			healthHeart[0].animation["HeartExplode"].speed = 1/Time.timeScale;
			// WaitForSeconds uses scaled time. Scaling the wait by timeScale makes it about one
			// real second.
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
			
			// Passing false makes layers 9 and 10 collide again.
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
					// This is about one real second, since the wait is scaled by timeScale.
					yield return new WaitForSeconds(1f*Time.timeScale); //Wait for apple to freeze
					
					NGUITools.SetActive(collectiblesUI, false); //Turns off collectbiles UI so that it doesn't show on GameOverCollectiblesUI (there are different skins and problems with UI display appear)
					
					// The laugh plays once, even when both the red and the yellow branch run.
					if(canPlayDeathMusic)
					{
						audio.volume = 0.5f;
						audio.PlayOneShot(evilLaugh);
						canPlayDeathMusic = false;
					}
					
					((AppleGameManager)Camera.main.GetComponent(typeof(AppleGameManager))).SetGameOver();//Shows score
					
					// canDash makes UpdateScores start once per death, even when both the red
					// and the yellow branch run.
					if(canDash)
					{
						
						dashScore.StartCoroutine(dashScore.UpdateScores());
						canDash = false;
						
					}
					
					// Clearing red stops later coroutines from re-entering this branch and calling
					// SetGameOver again.
					red = false;
					
				}
			}
			if (yellow)
			{
				
				if(pauseButton != null)
				{
					
					applePauseButton.enabled = false;
					
				}
				
				enemyDestroyPlayer.enabled = false;
				redYellowAnimation.enabled = false;

				
				Time.timeScale = 0.0001f;//Slow mo on death; makes death animation mor dramatic
				
				apple2 = GameObject.FindWithTag("Player2");
				
				// Here the wrap mode is set on the "AppleDie" clip before Play.
				apple2.animation["AppleDie"].wrapMode = WrapMode.ClampForever;//Freezes death animation at the last frame
				apple2.animation.Play("AppleDie");//Sets dying animation
				apple2.animation["AppleDie"].speed = 1/Time.timeScale;//Sets death animation speed for slow mo

							
				if(enabled)
				{
					yield return new WaitForSeconds(1f*Time.timeScale); //Wait for apple to freeze
					
					NGUITools.SetActive(collectiblesUI, false); //Turns off collectbiles UI so that it doesn't show on GameOverCollectiblesUI (there are different skins and problems with UI display appear)
					
					if(canPlayDeathMusic)
					{
						audio.volume = 0.5f;
						audio.PlayOneShot(evilLaugh);
						canPlayDeathMusic = false;
					}
					
					((AppleGameManager)Camera.main.GetComponent(typeof(AppleGameManager))).SetGameOver();//Shows score
					
					if(canDash)
					{
						
						dashScore.StartCoroutine(dashScore.UpdateScores());
						canDash = false;
						
					}
					
					// Clearing yellow stops repeated game-over handling from later coroutines.
					yellow = false;
					
				}
			}	
			// Unlike the other variant, timeScale is not set here. The burst uses whatever scale
			// the branches above left.
			if(healthHeart[2] != null)
			{
				healthHeart[2].animation.Play("HeartExplode");
				healthHeart[2].animation["HeartExplode"].speed = 1/Time.timeScale;
				yield return new WaitForSeconds(1*Time.timeScale);
				GameObject.Destroy(healthParent[2]);
							
			}
		}
	}
}
