using UnityEngine;
using System.Collections;

[System.Serializable]
public class ElfPatrol : MonoBehaviour
{
	public float speed = 5;
	public float rotateSpeed = 500;
	private Quaternion enemyRotate;
	public float viewDist = 200;

	private GameObject player;

	private float damp = 5;

	/*Creating an object of type Transform.*/
	
	public Transform acid;
	public float projectileSpeed = 3000;
	public GameObject firePoint;
	public GameObject elf;
	
	public AudioClip acidSound;


	/*================================================================*/
	public virtual void Awake()
	{

		/*This method is called as soon as the script is called*/
		/*I am initializing the player object i declared above. The game object this script is attached to will search for the game object with tag Parent*/
		player = GameObject.FindWithTag("Parent");
		
		elf.animation["AcidSpit"].wrapMode = WrapMode.Once;
		
		elf.animation["ElfMove"].wrapMode = WrapMode.Loop;
		
		elf.animation.Play("ElfMove");
	}

	public virtual void Update()
	{


		if(player)
		{

			//Declare a raycast hit variable.

			RaycastHit hit = new RaycastHit();
			/*A vector from the player to my enemy*/
			Vector3 direction = player.transform.position - transform.position;
			
			if(Physics.Raycast(transform.position, direction, out hit))
			{
				
				
				Vector3 px = player.transform.position - transform.position;
				// Flattening y makes the distance check, the velocity and the turn horizontal
				// only.
				px.y = 0;
				
				// Outside viewDist the velocity is not set, so the elf keeps its last velocity.
				if(px.magnitude < viewDist)
				{
					/*ignoring the vertical axis y*/
					
					
					rigidbody.velocity = px.normalized * speed;
					
					/*rigidbody is the component of the enemy which is used to incorporate physics to the game object so it can be subject to gravity etc. We are referring to the component rigidbody of the enemy and setting its speed. We say speed = 5 above*/
					/*normalize normalizes my vector so there we don't have a faster moving enemy*/
					
					
				}
				
				/*Did to make the enemy orient itself towards the player*/
				float angleDif = Vector3.Angle(px, transform.forward);
				
				/*Am not rotating if i am within 2 degress of the player. what is 2 degrees called? THRESHOLD!*/
				if(angleDif > 2)
				{
					
					// The target rotation is built from world forward toward the flattened player
					// offset.
					enemyRotate = Quaternion.FromToRotation(Vector3.forward, px);
					
					transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed * Time.deltaTime);
				}

				// Update runs this every frame while the raycast hits anything, so a delayed shot
				// is started each frame.
				StartCoroutine("DelayedShot", 2.0f);
			}
		}
	}

	public virtual System.Collections.IEnumerator DelayedShot(float delay)
	{
		// The wait is always 2 seconds; the delay argument is not read.
		yield return new WaitForSeconds(2);
		
		elf.animation.Play("ElfMove");
		
		StopCoroutine("DelayedShot");
		
		
		// The projectile spawns at firePoint and is pushed along the elf's facing, not aimed at
		// the player.
		Transform projectile = (Transform)Instantiate(acid, firePoint.transform.position, acid.rotation);
		
		projectile.rigidbody.AddForce(transform.forward * projectileSpeed);
		/*clip, position*/
		
		AudioSource.PlayClipAtPoint(acidSound, Camera.main.transform.position + new Vector3(0, 0, 5));
		
	}
	
	public virtual void FixedUpdate()
	{
		/*keeps the object on the same z plane as the player*/
		/*since height is affected by gravity it is exempted*/
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);
	}

	public virtual void Main(){}
}
