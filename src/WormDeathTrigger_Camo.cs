/*
 * Runs the same kill sequence for the camo player: an object tagged "Parent" entering the trigger
 * bounces a CamoController player with a hit sound, and one second later the worm bursts into star
 * particles and is destroyed.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
[System.Serializable]
public class WormDeathTrigger_Camo : MonoBehaviour {
	public float jumpHeight;
	public object controller;
	public Transform wormStarParticles;
	public GameObject worm;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	public WormDeathTrigger_Camo () { jumpHeight = 5f; }
	public virtual IEnumerator OnTriggerEnter (Collider col) {
        CamoController controller = (CamoController) col.GetComponent(typeof(CamoController));
        if (col.CompareTag("Parent"))
        {
            // Only objects with a CamoController get the sound and the super jump; other objects
            // tagged "Parent" still kill the worm.
            if (controller != null)
            {

                worm.GetComponent<AudioSource>().enabled = false;
                AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));
                controller.SuperJump(this.jumpHeight);
            }


            worm.GetComponent<WormPatrol>().enabled = false;
            worm.animation.Play("wormdie");
            col.GetComponent<EnemyDestroyPlayer_Camo>().enabled = false;
            yield return new WaitForSeconds(1);
            AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0, 0, 5));
            Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2, 0), wormStarParticles.transform.rotation);
            // The worm object itself is removed here, and only after that is the entering object's
            // EnemyDestroyPlayer_Camo, disabled during the delay, turned back on.
            Destroy(worm);
            col.GetComponent<EnemyDestroyPlayer_Camo>().enabled = true;
        }
    }
    public virtual void Main() {
    }
}
