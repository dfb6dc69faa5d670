/*
 * Yellow variant of the chainsaw kill trigger, using PlatformerController for the bounce and
 * Platformer_EnemyDestroyPlayer as the damage component it suspends during the death sequence.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ChainsawDeathTrigger_Yellow : MonoBehaviour
{
    public float jumpHeight;
    public object controller;
    public Transform chainsawStarParticles;
    public GameObject chainsaw;
    public GameObject chainsawParent;
    public AudioClip enemyPop;
    public AudioClip enemyHit;

    public ChainsawDeathTrigger_Yellow()
    {
        jumpHeight = 5f;
    }

    public IEnumerator OnTriggerEnter(Collider col)
    {
        PlatformerController controller = (PlatformerController)(col.GetComponent(typeof(PlatformerController)));
        
        // Only a "Parent"-tagged collider kills the chainsaw; the controller lookup above runs
        // before this check but only matters inside it.
        if (col.CompareTag("Parent"))
        {
            if (controller != null)
            {
                AudioSource.PlayClipAtPoint(enemyHit, Camera.main.transform.position + new Vector3( 0, 0, 5));
                controller.SuperJump(jumpHeight);
            }
            
            ((ChainsawPatrol)(chainsawParent.GetComponent(typeof(ChainsawPatrol)))).enabled = false;
            ((Platformer_EnemyDestroyPlayer)(col.GetComponent(typeof(Platformer_EnemyDestroyPlayer)))).enabled = false;
            // Uses the legacy animation property, so the chainsaw needs an Animation component
            // holding a clip named "ChainSawDeath".
            chainsaw.animation.Play("ChainSawDeath");
            
            yield return new WaitForSeconds(1);
            AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3( 0, 0, 5));
            // The particles spawn at the chainsaw's position as it stands after the wait, using
            // the prefab's own rotation.
            Instantiate(chainsawStarParticles, chainsaw.transform.position, chainsawStarParticles.transform.rotation);
            Destroy(chainsawParent);
            ((Platformer_EnemyDestroyPlayer)(col.GetComponent(typeof(Platformer_EnemyDestroyPlayer)))).enabled = true;
        }
    }
}
