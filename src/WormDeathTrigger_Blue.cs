/*
 * Kills a worm when an object tagged "Parent" enters its trigger: a player with a BlueController
 * gets a hit sound and a bounce, and one second later the worm bursts into star particles and its
 * parent object is destroyed.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
[System.Serializable]
public class WormDeathTrigger_Blue : MonoBehaviour {
	public float jumpHeight;
	public Transform wormStarParticles;
	public GameObject worm;
	public GameObject wormParent;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	public WormDeathTrigger_Blue () { jumpHeight = 5f; }
	/// <summary>
	/// This runs as a coroutine, so the wait splits the kill into an immediate reaction and a
	/// delayed removal.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter (Collider col) {
        BlueController controller = (BlueController) col.GetComponent(typeof(BlueController));
        if (col.CompareTag("Parent"))
        {
            if (controller != null)
            {

                worm.GetComponent<AudioSource>().enabled = false;
                AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));
                controller.SuperJump(this.jumpHeight);
            }


            worm.GetComponent<WormPatrol>().enabled = false;
			worm.animation.Play("wormdie");
            // This is turned off on the entering object during the death delay and turned back on
            // after the worm is destroyed.
            col.GetComponent<EnemyDestroyPlayer_Blue>().enabled = false;
            yield return new WaitForSeconds(1);
            AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
            Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
            Destroy(wormParent);
            col.GetComponent<EnemyDestroyPlayer_Blue>().enabled = true;
        }
	}
	public virtual void Main () {
	}
}
