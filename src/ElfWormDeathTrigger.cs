/*
 * When the Parent-tagged object enters, this plays a hit sound and super-jumps that object through
 * its RedController, disables wormParent's ElfPatrol, spawns star particles two units above worm
 * and destroys wormParent.
 */
using UnityEngine;

[System.Serializable]
public class ElfWormDeathTrigger : MonoBehaviour 
{

	public float jumpHeight = 5;
	public object controller;
	
	public Transform wormStarParticles;
	
	public GameObject worm;
	public GameObject wormParent;
	
	public AudioClip wormHit;
	
	
	

	public virtual void OnTriggerEnter(Collider col)
	{
		
		RedController controller = (RedController)col.GetComponent(typeof(RedController));
		if(col.CompareTag("Parent"))
		{
			// Without a RedController the worm still dies, but no sound or jump happens.
			if(controller != null)
			{
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0, 0, 5));
				controller.SuperJump(jumpHeight);
			}
			
			ElfPatrol elfPatrol = (ElfPatrol)wormParent.GetComponent(typeof(ElfPatrol));
			
			elfPatrol.enabled = false;
			
			Transform projectile = (Transform)Instantiate(wormStarParticles, worm.transform.position + new Vector3(0, 2.0f, 0), wormStarParticles.rotation);
			
			Destroy(wormParent);
		}
	}

	public virtual void Main(){}
}
