/*
 * Does the same for the vampire hero. When it enters this trigger, a VampireController on it gets
 * a SuperJump of jumpHeight (5 by default). The hand's patrol is switched off and HandDeath plays,
 * and after a second the hand bursts into stars and is destroyed.
 */
using System.Collections;

using UnityEngine;

[System.Serializable]
public class HandDeathTrigger_Vampire : MonoBehaviour
{
    public float jumpHeight;
    public object controller;
    public Transform handStarParticles;
    public GameObject hand;
    public AudioClip enemyPop;
    public AudioClip enemyHit;
    private bool dying;
    public HandDeathTrigger_Vampire()
    {
        jumpHeight = 5f;
    }

    /// <summary>
    /// Unity runs this as a coroutine, so the one-second wait spans frames.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter(Collider col)
    {
        VampireController vampireController = (VampireController)col.GetComponent(typeof(VampireController));
        // A second entry during or after the death finds dying set and does nothing.
        if (col.CompareTag("Parent") && !dying)
        {
            dying = true;
            if (vampireController != null)
            {
                // Both clips play at a point 5 units along z from the main camera.
                AudioSource.PlayClipAtPoint(enemyHit, Camera.main.transform.position + new Vector3(0, 0, 5));
                vampireController.SuperJump(jumpHeight);
            }
            ((HandPatrol)hand.GetComponent(typeof(HandPatrol))).enabled = false;
            hand.animation.Play("HandDeath");
            ((EnemyDestroyPlayer_Vampire)col.GetComponent(typeof(EnemyDestroyPlayer_Vampire))).enabled = false;
            yield return new WaitForSeconds(1);
            AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
            Instantiate(handStarParticles, hand.transform.position, handStarParticles.transform.rotation);
            Destroy(hand);
            ((EnemyDestroyPlayer_Vampire)col.GetComponent(typeof(EnemyDestroyPlayer_Vampire))).enabled = true;
        }
    }
}
