using UnityEngine;

public class CursorEnable : MonoBehaviour
{
	private CustomCursor customCursor;
	private GameObject apple;
	
		//set up
		public virtual void Awake () {
			apple = GameObject.FindWithTag("Player");
			customCursor = (CustomCursor)GetComponent(typeof(CustomCursor));
		}
		
		//Enable and disable cursor on game start and exit (on game pause, it still shows)
		public virtual void Update () {
			// Exact comparison with 1: any other time scale, such as a pause, counts as not
			// running normally.
			if (apple.active == true && Time.timeScale == 1)
			customCursor.enabled = false;
			else if (apple.active == false && customCursor.enabled == false)
			customCursor.enabled = true;
			else if (apple.active == true && Time.timeScale != 1){
			// While paused, the custom cursor is off and the system cursor is shown instead.
			customCursor.enabled = false;
			Screen.showCursor = true; 
			}
			
		}

}
