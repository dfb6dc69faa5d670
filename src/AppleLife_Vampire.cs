/*
 * Shows three hearts as lives and runs the death sequence when they run out. Other code calls Life
 * to lower currentLife, and Update starts a new Health coroutine every frame. Health plays the
 * heart-explode clip for the current count and destroys that heart's parent object. At zero it
 * disables the pause and enemy components, slows Time.timeScale to 0.0001, plays the death
 * animation chosen by red and vampire, plays the death clip once and calls SetGameOver. Clip
 * speeds are divided by timeScale and waits are multiplied by it, so they keep their real-time
 * length while the game is nearly frozen.
 */
using System;

[System.Serializable]
public class AppleLife_Vampire : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Counts down from 3. Health reacts only to 2, 1 and 0, so a value below zero triggers nothing
    /// further.
    /// </summary>
    public int currentLife = 3;
    /// <summary>
    /// Start and Health index entries 0 to 2 directly, so this array and healthParent each need at
    /// least three elements. Every heart needs an Animation with a HeartExplode clip.
    /// </summary>
    public UnityEngine.GameObject[] healthHeart;
    public UnityEngine.GameObject[] healthParent;
    private UnityEngine.GameObject apple;
    private UnityEngine.GameObject apple2;
    /// <summary>
    /// Selects AppleDie on the Player-tagged object, while vampire selects VampireDeath on the
    /// Player2-tagged object. With both set, both branches run one after the other.
    /// </summary>
    public bool red = true;
    public bool vampire;
    public UnityEngine.AudioClip appleDeath;
    public UnityEngine.GameObject gameMusic;
    private UnityEngine.GameObject pauseButton;
    private bool canPlayDeathMusic = true;
    /// <summary>
    /// Cleared before the first yield of the zero-life block. The coroutines that Update keeps
    /// starting each frame then skip that block once the first one has entered it.
    /// </summary>
    private bool canLose3 = true;
    
    public ApplePauseButton applePauseButton;
    
    public EnemyDestroyPlayer_Vampire enemyDestroyPlayer;
    
    public RedVampireAnimation redVampireAnimation;
    
    public virtual void Start()
    {
        this.redVampireAnimation = ((RedVampireAnimation)(this.GetComponent(typeof(RedVampireAnimation))));
        this.enemyDestroyPlayer = ((EnemyDestroyPlayer_Vampire)(this.GetComponent(typeof(EnemyDestroyPlayer_Vampire))));
        this.apple = UnityEngine.GameObject.FindWithTag("Player");
        // With no GameController-tagged object, applePauseButton keeps its inspector value and the
        // death branches skip disabling it.
        this.pauseButton = UnityEngine.GameObject.FindWithTag("GameController");
        if ((this.pauseButton != null))
        {
            this.applePauseButton = ((ApplePauseButton)(pauseButton.GetComponent(typeof(ApplePauseButton))));
        }
        // Once keeps the explosion from looping while its parent waits to be destroyed.
        this.healthHeart[0].animation["HeartExplode"].wrapMode = UnityEngine.WrapMode.Once;
        this.healthHeart[1].animation["HeartExplode"].wrapMode = UnityEngine.WrapMode.Once;
        this.healthHeart[2].animation["HeartExplode"].wrapMode = UnityEngine.WrapMode.Once;
    }
    
    public virtual void Update()
    {
        // The first two hearts have no one-shot guard. While currentLife is 2 or 1 and that heart
        // is non-null, every frame replays its clip and queues another destroy of its parent.
        StartCoroutine(Health());
    }
    
    public virtual void Life()
    {
        currentLife -= 1;
    }
    
    public virtual System.Collections.IEnumerator Health()
    {
        if (((currentLife == 2) 
                    && (this.healthHeart[0] != null)))
        {
            this.healthHeart[0].animation.Play("HeartExplode");
            // At timeScale 1 the speed is 1. At 0.0001 it is 10000, so the clip still plays at
            // real-time pace.
            this.healthHeart[0].animation["HeartExplode"].speed = (1 / UnityEngine.Time.timeScale);
            // WaitForSeconds counts scaled time, so at timeScale 0.0001 a wait of 1 × 0.0001
            // scaled seconds lasts about one real second.
            yield return new UnityEngine.WaitForSeconds((1 * UnityEngine.Time.timeScale));
            UnityEngine.Object.Destroy(this.healthParent[0]);
        }
        if (((currentLife == 1) 
                    && (this.healthHeart[1] != null)))
        {
            this.healthHeart[1].animation.Play("HeartExplode");
            this.healthHeart[1].animation["HeartExplode"].speed = (1 / UnityEngine.Time.timeScale);
            yield return new UnityEngine.WaitForSeconds((1 * UnityEngine.Time.timeScale));
            UnityEngine.Object.Destroy(this.healthParent[1]);
        }
        if (((currentLife == 0) && canLose3))
        {
            canLose3 = false;
            // Passing false turns collisions between layers 9 and 10 back on. AppleProjectile
            // re-enables the same pair after a hit.
            UnityEngine.Physics.IgnoreLayerCollision(9, 10, false);
            if (red)
            {
                if ((this.pauseButton != null))
                {
                    this.applePauseButton.enabled = false;
                }
                this.enemyDestroyPlayer.enabled = false;
                UnityEngine.Time.timeScale = 0.0001F;
                this.apple.animation.Play("AppleDie");
                this.apple.animation["AppleDie"].speed = (1 / UnityEngine.Time.timeScale);
                // ClampForever holds the last frame of the death pose instead of resetting it.
                this.apple.animation["AppleDie"].wrapMode = UnityEngine.WrapMode.ClampForever;
                // When this component is disabled, the branch skips the music change, the wait and
                // SetGameOver.
                if (this.enabled)
                {
                    gameMusic.active = false;
                    if (canPlayDeathMusic)
                    {
                        audio.clip = appleDeath;
                        audio.Play();
                        audio.loop = false;
                        audio.volume = 0.1F;
                        audio.panLevel = 0;
                        // Keeps the vampire branch from restarting the death clip when both
                        // branches run.
                        canPlayDeathMusic = false;
                    }
                    // Waits about five real seconds before the main camera's AppleGameManager ends
                    // the game. If vampire is also set, its branch starts only after this wait and
                    // calls SetGameOver again.
                    yield return new UnityEngine.WaitForSeconds((5 * UnityEngine.Time.timeScale));
                    ((AppleGameManager)(UnityEngine.Camera.main.GetComponent(typeof(AppleGameManager)))).SetGameOver();
                }
            }
            if (vampire)
            {
                if ((this.pauseButton != null))
                {
                    this.applePauseButton.enabled = false;
                }
                this.enemyDestroyPlayer.enabled = false;
                this.redVampireAnimation.enabled = false;
                UnityEngine.Time.timeScale = 0.0001F;
                // Looked up only here, so the Player2-tagged object must exist at death time
                // rather than at Start.
                this.apple2 = UnityEngine.GameObject.FindWithTag("Player2");
                // Unlike the red branch, this sets the wrap mode on the whole Animation component
                // rather than on one clip.
                this.apple2.animation.wrapMode = UnityEngine.WrapMode.ClampForever;
                this.apple2.animation.Play("VampireDeath");
                this.apple2.animation["VampireDeath"].speed = (1 / UnityEngine.Time.timeScale);
                if (this.enabled)
                {
                    gameMusic.active = false;
                    if (canPlayDeathMusic)
                    {
                        audio.clip = appleDeath;
                        audio.Play();
                        audio.loop = false;
                        audio.volume = 0.1F;
                        audio.panLevel = 0;
                        canPlayDeathMusic = false;
                    }
                    yield return new UnityEngine.WaitForSeconds((5 * UnityEngine.Time.timeScale));
                    ((AppleGameManager)(UnityEngine.Camera.main.GetComponent(typeof(AppleGameManager)))).SetGameOver();
                }
            }
            // Reached only after the death branches and their waits, so the last heart explodes
            // after SetGameOver. timeScale is set again for the case where neither flag is set.
            if ((this.healthHeart[2] != null))
            {
                UnityEngine.Time.timeScale = 0.0001F;
                this.healthHeart[2].animation.Play("HeartExplode");
                this.healthHeart[2].animation["HeartExplode"].speed = (1 / UnityEngine.Time.timeScale);
                yield return new UnityEngine.WaitForSeconds((1 * UnityEngine.Time.timeScale));
                UnityEngine.Object.Destroy(this.healthParent[2]);
            }
        }
    }
    
    public virtual void Main()
    {
    }
}
