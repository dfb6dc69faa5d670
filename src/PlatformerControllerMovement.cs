/// <summary>
/// Groups movement tuning values, which Unity serializes and shows in the inspector, with runtime
/// motion state kept out of serialization.
/// </summary>
[System.Serializable]
public class PlatformerControllerMovement {
    public float currentBoostSpeed;
	public float maxBoostSpeed = 20f;
	public float walkSpeed = 15f;
	public float yellowSpeed = 30f;
	public float inAirControlAcceleration = 1f;
	public float gravity = 60.0f;
	public float maxFallSpeed = 20.0f;
	public float speedSmoothing = 5.0f;
	public float rotationSmoothing;

	/// <summary>
	/// Every field from here down is NonSerialized, so it starts from its initializer or its type's
	/// default, such as zero for speed.
	/// </summary>
	[System.NonSerialized]
	public UnityEngine.Vector3 direction = UnityEngine.Vector3.zero;
	
	[System.NonSerialized]
	public float verticalSpeed = 0.0f;
	
	[System.NonSerialized]
	public float speed;

	[System.NonSerialized]
	public bool isMoving = false;
	
	[System.NonSerialized]
	public UnityEngine.CollisionFlags collisionFlags; 
	
	[System.NonSerialized]
	public UnityEngine.Vector3 velocity;
	
	[System.NonSerialized]
	public UnityEngine.Vector3 inAirVelocity = UnityEngine.Vector3.zero;
	
	[System.NonSerialized]
	public float hangTime;
}
