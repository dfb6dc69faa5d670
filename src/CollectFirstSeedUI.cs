using UnityEngine;

public class CollectFirstSeedUI : MonoBehaviour {

	// Set up for GUI screen when golden seed is first collected.
	
	#region Variables
	
	public GameObject goldenSeedUI;
	/// <summary>
	/// One-shot flags: each tutorial prompt shows only the first time its event happens.
	/// </summary>
	public bool canSeed = true;
	
	public GameObject pausePlatform;
	public GameObject pauseUI;
	public bool canHit = true;
	
	public GameObject keyUI;
	
	/// <summary>
	/// Cleared by CanDisplayTutorials, which suppresses every prompt.
	/// </summary>
	public bool canDisplay = true;
	
	#endregion
	
	#region Initialization
  
	//Set up
	public virtual void Awake () {
		goldenSeedUI.SetActiveRecursively(false);
		pauseUI.SetActiveRecursively(false);
		
		keyUI.SetActiveRecursively(false);
	}
	
	#endregion
  
	#region Loop
	 
	// When golden seed is collected, game is automatically paused.
	public virtual void OnTriggerEnter ( Collider other  ) {
		if (other.tag == "seed" && canSeed && canDisplay){
			// A near-zero rather than zero time scale freezes play; some code elsewhere must
			// restore it when the prompt is dismissed.
			Time.timeScale = 0.0001f;
			goldenSeedUI.SetActiveRecursively(true);
		 	canSeed = false;
		}
	}
	
	//When player first steps on pause button platform, display "Pause" prompt.
	public virtual void OnControllerColliderHit ( ControllerColliderHit hit  ) {
		if(hit.gameObject == pausePlatform && canHit && canDisplay){
			Time.timeScale = 0.0001f;
			pauseUI.SetActiveRecursively(true);
			canHit = false;
		}
		
		// Has no one-shot flag, so the key prompt reappears on every contact with a "Key" object.
		if (hit.gameObject.tag == "Key" && canDisplay){
		Time.timeScale = 0.0001f;
		keyUI.SetActiveRecursively(true);
		}
		
	}
	
	/// <summary>
	/// Despite the name, this only disables tutorials.
	/// </summary>
	public virtual void CanDisplayTutorials (  ) {
		canDisplay = false;
	}
	
	#endregion
  
}
