/*
 * Moves a rigidbody enemy along the `pathpoint` array, turning toward the current waypoint and
 * only applying velocity once it faces it. On each arrival it plays a thrust animation and growl,
 * slows down and waits before resuming. `Update` starts a fresh `Patrol` coroutine every frame,
 * and each one does a single step. These coroutines share `currentPathPoint`, `speed` and
 * `canPlaySound`.
 */
using System.Collections;

[System.Serializable]
public class ChainsawPatrol : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Visited in index order. `Awake` overwrites element 0 with this object's own transform, so a
	/// looping patrol returns to its start.
	/// </summary>
	public UnityEngine.Transform[] pathpoint;

	/// <summary>
	/// Once it reaches `pathpoint.Length`, `Patrol` either resets it to 0 or stops the body,
	/// depending on `loop`.
	/// </summary>
	public int currentPathPoint;

	public float speed;

	public bool loop;

	public UnityEngine.Transform player;

	public UnityEngine.GameObject chainsaw;

	private UnityEngine.GameObject apple;

	private UnityEngine.Quaternion enemyRotate;

	public float rotateSpeed;

	public UnityEngine.AudioClip chainsawGrowl;

	/// <summary>
	/// Cleared when the growl starts and set again after the one-second wait, so the overlapping
	/// per-frame coroutines don't restart the clip.
	/// </summary>
	public bool canPlaySound;
	public ChainsawPatrol() {
		this.speed = 5.0f;
		this.loop = true;
		this.rotateSpeed = 300.0f;
		this.canPlaySound = true;
	}
	
	public virtual void Awake()
	{
		this.pathpoint[0] = this.transform;
		this.apple = UnityEngine.GameObject.FindWithTag("Parent");
	}
	
	public virtual void Start()
	{
		// `Once` makes each `Play` run these clips a single time instead of repeating.
		this.chainsaw.animation["ChainSawThrust"].wrapMode = UnityEngine.WrapMode.Once;
		this.chainsaw.animation["ChainSawDeath"].wrapMode = UnityEngine.WrapMode.Once;
	}
	
	public virtual void Update()
	{
		// One coroutine per frame; the ones that hit the arrival wait keep running alongside newer
		// ones.
		StartCoroutine(this.Patrol());
	}
	
	public virtual IEnumerator Patrol()
	{
		UnityEngine.Vector3 enemyVelocity;
		if (this.pathpoint.Length > this.currentPathPoint)
		{
			UnityEngine.Vector3 pathpointPosition = this.pathpoint[this.currentPathPoint].position;
			UnityEngine.Vector3 pathpointDirection = pathpointPosition - this.transform.position;
			enemyVelocity = this.rigidbody.velocity;
			// Within one unit counts as arrival. The index advances at once, so coroutines started
			// in later frames head for the next waypoint.
			if (pathpointDirection.magnitude < 1)
			{
				this.currentPathPoint = this.currentPathPoint + 1;
				float enemyDistance = UnityEngine.Vector3.Distance(this.transform.position, pathpointPosition);
				// Same distance as the test above, so this branch runs on every arrival.
				if (enemyDistance < 1)
				{
					// Speed stays at 0.1 during the one-second thrust, then becomes 15, replacing
					// the initial 5 for the rest of the patrol.
					this.speed = 0.1f;
					this.chainsaw.animation.Play("ChainSawThrust");
					if (!this.audio.isPlaying && this.canPlaySound)
					{
						this.audio.clip = this.chainsawGrowl;
						this.audio.Play();
						this.canPlaySound = false;
					}

					yield return new UnityEngine.WaitForSeconds(1.0f);
					this.canPlaySound = true;
					this.speed = 15;
				}
				
			}
			
			float enemyAngle = UnityEngine.Vector3.Angle(pathpointDirection, this.transform.forward);
			// While more than 2 degrees off, the body only turns and keeps its existing velocity.
			// At `rotateSpeed` 300 and deltaTime 0.02 it turns 6 degrees per frame.
			if (enemyAngle > 2.0f)
			{
				this.enemyRotate = UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.forward, pathpointDirection);
				this.transform.rotation = UnityEngine.Quaternion.RotateTowards(this.transform.rotation, this.enemyRotate, this.rotateSpeed * UnityEngine.Time.deltaTime);
			}
			else
			{
				enemyVelocity = pathpointDirection.normalized * this.speed;
			}
			
		}
		else
		{
			enemyVelocity = this.rigidbody.velocity;
			if (this.loop)
			{
				// Restarting at 0 targets the spawn position stored in `Awake`.
				this.currentPathPoint = 0;
			}
			else
			{
				enemyVelocity = UnityEngine.Vector3.zero;
			}
			
		}
		
		this.rigidbody.velocity = enemyVelocity;
		yield return null;
	}
	
	public virtual void Main()
	{
	}
}
