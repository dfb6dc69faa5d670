/*
 * Fires missiles at the cursor without the camo form or countdown. With camera1 enabled, a click
 * that hits a collider spawns a missile at firePoint aimed at the hit point. Such shots are
 * limited to one per three-second ProjectileReset window and counted in missilesLeft. With camera2
 * enabled, the ray comes from camera2 and shots are neither limited nor counted. Touching the
 * power-up closes shooting for a while.
 */
using System;
using UnityEngine;
using System.Collections;

	[Serializable]
public class CamoShoot_UI : MonoBehaviour {

    public Transform character;
    public Transform missilePrefab;
    public GameObject firePoint;
    public AudioClip weaponSound;
    /// <summary>
    /// The first shot brings projectileCount to maxProjectile, and Update then closes canShoot
    /// until ProjectileReset clears it.
    /// </summary>
    int projectileCount = 0;
    int maxProjectile = 1;
    public Camera camera1;
    public Camera camera2;
    bool canShoot = true;
    public int missilesLeft = 0;

    void Awake()
    {
        camera1.enabled = true;
        camera2.enabled = false;
        missilesLeft = 0;
    }

    void Update () {
        if (projectileCount >= maxProjectile)
            canShoot = false;

		if(camera1.enabled == true)
		if (canShoot == true)
		if (Input.GetMouseButtonDown(0))
        {
                // This ray goes through Camera.main, while the camera2 branch uses camera2 itself.
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit = new RaycastHit();

                if (Physics.Raycast(ray, out hit))
                {
                    Debug.DrawLine(character.position, hit.point);

	                //Creates missile
                    Transform newProjectile = (Transform) Instantiate(missilePrefab, firePoint.transform.position, missilePrefab.transform.rotation);

                    newProjectile.transform.LookAt(hit.point);

                    //Gives velocity to missile
                    newProjectile.rigidbody.velocity = newProjectile.transform.forward * 20;
                    
                    audio.PlayOneShot(weaponSound);
                    projectileCount++;
                    missilesLeft++;
                    StartCoroutine(ProjectileReset());
                }
            }
		
		if(camera2.enabled == true)
		if (Input.GetMouseButtonDown(0))
        {
                Ray ray2 = camera2.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit2 = new RaycastHit();

                if (Physics.Raycast(ray2, out hit2))
                {
                    Debug.DrawLine(character.position, hit2.point);

	                //Creates missile
                    Transform newProjectile = (Transform) Instantiate(missilePrefab, firePoint.transform.position, missilePrefab.transform.rotation);

                    newProjectile.transform.LookAt(hit2.point);

                    //Gives velocity to missile
                    newProjectile.rigidbody.velocity = newProjectile.transform.forward * 20;
                    
                    audio.PlayOneShot(weaponSound);
                }
            }
        }

        public IEnumerator ProjectileReset()
        {
            yield return new WaitForSeconds (3);
            projectileCount = 0;
            // At five or more fired, canShoot is left false; the power-up handler later reopens
            // it.
            if(missilesLeft < 5)
            canShoot = true;
        }

        /// <summary>
        /// Touching the power-up closes canShoot for two real seconds. With timeScale 0.5 it waits
        /// 4 scaled seconds.
        /// </summary>
        public IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
        {
	        if(hit.gameObject.tag == "Powerup")
	        {
		        canShoot = false;
		
		// The wait is divided by timeScale, so at timeScale 1 it lasts 2 seconds. canShoot is then
		// reopened whatever missilesLeft is.
		yield return new WaitForSeconds(2 / Time.timeScale);
		canShoot = true;
	        }
        }
    }
