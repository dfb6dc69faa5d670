/*
 * Registers the game's named input actions with cInput at startup, each with a keyboard key and a
 * joystick alternative.
 */
using UnityEngine;

public class InputStartup : MonoBehaviour
{
	void Start ()
	{
	    // Left and Right share joystick axis 5, split by sign, and together feed the Horizontal
	    // axis defined below.
	    cInput.SetKey( "Left", "LeftArrow", "Joy1 Axis 5-" );
        cInput.SetKey( "Right", "RightArrow", "Joy1 Axis 5+" );
        cInput.SetKey( "Jump", "Space", "JoystickButton1");
        cInput.SetKey( "Hide/Show_MouseCursor", "H", "JoystickButton8");
        cInput.SetKey( "Pause/Resume", "P", "JoystickButton9");
        cInput.SetKey( "Replay", "R", "JoystickButton3");
        cInput.SetKey( "Menu", "M", "JoystickButton2");
        cInput.SetKey( "NextLevel", "N", "JoystickButton0");
        cInput.SetKey( "ToggleFullscreen", "F", "JoystickButton10");
     
        cInput.SetAxis( "Horizontal",  "Left",  "Right" );
     
	}
}
