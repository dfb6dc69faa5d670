/*
 * Steers a fireball toward the Parent-tagged object, and Awake's timed Destroy removes the
 * fireball after five seconds.
 */
using UnityEngine;

[System.Serializable]
public class FireBallTrack : MonoBehaviour {

	private GameObject player;
	private float viewDist = 1000;
	private float rotateSpeed = 300;
	private Quaternion enemyRotate;
	private int speed = 11;

	public virtual void Awake () {
		player = GameObject.FindWithTag("Parent");
		Destroy(gameObject, 5);
		
	}

	public virtual void Start () {}
		

	public virtual void Update () {
		Vector3 distanceFromEnemytoPlayer = player.transform.position - transform.position;
		if (distanceFromEnemytoPlayer.magnitude < viewDist) {
			Vector3 velocity;
		
			// Velocity is aimed straight at the player only while the player is below the
			// fireball; otherwise the rigidbody keeps its current motion.
			if(player.transform.position.y < transform.position.y)
			{
				velocity = rigidbody.velocity;
				velocity = distanceFromEnemytoPlayer.normalized * speed;
				rigidbody.velocity = velocity;
			}
		}
		float angleOfErrorToFacePlayer = Vector3.Angle(distanceFromEnemytoPlayer, transform.forward);
		// The fireball turns at most 300 degrees per second until it faces within 2 degrees of the
		// player.
		if(angleOfErrorToFacePlayer > 2)
		{
			enemyRotate = Quaternion.FromToRotation(Vector3.forward, distanceFromEnemytoPlayer );
			transform.rotation = Quaternion.RotateTowards(transform.rotation, enemyRotate, rotateSpeed * Time.deltaTime);
		} 
		// When the player is higher and more than 10 units away, a small upward force is added
		// every frame instead.
		if(player.transform.position.y > transform.position.y && distanceFromEnemytoPlayer.magnitude > 10)
		{
			rigidbody.AddForce(Vector3.up * 5);
		}
		

	}
}
