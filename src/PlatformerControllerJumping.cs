/// <summary>
/// Holds jump heights that Unity serializes and shows in the inspector, plus per-jump runtime state
/// marked NonSerialized, which Unity neither saves nor shows, so those fields start from their
/// initializers.
/// </summary>
[System.Serializable]
public class PlatformerControllerJumping {
    public bool enabled = true;
	public float height = 5.0f;
	public float doubleJumpHeight = 5.0f;
	public float wallJumpHeight = 20.0f;
	
	[System.NonSerialized]
	public float repeatTime = 0.05f;

	[System.NonSerialized]
	public float timeout = 0.15f;

	[System.NonSerialized]
	public bool jumping = false;
	
	[System.NonSerialized]
	public bool doubleJumping = false;

	[System.NonSerialized]
	public bool canDoubleJump = false;
	
	[System.NonSerialized]
	public bool reachedApex = false;
	
	[System.NonSerialized]
	public float lastButtonTime = -10f;
	
	[System.NonSerialized]
	public float lastTime = -1f;
	
	[System.NonSerialized]
	public float lastStartHeight = 0.0f;
}
