using UnityEngine;
using System.Collections;

[System.Serializable]
public class KingCactusShoot : MonoBehaviour {
	
		
	public Transform target; // Target to turn to
	public int rotateSpeed = 1; // Speed of turret
	public Transform bullet; // Prefab of bullet
	public float projectileSpeed = 2000; // Bullet speed
	public float viewDist = 100; // Distance turret can see
	public AudioClip weaponsSounds;
	public GameObject[] firePoint;
	public GameObject kingCactus;
	public GameObject kingParent;
	private int counter;
	private int randomShot;
	public bool canPlaySound=true;
	public AudioClip kingCactusAttack;

	
	// Update is called once per frame
	public void Update () {
		// Runs every frame while a target is set and within view distance, so a new DelayedShot
		// coroutine is started each frame rather than once per wave.
		if(target) // If target is assigned
		{
			Vector3 dir = target.position - transform.position; // Find vector to target
			// Flattening the height keeps the turret turning only around the vertical axis and
			// makes viewDist a horizontal range.
			dir.y = 0;
			if(!(dir.magnitude>=viewDist))
			{
				Quaternion rot = Quaternion.LookRotation(dir); // Look at target
				// With a fixed deltaTime factor, Slerp eases toward the target, so turning slows
				// as the gap closes.
				transform.rotation = Quaternion.Slerp(transform.rotation,rot, Time.deltaTime * rotateSpeed); // Slowly move in that direction
				if (canPlaySound)
				{
				audio.clip=kingCactusAttack;
				audio.Play();
				canPlaySound=false;
				}
				StartCoroutine("DelayedShot", 0.5f); // Fire
			}
		}
	}
	
	public IEnumerator DelayedShot(float delay) // Delayed shot function
	{	
		((CameraScrolling)Camera.main.GetComponent(typeof(CameraScrolling))).distance=25;
		// The wait uses a fixed half second; the delay argument is not read.
		yield return new WaitForSeconds(0.5f);
		Debug.Log(counter);
		counter+=1;
		// Counter is shared by all running shots, so after about twenty completed delays the pause
		// and Phase2 start and the counter resets.
		if (counter>=20)
		{
			kingCactus.animation.Play("kingcactuspause");
			yield return new WaitForSeconds(2);
			canPlaySound=true;
			((KingCactusBattle)kingParent.GetComponent(typeof(KingCactusBattle))).StartCoroutine(((KingCactusBattle)kingParent.GetComponent(typeof(KingCactusBattle))).Phase2());
			counter=0;
			((CameraScrolling)Camera.main.GetComponent(typeof(CameraScrolling))).distance=30;
		}
		StopCoroutine("DelayedShot");
		// Range(0,2) on ints returns 0 or 1, so firePoint needs at least two entries; Abs has no
		// effect here.
		randomShot=Mathf.Abs(Random.Range(0,2));
		Transform projectile = (Transform) Instantiate(bullet, firePoint[randomShot].transform.position, bullet.transform.rotation); // Instantiate bullet
		projectile.rigidbody.AddForce(transform.forward*projectileSpeed); // Shoot forward
		audio.PlayOneShot(weaponsSounds);
	}
}
