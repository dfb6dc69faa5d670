/*
 * Tracks the player's remaining lives and plays the matching heart and death effects. Life lowers
 * the count, and Update starts Health every frame. Health compares the count against fixed
 * thresholds, with one flag per heart so each effect runs once. On death it disables the player's
 * scripts, nearly freezes game time, plays the death animation and music, and calls SetGameOver on
 * an AppleGameManager.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AppleLife : MonoBehaviour
{
    /// <summary>
    /// Starts at 3; the first heart reacts below 3, the second below 2, and death below 1.
    /// </summary>
    public int currentLife = 3;
    public GameObject[] healthHeart;
    public GameObject[] healthParent;
    private GameObject apple;
    public AudioClip appleDeath;
    public GameObject gameMusic;
    public GameObject controlUI;
    private GameObject pauseButton;
    /// <summary>
    /// One-shot flags, since Health is restarted every frame while the thresholds stay met.
    /// </summary>
    private bool canLose1 = true;
    private bool canLose2 = true;
    private bool canLose3 = true;
    public int loadedLevel;
    public EnemyDestroyPlayer enemyScript;
    public RedController redController;
    public RedAnimation redAnimation;
    public ApplePauseButton applePauseButton;
    
    public virtual void Awake ()
    {
        // Level index 3 turns hearts black instead of exploding them.
        loadedLevel = Application.loadedLevel;
    }
    
    public virtual void Start ()
    {
        pauseButton = GameObject.FindWithTag("GameController");
        if (pauseButton != null)        applePauseButton = ((ApplePauseButton)pauseButton.GetComponent(typeof(ApplePauseButton)));
        enemyScript = ((EnemyDestroyPlayer)GetComponent(typeof(EnemyDestroyPlayer)));
        redController = ((RedController)GetComponent(typeof(RedController)));
        redAnimation = ((RedAnimation)GetComponent(typeof(RedAnimation)));
        apple = GameObject.FindWithTag("Player");
        healthHeart [0].animation["HeartExplode"].wrapMode = WrapMode.Once;
        healthHeart [1].animation["HeartExplode"].wrapMode = WrapMode.Once;
        healthHeart [2].animation["HeartExplode"].wrapMode = WrapMode.Once;
    }
    
    public virtual void Update ()
    {
        // A new Health coroutine starts every frame; only the canLose flags stop its steps from
        // repeating.
        StartCoroutine_Auto(Health());
    }
    
    public virtual void Life ()
    {
        currentLife --;
    }
    
    public virtual IEnumerator Health ()
    {
        if (currentLife < 3 && canLose1 && healthHeart [0] != null){
            canLose1 = false;
            if (loadedLevel != 3){
                healthHeart [0].animation.Play("HeartExplode");
                healthHeart [0].animation["HeartExplode"].speed = 1f / Time.timeScale;
                // WaitForSeconds uses scaled time, so multiplying by timeScale gives about one
                // real second: at timeScale 1 it waits 1 s, and at 0.0001 it waits 0.0001 scaled
                // seconds, which is also 1 real second.
                yield return new WaitForSeconds(1f * Time.timeScale);
                healthHeart [0].renderer.enabled = false;
            }else {
                healthHeart [0].renderer.material.color = Color.black;
            }
        }
        if (currentLife < 2 && canLose2 && healthHeart [1] != null){
            canLose2 = false;
            if (loadedLevel != 3){
                healthHeart [1].animation.Play("HeartExplode");
                healthHeart [1].animation["HeartExplode"].speed = 1f / Time.timeScale;
                yield return new WaitForSeconds(1f * Time.timeScale);
                healthHeart [1].renderer.enabled = false;
            }else {
                healthHeart [1].renderer.material.color = Color.black;
            }
        }
        // Passing false to IgnoreLayerCollision turns collision between layers 9 and 10 back on.
        if (currentLife < 1 && canLose3){
            canLose3 = false;
            Physics.IgnoreLayerCollision(9, 10, false);
            if (pauseButton != null)            applePauseButton.enabled = false;
            enemyScript.enabled = false;
            redController.enabled = false;
            redAnimation.enabled = false;
            Time.timeScale = 0.0001f;
            apple.animation["AppleDie"].wrapMode = WrapMode.ClampForever;
            // The speed of 1/timeScale, here 10000, makes up for the near-frozen time, and
            // ClampForever holds the last frame of the animation.
            apple.animation["AppleDie"].speed = 1f / Time.timeScale;
            apple.animation.Play("AppleDie");
            if (enabled){
                gameMusic.active = false;
                // The death clip is only assigned when nothing is playing, so a sound already
                // playing is not cut off.
                if (!audio.isPlaying){
                    audio.clip = appleDeath;
                    audio.Play();
                    audio.loop = false;
                    audio.volume = 0.1f;
                    audio.panLevel = 0;
                }
                yield return new WaitForSeconds(5f * Time.timeScale);
                // In the scene named Level4.10 the game manager is found on controlUI; in every
                // other scene it is found on the main camera.
                if (Application.loadedLevelName == "Level4.10")                    ((AppleGameManager)controlUI.GetComponent(typeof(AppleGameManager))).SetGameOver();
                else                    ((AppleGameManager)Camera.main.GetComponent(typeof(AppleGameManager))).SetGameOver();
                if (healthHeart [2] != null){
                    if (loadedLevel != 3){
                        healthHeart [2].animation.Play("HeartExplode");
                        healthHeart [2].animation["HeartExplode"].speed = 1f / Time.timeScale;
                        yield return new WaitForSeconds(1f * Time.timeScale);
                        healthHeart [2].renderer.enabled = false;
                        yield return new WaitForSeconds(1f * Time.timeScale);
                        // Disabling the component stops Update from starting more Health
                        // coroutines; on level 3 the component stays enabled, and canLose3 alone
                        // prevents a repeat.
                        enabled = false;
                    }else {
                        healthHeart [2].renderer.material.color = Color.black;
                    }
                }
            }
        }
    }
    
    public virtual void Main ()
    {
    }
}
