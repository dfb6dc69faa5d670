using UnityEngine;

public class CratePushSound_Blue : MonoBehaviour
{
	private GameObject apple;
	
		// Use this for initialization
		public virtual void Awake () {
			apple = GameObject.FindWithTag("Parent");
		}
		
		//while touching a crate, player pushes crate. continue playing sound.
		public virtual void OnTriggerStay (Collider col) {
			// Looked up on every physics step while the crate is touched.
			BlueController controller = (BlueController)apple.GetComponent(typeof(BlueController));
			
			//If the collider is the apple, and the apple is pushing the crate, and the sound is not playing
			if (col.CompareTag("Parent") && controller.IsMoving() == true && !audio.isPlaying){
				//play the audio content.
				audio.Play();
			}
		}
		
		//when crate stops being pushed, stop sound.
		public virtual void OnTriggerExit (Collider col){
			if (col.CompareTag("Parent")){
			audio.Stop ();
		}
	}
}
