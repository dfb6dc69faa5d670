/*
 * Works like AppleLife, but for scenes where the red or blue player, or both, can die. Update
 * starts Health every frame, and Life lowers the count. The first two hearts explode and their
 * parent objects are destroyed. At zero lives, canLose3 makes the death run once: the red and/or
 * blue branch freezes time, plays that player's death animation and music, and calls SetGameOver,
 * and then the last heart explodes.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AppleLife_Blue : MonoBehaviour
{
    /// <summary>
    /// Unlike AppleLife, the first two heart checks here use exact equality with no one-shot flags.
    /// </summary>
    public int currentLife = 3;
    public GameObject[] healthHeart;
    public GameObject[] healthParent;
    private GameObject apple;
    private GameObject apple2;
    /// <summary>
    /// Both flags can be true; each branch then runs in turn, and canPlayDeathMusic keeps the clip
    /// to a single play.
    /// </summary>
    public bool red = true;
    public bool blue;
    public AudioClip appleDeath;
    public GameObject gameMusic;
    public GameObject blueMusic;
    private GameObject pauseButton;
    private bool canPlayDeathMusic = true;
    private bool canLose3 = true;
    public ApplePauseButton applePauseButton;
    public EnemyDestroyPlayer_Blue enemyDestroyPlayer;
    public BlueController controller;
    
    public virtual void Start ()
    {
        controller = ((BlueController)GetComponent(typeof(BlueController)));
        pauseButton = GameObject.FindWithTag("GameController");
        if (pauseButton != null)        applePauseButton = ((ApplePauseButton)pauseButton.GetComponent(typeof(ApplePauseButton)));
        apple = GameObject.FindWithTag("Player");
        enemyDestroyPlayer = ((EnemyDestroyPlayer_Blue)GetComponent(typeof(EnemyDestroyPlayer_Blue)));
        healthHeart [0].animation["HeartExplode"].wrapMode = WrapMode.Once;
        healthHeart [1].animation["HeartExplode"].wrapMode = WrapMode.Once;
        healthHeart [2].animation["HeartExplode"].wrapMode = WrapMode.Once;
    }
    
    public virtual void Update ()
    {
        StartCoroutine_Auto(Health());
    }
    
    public virtual void Life ()
    {
        currentLife --;
    }
    
    public virtual IEnumerator Health ()
    {
        // The checks use exact matches, so a drop from 3 straight to 1 runs only the second
        // heart's effect and never touches the first.
        if (currentLife == 2 && healthHeart [0] != null){
            healthHeart [0].animation.Play("HeartExplode");
            healthHeart [0].animation["HeartExplode"].speed = 1f / Time.timeScale;
            yield return new WaitForSeconds(1f * Time.timeScale);
            Destroy(healthParent [0]);
        }
        if (currentLife == 1 && healthHeart [1] != null){
            healthHeart [1].animation.Play("HeartExplode");
            healthHeart [1].animation["HeartExplode"].speed = 1f / Time.timeScale;
            yield return new WaitForSeconds(1f * Time.timeScale);
            Destroy(healthParent [1]);
        }
        // canLose3 keeps the death sequence to a single run, even though Health restarts every
        // frame.
        if (currentLife == 0 && canLose3){
            canLose3 = false;
            Physics.IgnoreLayerCollision(9, 10, false);
            if (red){
                if (pauseButton != null)                applePauseButton.enabled = false;
                enemyDestroyPlayer.enabled = false;
                Time.timeScale = 0.0001f;
                apple.animation.Play("AppleDie");
                apple.animation["AppleDie"].speed = 1f / Time.timeScale;
                apple.animation["AppleDie"].wrapMode = WrapMode.ClampForever;
                if (enabled){
                    // Tells the BlueController that the red player can no longer be played.
                    controller.canPlayRed = false;
                    gameMusic.SetActiveRecursively(false);
                    // canPlayDeathMusic makes the clip play once, even when both the red and the
                    // blue branch run.
                    if (canPlayDeathMusic){
                        audio.clip = appleDeath;
                        audio.Play();
                        audio.loop = false;
                        audio.volume = 0.1f;
                        audio.panLevel = 0;
                        canPlayDeathMusic = false;
                    }
                    // 5 × 0.0001 scaled seconds equals about 5 real seconds at the frozen
                    // timeScale.
                    yield return new WaitForSeconds(5f * Time.timeScale);
                    ((AppleGameManager)Camera.main.GetComponent(typeof(AppleGameManager))).SetGameOver();
                }
            }
            if (blue){
                if (pauseButton != null)                applePauseButton.enabled = false;
                enemyDestroyPlayer.enabled = false;
                Time.timeScale = 0.0001f;
                // The blue player is looked up by tag only when it dies, rather than cached in
                // Start.
                apple2 = GameObject.FindWithTag("Player2");
                // Here ClampForever is set on the whole animation component, not on the AppleDie
                // state alone.
                apple2.animation.wrapMode = WrapMode.ClampForever;
                apple2.animation.Play("AppleDie");
                apple2.animation["AppleDie"].speed = 1f / Time.timeScale;
                if (enabled){
                    blueMusic.SetActiveRecursively(false);
                    if (canPlayDeathMusic){
                        audio.clip = appleDeath;
                        audio.Play();
                        audio.loop = false;
                        audio.volume = 0.1f;
                        audio.panLevel = 0;
                        canPlayDeathMusic = false;
                    }
                    yield return new WaitForSeconds(5f * Time.timeScale);
                    ((AppleGameManager)Camera.main.GetComponent(typeof(AppleGameManager))).SetGameOver();
                }
            }
            // Runs only after the red and blue branches finish their waits, so the last heart
            // explodes after the game-over call; timeScale is set again so the speed of
            // 1/timeScale and the 1 s wait still match real time.
            if (healthHeart [2] != null){
                Time.timeScale = 0.0001f;
                healthHeart [2].animation.Play("HeartExplode");
                healthHeart [2].animation["HeartExplode"].speed = 1f / Time.timeScale;
                yield return new WaitForSeconds(1f * Time.timeScale);
                Destroy(healthParent [2]);
            }
        }
    }
    
    public virtual void Main ()
    {
    }
}
