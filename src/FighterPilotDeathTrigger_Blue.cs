using UnityEngine;
using System.Collections;

//Enemy jump on squash death.

[System.Serializable]
public class FighterPilotDeathTrigger_Blue : MonoBehaviour {
	public float jumpHeight = 5.0f;								// On top of the enemy should be a trigger who sends an event when colliding with the player that is above the enemy, therefore destroying him.
	public object controller;
    public Transform wormStarParticles;
    public GameObject worm;
    public GameObject fighterParent;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	
	/// <summary>
	/// Runs as a coroutine so the death sound, particles and destroy can wait one second after the
	/// plane death animation starts.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider col){
		BlueController controller = col.GetComponent(typeof(BlueController)) as BlueController;	// We get the controller script of the colliding object.
		if(col.CompareTag("Parent")){
			
			// The jump and the hit sound only happen when the touching collider carries a
			// BlueController.
			if (controller != null) {
				fighterParent.GetComponent<AudioSource>().enabled = false;
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0,0,5));
				controller.SuperJump(jumpHeight);
			}
			fighterParent.GetComponent<FighterPilotPatrol>().enabled = false;
            worm.animation.Play("PlaneDeath");
            // Turned off so the player cannot be hurt during the one second death delay, then
            // turned back on after the enemy is removed.
            col.GetComponent<EnemyDestroyPlayer_Blue>().enabled = false;
			yield return new WaitForSeconds(1.0f);
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0,0,5));
			Instantiate(wormStarParticles, worm.transform.position + new Vector3(0,2,0), wormStarParticles.transform.rotation);
			// Destroying the parent ends the patrol, but this coroutine still finishes because the
			// statement after it runs in the same frame.
			Destroy(fighterParent);
			col.GetComponent<EnemyDestroyPlayer_Blue>().enabled = true;
		}
	}
}
