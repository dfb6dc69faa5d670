/*
 * While enabled, hides the system cursor and draws myCursor centered on the mouse every GUI pass.
 */
using UnityEngine;

public class CustomCursor : MonoBehaviour {
	
	public Texture2D myCursor;
	public int cursorSizeX = 64;
	public int cursorSizeY = 64;

    public virtual void OnGUI () {
		if (enabled == true){
        	Screen.showCursor = false;
			
			// GUI y runs downward, hence Screen.height minus mouse y.
			GUI.DrawTexture (new Rect (Input.mousePosition.x - cursorSizeX/2, Screen.height - Input.mousePosition.y - cursorSizeY/2, cursorSizeX, cursorSizeY), myCursor);
        
		}
    }
	
	
}
