/*
 * Runs the player's hit reaction when its CharacterController touches a dangerous object. On a
 * matching tag it calls the RedController's OnDeath, then plays a slow-motion hit sequence: it
 * flashes a color, plays the RedHit animation, and for a while disables the enemy death triggers,
 * the pause control and collisions between layers 9 and 10. Awake must run first, since it caches
 * the player, the flash object and the pause control that the sequence uses. The canHit flag is
 * cleared when a hit starts and set again by a delayed CanHit call, so a second hit cannot start
 * while one is running.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang;

[Serializable]
public class EnemyDestroyPlayer : MonoBehaviour
{
    /// <summary>
    /// Object tagged ColorFlash; its material takes colors[0] during a hit and colors[1] once the
    /// sequence ends.
    /// </summary>
    private GameObject appleColor;
    /// <summary>
    /// Index 0 is the flash color and index 1 the color restored afterwards, so the array needs at
    /// least two entries.
    /// </summary>
    public Color[] colors = new Color[2];
    public GameObject redapple;
    /// <summary>
    /// The slow-motion sequence runs only while this is below 3, but OnDeath is called on every
    /// accepted hit whatever its value.
    /// </summary>
    public int hitCount = 0;
    /// <summary>
    /// Gate for every hit branch; it is false from the start of a hit until the delayed CanHit call
    /// runs.
    /// </summary>
    public bool canHit = true;
    public AudioClip audioHit;

    /// <summary>
    /// Can be null if nothing carries the GameController tag, which is why each use checks it
    /// first.
    /// </summary>
    GameObject pauseButton;

    /// <summary>
    /// The player and the ColorFlash object are used right away or during hits with no null check,
    /// so objects with those tags must exist when this runs.
    /// </summary>
    public virtual void Awake()
    {
        pauseButton = GameObject.FindWithTag("GameController");
        redapple = GameObject.FindWithTag("Player");
        // ClampForever keeps the animation on its last frame instead of stopping, and each hit
        // sets it again before playing.
        redapple.animation["RedHit"].wrapMode = WrapMode.ClampForever;
        appleColor = GameObject.FindWithTag("ColorFlash");
    }

    public virtual void NoHit()
    {
        canHit = false;
    }

    /// <summary>
    /// Called by name through Invoke, so renaming it would silently stop canHit from ever coming
    /// back.
    /// </summary>
    public virtual void CanHit()
    {
        canHit = true;
    }

    /// <summary>
    /// Because it yields waits, one accepted hit keeps running across frames for about three real
    /// seconds after the collision.
    /// </summary>
    public virtual IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (enabled)
        {
            // FindGameObjectsWithTag returns only active objects, so triggers that are already
            // inactive at hit time are neither disabled nor later re-enabled.
            var enemyTriggers = GameObject.FindGameObjectsWithTag("EnemyDeathTrigger");
            RedController controllerScript = (RedController)GetComponent(typeof(RedController));
            // Each tag has its own branch with the same sequence; NoHit runs first so that later
            // contacts in the same frame or in coming frames are ignored.
            if (hit.gameObject.tag == "EnemyWorm" && canHit && hit.gameObject != null)
            {
                NoHit();
                controllerScript.OnDeath();
                // OnDeath has already run at this point; only the visual and timing sequence
                // depends on hitCount.
                if (hitCount < 3)
                {
                    audio.PlayOneShot(audioHit);
                    // Near-freezing the game makes the hit look like slow motion; everything below
                    // that uses scaled time is stretched by this factor.
                    Time.timeScale = 0.0001F;
                    Physics.IgnoreLayerCollision(9, 10, true);
                    appleColor.renderer.material.color = colors[0];
                    redapple.animation["RedHit"].wrapMode = WrapMode.ClampForever;
                    redapple.animation.Play("RedHit");
                    // 1 / 0.0001 gives a speed of 10000, which cancels the time scale so RedHit
                    // plays at its normal real-time pace while the rest of the scene is frozen.
                    redapple.animation["RedHit"].speed = 1 / Time.timeScale;
                    var i = 0;
                    for (int l = enemyTriggers.Length; i < l; i++)
                    {
                        enemyTriggers[i].active = false;
                    }
                    // Invoke counts scaled time. About 0.0001 scaled seconds pass during the
                    // frozen second and 2 more once time is normal, so canHit returns roughly one
                    // real second after the sequence ends.
                    Invoke("CanHit", 3.0f);
                    if (pauseButton != null)
                    {
                        pauseButton.active = false;
                    }
                    // 1 × 0.0001 = 0.0001 scaled seconds, which at time scale 0.0001 takes about
                    // one real second.
                    yield return new WaitForSeconds(1 * Time.timeScale);
                    Time.timeScale = 1;
                    // Time scale is back to 1 here, so this is two real seconds during which the
                    // layers stay ignored and the triggers stay off.
                    yield return new WaitForSeconds(2);
                    if (pauseButton != null)
                    {
                        pauseButton.active = true;
                    }
                    appleColor.renderer.material.color = colors[1];
                    var j = 0;
                    // Entries are null-checked here but not when they were disabled, because a
                    // trigger can be destroyed during the three-second wait.
                    for (int m = enemyTriggers.Length; j < m; j++)
                    {
                        if (enemyTriggers[j] != null)
                        {
                            enemyTriggers[j].active = true;
                        }
                    }
                    // Restored last, after the flash color and the triggers, so the player cannot
                    // collide with layer 10 while the rest of the reaction is still running.
                    Physics.IgnoreLayerCollision(9, 10, false);
                }
            }
            // Same sequence as the EnemyWorm branch, for contact with a ChefKnife.
            if (hit.gameObject.tag == "ChefKnife" && canHit && hit.gameObject != null)
            {
                NoHit();
                controllerScript.OnDeath();
                if (hitCount < 3)
                {
                    audio.PlayOneShot(audioHit);
                    Time.timeScale = 0.0001F;
                    Physics.IgnoreLayerCollision(9, 10, true);
                    appleColor.renderer.material.color = colors[0];
                    redapple.animation["RedHit"].wrapMode = WrapMode.ClampForever;
                    redapple.animation.Play("RedHit");
                    redapple.animation["RedHit"].speed = 1 / Time.timeScale;
                    var i = 0;
                    for (int l = enemyTriggers.Length; i < l; i++)
                    {
                        enemyTriggers[i].active = false;
                    }
                    Invoke("CanHit", 3.0f);
                    if (pauseButton != null)
                    {
                        pauseButton.active = false;
                    }
                    yield return new WaitForSeconds(1 * Time.timeScale);
                    Time.timeScale = 1;
                    yield return new WaitForSeconds(2);
                    if (pauseButton != null)
                    {
                        pauseButton.active = true;
                    }
                    appleColor.renderer.material.color = colors[1];
                    var j = 0;
                    for (int m = enemyTriggers.Length; j < m; j++)
                    {
                        if (enemyTriggers[j] != null)
                        {
                            enemyTriggers[j].active = true;
                        }
                    }
                    Physics.IgnoreLayerCollision(9, 10, false);
                }
            }
            // Same sequence for kingWorm; unlike the first two branches, this condition does not
            // also test hit.gameObject.
            if (hit.gameObject.tag == "kingWorm" && canHit)
            {
                NoHit();
                controllerScript.OnDeath();
                if (hitCount < 3)
                {
                    audio.PlayOneShot(audioHit);
                    Time.timeScale = 0.0001F;
                    Physics.IgnoreLayerCollision(9, 10, true);
                    appleColor.renderer.material.color = colors[0];
                    redapple.animation["RedHit"].wrapMode = WrapMode.ClampForever;
                    redapple.animation.Play("RedHit");
                    redapple.animation["RedHit"].speed = 1 / Time.timeScale;
                    var i = 0;
                    for (int l = enemyTriggers.Length; i < l; i++)
                    {
                        enemyTriggers[i].active = false;
                    }
                    Invoke("CanHit", 3.0f);
                    if (pauseButton != null)
                    {
                        pauseButton.active = false;
                    }
                    yield return new WaitForSeconds(1 * Time.timeScale);
                    Time.timeScale = 1;
                    yield return new WaitForSeconds(2);
                    if (pauseButton != null)
                    {
                        pauseButton.active = true;
                    }
                    appleColor.renderer.material.color = colors[1];
                    var j = 0;
                    for (int m = enemyTriggers.Length; j < m; j++)
                    {
                        if (enemyTriggers[j] != null)
                        {
                            enemyTriggers[j].active = true;
                        }
                    }
                    Physics.IgnoreLayerCollision(9, 10, false);
                }
            }
            // Same sequence for objects tagged Danger.
            if (hit.gameObject.tag == "Danger" && canHit)
            {
                NoHit();
                controllerScript.OnDeath();
                if (hitCount < 3)
                {
                    audio.PlayOneShot(audioHit);
                    Time.timeScale = 0.0001F;
                    Physics.IgnoreLayerCollision(9, 10, true);
                    appleColor.renderer.material.color = colors[0];
                    redapple.animation["RedHit"].wrapMode = WrapMode.ClampForever;
                    redapple.animation.Play("RedHit");
                    redapple.animation["RedHit"].speed = 1 / Time.timeScale;
                    var i = 0;
                    for (int l = enemyTriggers.Length; i < l; i++)
                    {
                        enemyTriggers[i].active = false;
                    }
                    Invoke("CanHit", 3.0f);
                    if (pauseButton != null)
                    {
                        pauseButton.active = false;
                    }
                    yield return new WaitForSeconds(1 * Time.timeScale);
                    Time.timeScale = 1;
                    yield return new WaitForSeconds(2);
                    if (pauseButton != null)
                    {
                        pauseButton.active = true;
                    }
                    appleColor.renderer.material.color = colors[1];
                    var j = 0;
                    for (int m = enemyTriggers.Length; j < m; j++)
                    {
                        if (enemyTriggers[j] != null)
                        {
                            enemyTriggers[j].active = true;
                        }
                    }
                    Physics.IgnoreLayerCollision(9, 10, false);
                }
            }
            // Same sequence for EnemySpider contacts.
            if (hit.gameObject.tag == "EnemySpider" && canHit)
            {
                NoHit();
                controllerScript.OnDeath();
                if (hitCount < 3)
                {
                    audio.PlayOneShot(audioHit);
                    Time.timeScale = 0.0001F;
                    Physics.IgnoreLayerCollision(9, 10, true);
                    appleColor.renderer.material.color = colors[0];
                    redapple.animation["RedHit"].wrapMode = WrapMode.ClampForever;
                    redapple.animation.Play("RedHit");
                    redapple.animation["RedHit"].speed = 1 / Time.timeScale;
                    var i = 0;
                    for (int l = enemyTriggers.Length; i < l; i++)
                    {
                        enemyTriggers[i].active = false;
                    }
                    Invoke("CanHit", 3.0f);
                    if (pauseButton != null)
                    {
                        pauseButton.active = false;
                    }
                    yield return new WaitForSeconds(1 * Time.timeScale);
                    Time.timeScale = 1;
                    yield return new WaitForSeconds(2);
                    if (pauseButton != null)
                    {
                        pauseButton.active = true;
                    }
                    appleColor.renderer.material.color = colors[1];
                    var j = 0;
                    for (int m = enemyTriggers.Length; j < m; j++)
                    {
                        if (enemyTriggers[j] != null)
                        {
                            enemyTriggers[j].active = true;
                        }
                    }
                    Physics.IgnoreLayerCollision(9, 10, false);
                }
            }
            if (hit.gameObject.tag == "bullet1" && canHit)
            {
                NoHit();
                // Only this branch removes the object that was hit, so a bullet is used up by a
                // single contact.
                Destroy(hit.gameObject);
                controllerScript.OnDeath();
                if (hitCount < 3)
                {
                    audio.PlayOneShot(audioHit);
                    Time.timeScale = 0.0001F;
                    Physics.IgnoreLayerCollision(9, 10, true);
                    appleColor.renderer.material.color = colors[0];
                    redapple.animation["RedHit"].wrapMode = WrapMode.ClampForever;
                    redapple.animation.Play("RedHit");
                    redapple.animation["RedHit"].speed = 1 / Time.timeScale;
                    var i = 0;
                    for (int l = enemyTriggers.Length; i < l; i++)
                    {
                        enemyTriggers[i].active = false;
                    }
                    Invoke("CanHit", 3.0f);
                    if (pauseButton != null)
                    {
                        pauseButton.active = false;
                    }
                    yield return new WaitForSeconds(1 * Time.timeScale);
                    Time.timeScale = 1;
                    yield return new WaitForSeconds(2);
                    if (pauseButton != null)
                    {
                        pauseButton.active = true;
                    }
                    appleColor.renderer.material.color = colors[1];
                    var j = 0;
                    for (int m = enemyTriggers.Length; j < m; j++)
                    {
                        if (enemyTriggers[j] != null)
                        {
                            enemyTriggers[j].active = true;
                        }
                    }
                    Physics.IgnoreLayerCollision(9, 10, false);
                }
            }
            // Ends the coroutine on every path, including when no tag matched or canHit was false.
            yield break;
        }
    }

    /// <summary>
    /// Empty; it does nothing when called.
    /// </summary>
    public virtual void Main()
    {
    }
}
