/*
 * Holds the jump tuning and the per-jump state that StoneController reads and writes each frame.
 * The serialized heights and smash force come from the inspector, while the runtime flags and
 * times follow one jump from the button press to the landing.
 */
using System;

[Serializable]
public class KnightControllerJumping {
	public bool enabled;
	
	public float height;
	[NonSerialized]
	public float repeatTime;
	[NonSerialized]
	public float timeout;
	public float doubleJumpHeight;
	public float airSmashForce;
	
	[NonSerialized]
	public bool jumping;
	[NonSerialized]
	public bool doubleJumping;
	[NonSerialized]
	public bool canDoubleJump;
	[NonSerialized]
	public bool airSmashing;
	[NonSerialized]
	public bool canAirSmash;
	[NonSerialized]
	public bool reachedApex;
	[NonSerialized]
	public float lastButtonTime ;
	[NonSerialized]
	public float lastTime ;
	[NonSerialized]
	public float lastStartHeight ;
	
	public KnightControllerJumping (){
		enabled = true;
		height = 5.0f;
		doubleJumpHeight = 3.0f;
		airSmashForce = 10.0f;
		
		repeatTime = 0.05f;
		timeout = 0.15f;
		// Starting at -10 keeps the press-window check false until a real press is stored.
		lastButtonTime = -10;
		lastTime = -1;
	}
}
