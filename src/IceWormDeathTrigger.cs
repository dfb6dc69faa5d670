/*
 * Kills the ice worm when the hero touches this trigger. The hero bounces, the worm's sound and
 * patrol stop, and wormdie plays. A second later the worm pops into stars and is switched off.
 */
using System.Collections;

using UnityEngine;

[System.Serializable]
public class IceWormDeathTrigger : MonoBehaviour
{
    public float jumpHeight;
    public Transform wormStarParticles;
    public GameObject iceWorm;
    public GameObject animatedWorm;
    public AudioClip wormHit;
    public AudioClip enemyPop;
    public RedController controller;
    public GameObject apple;
    public EnemyDestroyPlayer enemyDestroyPlayer;
    public IceWormPatrol iceWormPatrol;
    private bool dying;
    public IceWormDeathTrigger()
    {
        jumpHeight = 5f;
    }

    /// <summary>
    /// Caches the hero found by its Parent tag, the hero's RedController and EnemyDestroyPlayer,
    /// and the worm's IceWormPatrol. The trigger later works only through these.
    /// </summary>
    public virtual void Start()
    {
        apple = GameObject.FindWithTag("Parent");
        controller = (RedController)apple.GetComponent(typeof(RedController));
        enemyDestroyPlayer = (EnemyDestroyPlayer)apple.GetComponent(typeof(EnemyDestroyPlayer));
        iceWormPatrol = (IceWormPatrol)iceWorm.GetComponent(typeof(IceWormPatrol));
    }

    public virtual IEnumerator OnTriggerEnter(Collider col)
    {
        // This matches only the cached hero object. dying is never cleared, so the sequence runs
        // once.
        if (col.gameObject == apple && !dying)
        {
            dying = true;
            if (controller != null)
            {
                ((AudioSource)iceWorm.GetComponent(typeof(AudioSource))).enabled = false;
                AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));
                controller.SuperJump(jumpHeight);
            }
            iceWormPatrol.enabled = false;
            animatedWorm.animation.Play("wormdie");
            // The hero's EnemyDestroyPlayer stays off for the dying second and comes back on
            // before the worm is switched off.
            enemyDestroyPlayer.enabled = false;
            yield return new WaitForSeconds(1);
            AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
            // The stars appear 2 units above the worm, with the prefab's own rotation.
            Instantiate(wormStarParticles, iceWorm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
            enemyDestroyPlayer.enabled = true;
            iceWorm.SetActiveRecursively(false);
        }
    }
}
