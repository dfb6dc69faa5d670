/*
 * Kills a spider enemy when the object tagged "Parent" enters this trigger. The player is bounced
 * upward, and the spider's turret logic and the player's EnemyDestroyPlayer are switched off while
 * the death animation plays. After one second the spider parent is replaced by star particles and
 * EnemyDestroyPlayer is enabled again.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class SpiderDeathTrigger : MonoBehaviour {
	
	public float jumpHeight;
	public Transform spiderStarParticles;
	private GameObject spider;
	public GameObject spiderParent;
	private GameObject apple;
	public AudioClip spiderHit;
	public AudioClip enemyPop;
	
	public RedController controller;
	public turretIA turretIAVar;
	public EnemyDestroyPlayer enemyDestroyPlayer;
	private bool dying;
	
    public SpiderDeathTrigger() => jumpHeight = 5.0f;
	
	public virtual void Start (){
		apple = GameObject.FindWithTag("Parent");
		controller = (RedController)apple.GetComponent(typeof( RedController));
		turretIAVar = (turretIA)spiderParent.GetComponent(typeof( turretIA));
		enemyDestroyPlayer = (EnemyDestroyPlayer)apple.GetComponent(typeof( EnemyDestroyPlayer));
		// The tagged spider under this trigger's own spider parent, not any spider in the level.
		foreach (Transform part in spiderParent.GetComponentsInChildren(typeof(Transform))) if (part.CompareTag("spider")) spider = part.gameObject;
	}
	
	public virtual IEnumerator OnTriggerEnter ( Collider col  ){
		if (col.gameObject == apple && !dying) {
			// Set before the one-second wait, so a second entry during the wait cannot start the
			// sequence again.
			dying = true;
			if (controller !=null) {
				AudioSource.PlayClipAtPoint(spiderHit,Camera.main.transform.position+new Vector3(0,0,5));
				controller.SuperJump(jumpHeight);
			}
			
			turretIAVar.enabled = false;
			spider.animation.Play("spiderDeath");
			// EnemyDestroyPlayer stays disabled for the whole wait and is enabled again only after
			// the spider parent is destroyed.
			enemyDestroyPlayer.enabled =false;
			yield return new WaitForSeconds(1);
			AudioSource.PlayClipAtPoint(enemyPop,Camera.main.transform.position);
			Instantiate(spiderStarParticles,spiderParent.transform.position,spiderStarParticles.transform.rotation);
			Destroy(spiderParent);
			enemyDestroyPlayer.enabled =true;
		}
	}
	
	public virtual void Main (){
	}
}
