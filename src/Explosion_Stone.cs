using UnityEngine;

//Same as comments above.

[System.Serializable]
public class Explosion_Stone : MonoBehaviour {
	
	private GameObject stoneapple;	// We need this to check if the stone boss is normal.
	
	private GameObject apple;

	void Awake ()
	{
		stoneapple = GameObject.FindWithTag("Player2");
		apple = GameObject.FindWithTag("Parent");
		
		Destroy (gameObject, 0.5f);
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.tag == "Parent")
		{
			
			// The object tagged "Player2" is looked up once in Awake, and FindWithTag finds it only
			// while it is active: null means the hero was in its red form when the explosion spawned.
			if (stoneapple != null && stoneapple.active)		// We want to damage the stone boss only if he is normal, not when he is falling down!
			{
				Destroy (gameObject);	// This is TNT explosion colliding with the player.
			}
			// Checked again after the first branch so that exactly one branch runs for either
			// state of the stone object.
			if (stoneapple == null || !stoneapple.active)		// The normal non-broken state.
			{
				// So now we have both the activated state without an effect on the stone boss but himself and the non-active state.
				((StoneController)apple.GetComponent(typeof(StoneController))).OnDeath();
			Destroy (gameObject);
			}
		}
	}
	
}
