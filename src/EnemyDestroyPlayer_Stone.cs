/*
 * Reacts when the player's character controller touches a hazard, meaning an object tagged
 * EnemyWorm, ChefKnife, Danger or bullet1, while hits are allowed. On such a hit it calls
 * StoneController.OnDeath and, while hitCount is below 3, runs a timed hit sequence as a
 * coroutine. The sequence nearly freezes game time, plays a RedHit animation at compensated speed
 * and turns off collisions between layers 9 and 10. It also deactivates the active
 * EnemyDeathTrigger objects and the pause button, then restores them about three real seconds
 * later. The canHit flag is cleared at once and set again by a delayed CanHit call, which keeps
 * repeated contacts from restarting the sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

/// <summary>
/// Sits on the same object as a StoneController and an AudioSource, both of which the hit handler
/// reaches. The red and stone flags choose which animated object plays the hit. The red flag also
/// decides whether the ColorFlash object is tinted.
/// </summary>
[Serializable]
public class EnemyDestroyPlayer_Stone : MonoBehaviour
{
    /// <summary>
    /// Object found by the ColorFlash tag; only the red path recolours its material, with colors[0]
    /// during the hit and colors[1] afterwards.
    /// </summary>
    private GameObject appleColor;
    /// <summary>
    /// Index 0 is the flash colour and index 1 the colour restored after the hit, so the array
    /// needs at least two entries.
    /// </summary>
    public Color[] colors = new Color[2];
    /// <summary>
    /// Object tagged Player, found once in Awake; its RedHit animation clip is what the red path
    /// plays.
    /// </summary>
    private GameObject redapple;
    /// <summary>
    /// Object tagged Player2, looked up again on every stone-path collision rather than cached in
    /// Awake.
    /// </summary>
    private GameObject stoneapple;
    /// <summary>
    /// When true, the red block of tag checks runs on each collision.
    /// </summary>
    public bool red = true;
    /// <summary>
    /// Checked separately from red after the red block, so with both flags set the stone block
    /// still runs. Its checks only pass while canHit is true.
    /// </summary>
    public bool stone;
    /// <summary>
    /// The hit sequence runs only while this is below 3, for example at 0, 1 or 2. At 3 or more,
    /// OnDeath is still called but nothing else happens.
    /// </summary>
    public int hitCount;
    /// <summary>
    /// Gate for all eight hit branches: cleared by NoHit as the first step of a hit and set again
    /// by CanHit through Invoke.
    /// </summary>
    public bool canHit = true;
    public AudioClip audioHit;
    /// <summary>
    /// Object tagged GameController, hidden for the duration of the hit sequence; every use is
    /// null-checked, so the sequence also works without it.
    /// </summary>
    private GameObject pauseButton;
    public virtual void Awake()
    {
        // FindWithTag returns only one object per tag, so if several objects carry a tag, which
        // one is used is not fixed here.
        pauseButton = GameObject.FindWithTag("GameController");
        redapple = GameObject.FindWithTag("Player");
        // Sets the clip to play once in advance. The hit branches set it again before each play.
        redapple.animation["RedHit"].wrapMode = WrapMode.Once;
        appleColor = GameObject.FindWithTag("ColorFlash");
    }

    /// <summary>
    /// Blocks further hits. It is called before anything else in a branch so that contacts arriving
    /// during the sequence are ignored.
    /// </summary>
    public virtual void NoHit()
    {
        canHit = false;
    }

    /// <summary>
    /// Runs by name through Invoke("CanHit", 3f). That delay is counted in scaled game time, so the
    /// near-freeze contributes almost nothing to it.
    /// </summary>
    public virtual void CanHit()
    {
        canHit = true;
    }

    /// <summary>
    /// Unity calls this for each controller collision. Because it returns IEnumerator, each call
    /// runs as its own coroutine, so the yields below pause only this one hit sequence.
    /// </summary>
    public virtual IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
    {
        // A disabled component still receives this message, so the check makes disabling the
        // script switch off all hit handling.
        if (enabled)
        {
            GameObject[] enemyTriggers;
            StoneController controllerScript;
            // Captured before the triggers are switched off. FindGameObjectsWithTag returns only
            // active objects, so this array is the only handle that can turn them back on later.
            enemyTriggers = GameObject.FindGameObjectsWithTag("EnemyDeathTrigger");
            controllerScript = (StoneController)GetComponent(typeof(StoneController));
            if (red)
            {
                // A collided object has one tag, so within a block at most one of these tag
                // branches matches a given hit.
                if (hit.gameObject.tag == "EnemyWorm" && canHit)
                {
                    NoHit();
                    // Called on every accepted hit, before and regardless of the hitCount check.
                    controllerScript.OnDeath();
                    if (hitCount < 3)
                    {
                        audio.PlayOneShot(audioHit);
                        // Game time runs at 1/10000 of real speed from here until it is set back
                        // to 1 below.
                        Time.timeScale = 0.0001f;
                        Physics.IgnoreLayerCollision(9, 10, true);
                        appleColor.renderer.material.color = colors[0];
                        redapple.animation["RedHit"].wrapMode = WrapMode.Once;
                        redapple.animation.Play("RedHit");
                        // Compensates for the slowed clock: 1 / 0.0001 = 10000, so the animation
                        // advances at roughly real-time speed while everything else is frozen.
                        redapple.animation["RedHit"].speed = 1f / Time.timeScale;
                        {
                            int index = 0;
                            int count = enemyTriggers.Length;
                            // Turns off every trigger captured above, so they cannot act while the
                            // player is in the hit state.
                            while (index < count)
                            {
                                enemyTriggers[index].active = false;
                                index++;
                            }
                        }
                        Invoke("CanHit", 3f);
                        if (pauseButton != null)
                            pauseButton.active = false;
                        // WaitForSeconds counts scaled time. With timeScale at 0.0001 this waits 1
                        // × 0.0001 = 0.0001 scaled seconds, which is about one real second.
                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1;
                        // Timescale is back to 1, so this is two ordinary seconds. Restoration
                        // therefore happens about three real seconds after the hit.
                        yield return new WaitForSeconds(2f);
                        if (pauseButton != null)
                            pauseButton.active = true;
                        appleColor.renderer.material.color = colors[1];
                        {
                            int index = 0;
                            int count = enemyTriggers.Length;
                            // Reactivates the same objects deactivated earlier, using the array
                            // captured before they went inactive.
                            while (index < count)
                            {
                                enemyTriggers[index].active = true;
                                index++;
                            }
                        }
                        // Restores layer 9–10 collisions as the last step, ending the period
                        // during which those layers pass through each other.
                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }
                // Same sequence as the EnemyWorm branch, triggered by objects tagged ChefKnife.
                if (hit.gameObject.tag == "ChefKnife" && canHit)
                {
                    NoHit();
                    controllerScript.OnDeath();
                    if (hitCount < 3)
                    {
                        audio.PlayOneShot(audioHit);
                        Time.timeScale = 0.0001f;
                        Physics.IgnoreLayerCollision(9, 10, true);
                        appleColor.renderer.material.color = colors[0];
                        redapple.animation["RedHit"].wrapMode = WrapMode.Once;
                        redapple.animation.Play("RedHit");
                        redapple.animation["RedHit"].speed = 1f / Time.timeScale;
                        {
                            int index = 0;
                            int count = enemyTriggers.Length;
                            while (index < count)
                            {
                                enemyTriggers[index].active = false;
                                index++;
                            }
                        }
                        Invoke("CanHit", 3f);
                        if (pauseButton != null)
                            pauseButton.active = false;
                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1;
                        yield return new WaitForSeconds(2f);
                        if (pauseButton != null)
                            pauseButton.active = true;
                        appleColor.renderer.material.color = colors[1];
                        {
                            int index = 0;
                            int count = enemyTriggers.Length;
                            while (index < count)
                            {
                                enemyTriggers[index].active = true;
                                index++;
                            }
                        }
                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }
                // Same sequence as the EnemyWorm branch, triggered by objects tagged Danger.
                if (hit.gameObject.tag == "Danger" && canHit)
                {
                    NoHit();
                    controllerScript.OnDeath();
                    if (hitCount < 3)
                    {
                        audio.PlayOneShot(audioHit);
                        Time.timeScale = 0.0001f;
                        Physics.IgnoreLayerCollision(9, 10, true);
                        appleColor.renderer.material.color = colors[0];
                        redapple.animation["RedHit"].wrapMode = WrapMode.Once;
                        redapple.animation.Play("RedHit");
                        redapple.animation["RedHit"].speed = 1f / Time.timeScale;
                        {
                            int index = 0;
                            int count = enemyTriggers.Length;
                            while (index < count)
                            {
                                enemyTriggers[index].active = false;
                                index++;
                            }
                        }
                        Invoke("CanHit", 3f);
                        if (pauseButton != null)
                            pauseButton.active = false;
                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1;
                        yield return new WaitForSeconds(2f);
                        if (pauseButton != null)
                            pauseButton.active = true;
                        appleColor.renderer.material.color = colors[1];
                        {
                            int index = 0;
                            int count = enemyTriggers.Length;
                            while (index < count)
                            {
                                enemyTriggers[index].active = true;
                                index++;
                            }
                        }
                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }
                // The bullet1 branch differs from the others only in destroying the collided
                // object.
                if (hit.gameObject.tag == "bullet1" && canHit)
                {
                    NoHit();
                    // Destroy takes effect at the end of the frame, so the hit object still exists
                    // for the remaining checks in this call.
                    UnityEngine.Object.Destroy(hit.gameObject);
                    controllerScript.OnDeath();
                    if (hitCount < 3)
                    {
                        audio.PlayOneShot(audioHit);
                        Time.timeScale = 0.0001f;
                        Physics.IgnoreLayerCollision(9, 10, true);
                        appleColor.renderer.material.color = colors[0];
                        redapple.animation["RedHit"].wrapMode = WrapMode.Once;
                        redapple.animation.Play("RedHit");
                        redapple.animation["RedHit"].speed = 1f / Time.timeScale;
                        {
                            int index = 0;
                            int count = enemyTriggers.Length;
                            while (index < count)
                            {
                                enemyTriggers[index].active = false;
                                index++;
                            }
                        }
                        Invoke("CanHit", 3f);
                        if (pauseButton != null)
                            pauseButton.active = false;
                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1;
                        yield return new WaitForSeconds(2f);
                        if (pauseButton != null)
                            pauseButton.active = true;
                        appleColor.renderer.material.color = colors[1];
                        {
                            int index = 0;
                            int count = enemyTriggers.Length;
                            while (index < count)
                            {
                                enemyTriggers[index].active = true;
                                index++;
                            }
                        }
                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }
            }
            // The stone path repeats the four red-path branches using the Player2 object. It
            // leaves the ColorFlash colour unchanged.
            if (stone)
            {
                // Returns null if no active object carries the Player2 tag, and the branches below
                // dereference it without a check.
                stoneapple = GameObject.FindWithTag("Player2");
                if (hit.gameObject.tag == "EnemyWorm" && canHit)
                {
                    NoHit();
                    controllerScript.OnDeath();
                    if (hitCount < 3)
                    {
                        audio.PlayOneShot(audioHit);
                        Time.timeScale = 0.0001f;
                        Physics.IgnoreLayerCollision(9, 10, true);
                        stoneapple.animation["RedHit"].wrapMode = WrapMode.Once;
                        stoneapple.animation.Play("RedHit");
                        // The same 1 / timeScale compensation as in the red path, giving 10000
                        // while time is slowed.
                        stoneapple.animation["RedHit"].speed = 1f / Time.timeScale;
                        {
                            int index = 0;
                            int count = enemyTriggers.Length;
                            while (index < count)
                            {
                                enemyTriggers[index].active = false;
                                index++;
                            }
                        }
                        Invoke("CanHit", 3f);
                        if (pauseButton != null)
                            pauseButton.active = false;
                        // About one real second at the slowed timescale, as in the red path.
                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1;
                        yield return new WaitForSeconds(2f);
                        if (pauseButton != null)
                            pauseButton.active = true;
                        {
                            int index = 0;
                            int count = enemyTriggers.Length;
                            while (index < count)
                            {
                                enemyTriggers[index].active = true;
                                index++;
                            }
                        }
                        // Re-enables layer 9–10 collisions once the stone hit sequence is over.
                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }
                // Stone-path ChefKnife branch, identical in timing to the stone EnemyWorm branch.
                if (hit.gameObject.tag == "ChefKnife" && canHit)
                {
                    NoHit();
                    controllerScript.OnDeath();
                    if (hitCount < 3)
                    {
                        audio.PlayOneShot(audioHit);
                        Time.timeScale = 0.0001f;
                        Physics.IgnoreLayerCollision(9, 10, true);
                        stoneapple.animation["RedHit"].wrapMode = WrapMode.Once;
                        stoneapple.animation.Play("RedHit");
                        stoneapple.animation["RedHit"].speed = 1f / Time.timeScale;
                        {
                            int index = 0;
                            int count = enemyTriggers.Length;
                            while (index < count)
                            {
                                enemyTriggers[index].active = false;
                                index++;
                            }
                        }
                        Invoke("CanHit", 3f);
                        if (pauseButton != null)
                            pauseButton.active = false;
                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1;
                        yield return new WaitForSeconds(2f);
                        if (pauseButton != null)
                            pauseButton.active = true;
                        {
                            int index = 0;
                            int count = enemyTriggers.Length;
                            while (index < count)
                            {
                                enemyTriggers[index].active = true;
                                index++;
                            }
                        }
                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }
                // Stone-path Danger branch, identical in timing to the stone EnemyWorm branch.
                if (hit.gameObject.tag == "Danger" && canHit)
                {
                    NoHit();
                    controllerScript.OnDeath();
                    if (hitCount < 3)
                    {
                        audio.PlayOneShot(audioHit);
                        Time.timeScale = 0.0001f;
                        Physics.IgnoreLayerCollision(9, 10, true);
                        stoneapple.animation["RedHit"].wrapMode = WrapMode.Once;
                        stoneapple.animation.Play("RedHit");
                        stoneapple.animation["RedHit"].speed = 1f / Time.timeScale;
                        {
                            int index = 0;
                            int count = enemyTriggers.Length;
                            while (index < count)
                            {
                                enemyTriggers[index].active = false;
                                index++;
                            }
                        }
                        Invoke("CanHit", 3f);
                        if (pauseButton != null)
                            pauseButton.active = false;
                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1;
                        yield return new WaitForSeconds(2f);
                        if (pauseButton != null)
                            pauseButton.active = true;
                        {
                            int index = 0;
                            int count = enemyTriggers.Length;
                            while (index < count)
                            {
                                enemyTriggers[index].active = true;
                                index++;
                            }
                        }
                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }
                // Stone-path bullet1 branch: destroys the projectile before running the stone hit
                // sequence.
                if (hit.gameObject.tag == "bullet1" && canHit)
                {
                    NoHit();
                    UnityEngine.Object.Destroy(hit.gameObject);
                    controllerScript.OnDeath();
                    if (hitCount < 3)
                    {
                        audio.PlayOneShot(audioHit);
                        Time.timeScale = 0.0001f;
                        Physics.IgnoreLayerCollision(9, 10, true);
                        stoneapple.animation["RedHit"].wrapMode = WrapMode.Once;
                        stoneapple.animation.Play("RedHit");
                        stoneapple.animation["RedHit"].speed = 1f / Time.timeScale;
                        {
                            int index = 0;
                            int count = enemyTriggers.Length;
                            while (index < count)
                            {
                                enemyTriggers[index].active = false;
                                index++;
                            }
                        }
                        Invoke("CanHit", 3f);
                        if (pauseButton != null)
                            pauseButton.active = false;
                        yield return new WaitForSeconds(1 * Time.timeScale);
                        Time.timeScale = 1;
                        yield return new WaitForSeconds(2f);
                        if (pauseButton != null)
                            pauseButton.active = true;
                        {
                            int index = 0;
                            int count = enemyTriggers.Length;
                            while (index < count)
                            {
                                enemyTriggers[index].active = true;
                                index++;
                            }
                        }
                        Physics.IgnoreLayerCollision(9, 10, false);
                    }
                }
            }
        }

        // Ends the coroutine when no branch matched or after a sequence has finished.
        yield break;
    }

    public virtual void Main()
    {
    }
}
