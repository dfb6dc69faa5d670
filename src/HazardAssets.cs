using UnityEngine;
using System.Collections;
[System.Serializable]

public class RedWormDeathTrigger_Platformer : MonoBehaviour 
{
	public float jumpHeight = 5.0f;
	public object controller;
	public Transform wormStarParticles;
	public GameObject worm;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	private bool dying;

	
	/// <summary>
	/// Unity runs this trigger message as a coroutine, so the worm's death can wait a second before
	/// it is removed.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter (Collider col)
	{		
		PlatformerController controller = col.GetComponent<PlatformerController>();
		if (col.CompareTag ("Parent") && !dying)
		{
			dying = true;
			if(controller!=null)
			{
				worm.GetComponent<AudioSource>().enabled=false;
				// Sounds play 5 units in front of the main camera so they are heard at a steady
				// volume wherever the worm is.
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0,0,5));
				// Only a player with this controller gets bounced. Any other "Parent" object still
				// kills the worm without a bounce.
				controller.SuperJump(jumpHeight);
			}
			worm.GetComponent<RedWormPatrol>().enabled=false;
			worm.animation.Play("wormdie");
			// The player's enemy-kill script is off during the death pause so the dying worm
			// cannot also kill the player. It is switched back on after the worm is destroyed.
			col.GetComponent<Platformer_EnemyDestroyPlayer>().enabled=false;
			yield return new WaitForSeconds(1);
		
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0,0,5));
			
			// Stars spawn 2 units above the worm's position, captured just before it is destroyed.
			Instantiate (wormStarParticles, worm.transform.position + new Vector3(0,2,0), wormStarParticles.transform.rotation);
			Destroy(worm);
			col.GetComponent<Platformer_EnemyDestroyPlayer>().enabled=true;
			
		
		}
	}
}
[System.Serializable]

public class RedWormDeathTrigger_Stone : MonoBehaviour 
{
	public float jumpHeight = 5.0f;
	public object controller;
	public Transform wormStarParticles;
	public GameObject worm;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	private bool dying;
	
	public virtual IEnumerator OnTriggerEnter (Collider col)
	{		
		StoneController controller = col.GetComponent<StoneController>();
		if (col.CompareTag ("Parent") && !dying)
		{
			dying = true;
			if(controller!=null)
			{
				// Same sequence as the Platformer trigger, but for the Stone controller and its
				// kill script.
				worm.GetComponent<AudioSource>().enabled=false;
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0,0,5));
				controller.SuperJump(jumpHeight);
			}
			worm.GetComponent<RedWormPatrol>().enabled=false;
			worm.animation.Play("wormdie");
			col.GetComponent<EnemyDestroyPlayer_Stone>().enabled=false;
			yield return new WaitForSeconds(1);
		
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0,0,5));
			
			Instantiate (wormStarParticles, worm.transform.position + new Vector3(0,2,0), wormStarParticles.transform.rotation);
			Destroy(worm);
			col.GetComponent<EnemyDestroyPlayer_Stone>().enabled=true;
			
		
		}
	}
}
[System.Serializable]

public class RedWormDeathTrigger_Vampire : MonoBehaviour 
{
	public float jumpHeight = 5.0f;
	public object controller;
	public Transform wormStarParticles;
	public GameObject worm;
	public AudioClip wormHit;
	public AudioClip enemyPop;
	private bool dying;
	
	public virtual IEnumerator OnTriggerEnter (Collider col)
	{		
		VampireController controller = col.GetComponent<VampireController>();
		if (col.CompareTag ("Parent") && !dying)
		{
			dying = true;
			if(controller!=null)
			{
				// Same sequence as the Platformer trigger, but for the Vampire controller and its
				// kill script.
				worm.GetComponent<AudioSource>().enabled=false;
				AudioSource.PlayClipAtPoint(wormHit, Camera.main.transform.position + new Vector3(0,0,5));
				controller.SuperJump(jumpHeight);
			}
			worm.GetComponent<RedWormPatrol>().enabled=false;
			worm.animation.Play("wormdie");
			col.GetComponent<EnemyDestroyPlayer_Vampire>().enabled=false;
			yield return new WaitForSeconds(1);
		
			AudioSource.PlayClipAtPoint(enemyPop, Camera.main.transform.position + new Vector3(0,0,5));
			
			Instantiate (wormStarParticles, worm.transform.position + new Vector3(0,2,0), wormStarParticles.transform.rotation);
			Destroy(worm);
			col.GetComponent<EnemyDestroyPlayer_Vampire>().enabled=true;
			
		
		}
	}
}
[System.Serializable]

public class RedWormPatrol : MonoBehaviour
{
	private GameObject target;
	public float gravity = 20;
	public float moveSpeed = 6;
	public float rotSpeed = 90; 
	public float attackDistance;
	public float detectRange = 30;
	public RaycastHit hit;
	private Quaternion rot;
	private Transform transf;	
	private CharacterController character;	
	public float walkSpeed = 3.0f;
	public float travelTime = 2.0f;
	public float idleTime = 1.5f;
	public int rndAngle = 45;
	private float timeToNewDir = 0.0f, turningTime, turn;
	
	public virtual void Start()
	{
		transf = this.transform;
		character = GetComponent<CharacterController>();
		target = GameObject.FindWithTag("Parent");
	}
	
	public virtual void FixedUpdate () 
	{
		// make sure we are always locked to the z = 0 plane
		Vector3 position = this.transform.position;
		position.z = 0;
		this.transform.position = position;
	}
	
	public virtual void Update()
	{
		if (target)
		{
			RaycastHit hit;
			hit = new RaycastHit();
			var dir = target.transform.position - transf.position;
			var dist = dir.magnitude;
			// The worm turns and chases only when a ray toward the target hits something.
			if (Physics.Raycast(transf.position, dir, out hit))
			{
				Vector3 direction = target.transform.position - transf.position;
				direction.y = 0;
				rot = Quaternion.FromToRotation(Vector3.forward, direction);		
				transf.rotation = Quaternion.RotateTowards(transf.rotation, rot, rotSpeed * Time.deltaTime);
				// Beyond detectRange the worm still turns to face the target but does not move.
				if (dist > detectRange)	//out of range
					return;		
				MoveCharacter (direction, moveSpeed);
			}		
		}
		else
			Idle();
	}
	
	public virtual void Idle()
	{
		if (Time.time > timeToNewDir) 
		{
			// Each cycle turns rndAngle one way at random. With the defaults it turns 45 degrees
			// over 1.5 s, then walks 2 s, so a new cycle starts every 3.5 s.
			turn = Random.value <= 0.5f ? -rndAngle : rndAngle;
			turningTime = Time.time + idleTime;
			timeToNewDir = turningTime + travelTime;
		}
		if (Time.time < turningTime)
			transform.Rotate(0, turn * Time.deltaTime/idleTime, 0);
		else
			MoveCharacter(transform.forward, walkSpeed);
	}
	
	public virtual void MoveCharacter (Vector3 dir, float speed)
	{
		Vector3 velocity = dir.normalized * speed;
		// Vertical speed comes from the controller's own velocity, clamped to -30..2 so falls stay
		// bounded and bumps do not launch it. Gravity is then added for this frame.
		velocity.y = Mathf.Clamp(character.velocity.y, -30, 2.0f);
		velocity.y -= gravity * Time.deltaTime;
		character.Move(velocity * Time.deltaTime);
	}
}
[System.Serializable]

public class RedWormPatrolTest : MonoBehaviour 
{
	public Transform[] pathpoint;
	public int currentPathPoint;
	public float speed = 5;
	public bool loop = true;
	public float rotateSpeed = 500;
	private Quaternion enemyRotate;

	public Transform player;
	public bool searchPlayer;
	public float viewDist = 10;
	public float maxPathDist = 40;
	// sets the first object in the path to itself
	public virtual void Awake () {
		// The enemy's own transform becomes the first path point, so the array needs at least one
		// slot.
		pathpoint[0] = this.transform;
	}
	
	public virtual void Update () 
	{
		var fin = true;
		Vector3 enemyVelocity = Vector3.zero;
		if(currentPathPoint < pathpoint.Length)
		{
			//Makes the enemy face path point
			var currentPointPosition = pathpoint[currentPathPoint].position;
			var direction = currentPointPosition - transform.position;
			direction.y = 0;
			enemyRotate = Quaternion.FromToRotation(Vector3.forward, direction);
			enemyVelocity = rigidbody.velocity;
			var playerDist = player.localPosition - transform.position;
			
			var angle = Vector3.Angle(direction, transform.forward);
			
			//When angle is large, only rotate
			if(angle > 2)
			{
					transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed * Time.deltaTime);
			}
			//When searching for player and angle is smaller than 2, choose player or path
			else if (searchPlayer == fin)
			{
				if(playerDist.magnitude < viewDist)
				{
					enemyVelocity = Vector3.zero;
					currentPointPosition = player.localPosition;
					enemyVelocity = (player.localPosition - transform.position).normalized * speed;
				}
			
				// The path pulls the enemy back when the player is more than maxPathDist from the
				// current path point.
				if((player.localPosition - pathpoint[currentPathPoint].localPosition).magnitude > maxPathDist)
				{
					currentPointPosition = pathpoint[currentPathPoint].localPosition;
					enemyVelocity = direction.normalized * speed;
				}
			}
			//Not searching player, but just path, move normal
			else
			{
				enemyVelocity = direction.normalized * speed;
			}
			
			//If path point is touched, go to next point
			if(direction.magnitude < 1){
				currentPathPoint++;
			}
		}
		else if(loop){
			currentPathPoint = 0;
		}
		
		//Apply velocity to enemy
		rigidbody.velocity = enemyVelocity;
	}
}
[System.Serializable]

public class RedYellowAnimation : MonoBehaviour 
{
public float walkAnimationSpeedModifier = 1.5f;
private GameObject apple;
private GameObject yellowApple;

public bool red = true;
public bool yellow = false;

public virtual void Awake () {
	apple = GameObject.FindWithTag("Player");
	apple.animation.wrapMode = WrapMode.Loop;
	// The walk clip speed is scaled once here, e.g. 1 * 1.5 = 1.5.
	apple.animation["Moving"].speed *= walkAnimationSpeedModifier;
}

	public virtual void Update () 
	{
		if(this.enabled){
			PlatformerController controller = GetComponent<PlatformerController>();
			
			if(red){

			if(controller.movement.isMoving)
				StartCoroutine(SpeedUp());
				else
					apple.animation.CrossFade("RedIdle",.5f);
			
				
				}
			
			if(yellow){
			// The yellow character is looked up every frame, so it must exist while yellow is set.
			yellowApple = GameObject.FindWithTag("Player2");
			yellowApple.animation.wrapMode = WrapMode.Loop;
			
			if(controller.IsMoving()){
				yellowApple.animation.CrossFade("YellowMoving");
				yellowApple.animation["YellowMoving"].speed = 5.0f;
				}
					else
						IdleYellow();
						
			}

			}

	}
	
	public virtual IEnumerator SpeedUp(){
		apple.animation.CrossFade("Moving");
		walkAnimationSpeedModifier=0.5f;
		yield return new WaitForSeconds(0.5f);
		walkAnimationSpeedModifier=1;
		yield return new WaitForSeconds(0.5f);
		walkAnimationSpeedModifier=1.5f;
	}
		
	public virtual void IdleYellow()
	{
	yellowApple.animation.CrossFade("YellowIdle1",5);
	yellowApple.animation.CrossFade("YellowIdle",5);
	}
}
[System.Serializable]

public class ReindeerDeathTrigger : MonoBehaviour 
{
	private GameObject player;
	public float distance;

	public virtual void Awake () 
	{
		player = GameObject.FindWithTag("Parent");
	}
	
	public virtual void Update () {

	distance = player.transform.position.x - transform.position.x;

		// Within 2 units on x the collider turns solid. Farther away it is a trigger that objects
		// pass through.
		if (distance >= 2 || distance <= -2)
		{
		collider.isTrigger = true;
		}
		else 
		{
		collider.isTrigger = false;
		}
	}
}
[System.Serializable]

public class RingSequence : MonoBehaviour {

public Transform[] rings;
public Camera mainCam;
public Camera cam2;
public int ringCount = 0;
public Transform cameraStartPoint;
public Transform cameraEndPoint;
public GameObject key;
public GameObject cloud; 
public GameObject lightSource;
private bool ringFinishStarted;

public virtual void Start() {

		mainCam.enabled = true;
		cam2.enabled = false;
		key.renderer.enabled = false;
		cloud.renderer.enabled = false;
}

public virtual void Update () {
// Six rings finish the sequence. The flag keeps it from starting again while ringCount stays at 6.
if (ringCount == 6 && !ringFinishStarted)
	{
		ringFinishStarted = true;
		StartCoroutine(RingFinish());
	}
}

public virtual void OnTriggerEnter (Collider other){

if (other.tag == "Finish"){
	// Each "Finish"-tagged trigger entered adds one ring. Entering the same one twice counts
	// twice.
	ringCount++;
	}
}

public virtual IEnumerator RingFinish ()
{
	//Changes cameras and pans camera over key.
	Vector3 startPosition = cameraStartPoint.transform.position;
	Vector3 endPosition = cameraEndPoint.transform.position;
	cam2.enabled = true;
	mainCam.enabled = false;
	// The pan takes 4 s. The 5 s wait leaves 1 s on the end view before the key appears, then 2 s
	// more before the main camera returns, 7 s in all.
	StartCoroutine(MoveCamera(cam2.transform , startPosition , endPosition, 4.0f ));
	yield return new WaitForSeconds (5);
	// Spawns and sets predetermined to on
	var light = Instantiate (lightSource, key.transform.position, Quaternion.identity);
	key.renderer.enabled = true;
	cloud.renderer.enabled = true;
	// Changes camera back to main camera
	yield return new WaitForSeconds (2);
	cam2.enabled = false;
	mainCam.enabled = true;
}

public virtual IEnumerator MoveCamera ( Transform thisTransform , Vector3 startPosition , Vector3 endPosition , float time )
{
	float i = 0.0f;
	// For example, time 4 gives a rate of 0.25 per second. The last step can push i past 1, and
	// Lerp clamps it to the end point.
	float rate = 1.0f / time;
	while ( i < 1.0f )
	{
		i += Time.deltaTime * rate;
		thisTransform.position = Vector3.Lerp ( startPosition , endPosition , i );
		yield return null;
	}
}
}
[System.Serializable]

public class RotateDashBG : MonoBehaviour {

public float rotateSpeed = 10;

	public virtual void Update () {
		// The rotation is per frame, not per second, so the spin rate follows the frame rate.
		transform.Rotate(Vector3.back * rotateSpeed);
	}
}
[System.Serializable]

public class SandDeathTrigger : MonoBehaviour 
{
	public virtual void OnTriggerEnter (Collider other) {
		// DontRequireReceiver lets objects without these handlers enter without errors. OnDeath is
		// sent before SpawnPoint.
		other.gameObject.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
		other.gameObject.SendMessage("SpawnPoint", SendMessageOptions.DontRequireReceiver);
	}
}
[System.Serializable]
public class BGScroller : MonoBehaviour {
	//Defines speed variable.
	public float scrollSpeed = 0.5f;
	
	public virtual void Update () {
	//Scrolls the texture by the time multiplied by the scroll speed
		var offset = Time.time * scrollSpeed;
		renderer.material.mainTextureOffset = new Vector2(0, -offset);
	}
	
	
	
}
