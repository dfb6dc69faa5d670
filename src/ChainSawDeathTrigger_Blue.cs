/*
 * When a collider tagged "Parent" enters this trigger, it kills the patrolling chainsaw enemy. If
 * a BlueController is present, it bounces the player. It stops the patrol and the player's
 * EnemyDestroyPlayer_Blue so the player cannot be hurt meanwhile, then plays the death animation.
 * After one second it plays a pop, spawns star particles and destroys the enemy.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ChainSawDeathTrigger_Blue : MonoBehaviour
{
    public float jumpHeight;
    public object controller;
    public Transform chainsawStarParticles;
    public GameObject chainsaw;
    public GameObject chainsawParent;
    public AudioClip enemyPop;
    public AudioClip enemyHit;
    
    public ChainSawDeathTrigger_Blue()
    {
        jumpHeight = 5f;
    }

    /// <summary>
    /// Unity runs this as a coroutine because it returns IEnumerator.
    /// </summary>
    public IEnumerator OnTriggerEnter(Collider col)
    {
        BlueController controller = (BlueController)(col.GetComponent(typeof(BlueController)));
        
        if (col.CompareTag("Parent"))
        {
            if (controller != null)
            {
                // The offset is on world z, so a camera at (0,2,-10) plays the clip at (0,2,-5).
                AudioSource.PlayClipAtPoint(enemyHit, Camera.main.transform.position + new Vector3( 0, 0, 5));
                controller.SuperJump(jumpHeight);
            }
            
            ((ChainsawPatrol)(chainsawParent.GetComponent(typeof(ChainsawPatrol)))).enabled = false;
            ((EnemyDestroyPlayer_Blue)(col.GetComponent(typeof(EnemyDestroyPlayer_Blue)))).enabled = false;
            chainsaw.animation.Play("ChainSawDeath");
            
            yield return new WaitForSeconds(1);
            AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3( 0, 0, 5));
            Instantiate(chainsawStarParticles, chainsaw.transform.position, chainsawStarParticles.transform.rotation);
            Destroy(chainsawParent);
            ((EnemyDestroyPlayer_Blue)(col.GetComponent(typeof(EnemyDestroyPlayer_Blue)))).enabled = true;
        }
    }
}
