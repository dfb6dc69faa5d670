/*
 * When the hero (tagged Parent) enters this trigger, the patrolling hand dies: the hero is bounced
 * up by jumpHeight if it has a PinkController, the hand stops and plays HandDeath, and one second
 * later it pops into stars and is destroyed.
 */
using System.Collections;

using UnityEngine;

[System.Serializable]
public class HandDeathTrigger_Pink : MonoBehaviour
{
    public float jumpHeight;
    public object controller;
    public Transform handStarParticles;
    public GameObject hand;
    public AudioClip enemyPop;
    public AudioClip enemyHit;
    private bool dying;
    public HandDeathTrigger_Pink()
    {
        jumpHeight = 5f;
    }

    public virtual IEnumerator OnTriggerEnter(Collider col)
    {
        PinkController pinkController = (PinkController)col.GetComponent(typeof(PinkController));
        // dying is set on the first qualifying entry and never cleared, so the death runs only
        // once.
        if (col.CompareTag("Parent") && !dying)
        {
            dying = true;
            if (pinkController != null)
            {
                AudioSource.PlayClipAtPoint(enemyHit, Camera.main.transform.position + new Vector3(0, 0, 5));
                pinkController.SuperJump(jumpHeight);
            }
            ((HandPatrol)hand.GetComponent(typeof(HandPatrol))).enabled = false;
            hand.animation.Play("HandDeath");
            ((EnemyDestroyPlayer_Pink)col.GetComponent(typeof(EnemyDestroyPlayer_Pink))).enabled = false;
            yield return new WaitForSeconds(1);
            AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
            Instantiate(handStarParticles, hand.transform.position, handStarParticles.transform.rotation);
            Destroy(hand);
            ((EnemyDestroyPlayer_Pink)col.GetComponent(typeof(EnemyDestroyPlayer_Pink))).enabled = true;
        }
    }
}
