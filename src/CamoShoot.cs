/*
 * Lets the camo form fire missiles at whatever the mouse points to, with an allowance of five.
 * This component's power-up hit sets camo. CamoController's power-up branch sets canCount, and
 * then StartCountdown, run from Update, opens shooting. Each shot raycasts through the cursor,
 * spawns missilePrefab at firePoint aimed at the hit point, and starts ProjectileReset.
 * ProjectileReset reopens shooting three seconds later while fewer than five have been fired. The
 * label shows the shots remaining.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class CamoShoot : MonoBehaviour {

    public Transform character;
    public Transform missilePrefab;
    public GameObject firePoint;
    public AudioClip weaponSound;
    public Camera camera1;
    public Camera camera2;
    /// <summary>
    /// projectileCount counts shots since the last ProjectileReset, up to maxProjectile;
    /// missilesLeft counts missiles fired in total.
    /// </summary>
    int projectileCount = 0;
    int maxProjectile = 1;
    public bool canShoot = false;
    public int missilesLeft = 0;
    public bool camo = false;
    public float countdown;
    public bool canCount = false;

    public GameObject missileLabel;
    public UILabel missileLabelVar;

    void Awake()
    {
        canShoot = false;
        camera1.enabled = true;
        camera2.enabled = false;

	    // Makes these layer pairs collide; the setting is global to the physics engine, not per
	    // object.
	    Physics.IgnoreLayerCollision(0, 11, false);
        Physics.IgnoreLayerCollision(0, 9, false);
        Physics.IgnoreLayerCollision(0, 10, false);
        Physics.IgnoreLayerCollision(9, 11, false);
        Physics.IgnoreLayerCollision(9, 10, false);        
    }

    public void Start()
    {
        missileLabelVar = missileLabel.GetComponent<UILabel>();
    }

    /// <summary>
    /// Adds the frame's delta while canCount is set, so the countdown takes five seconds. After
    /// that, canShoot opens while fewer than five missiles have been fired.
    /// </summary>
    public void StartCountdown()
    {
        if(canCount == true)
        countdown = countdown + Time.deltaTime;
        
        if(countdown >= 5 && missilesLeft < 5)
        {
        	canCount = false;
        	canShoot = true;
        }
    }

    void Update () {

        // Shows 5 minus missilesLeft; for example, 2 fired gives "3 / 5". With none fired no
        // branch matches and the label keeps its current text.
        if(missilesLeft == 5)
        {
        missileLabelVar.text = "0 / 5";
        }
        else if(missilesLeft == 4)
        {
        missileLabelVar.text = "1 / 5";        
        }
        else if(missilesLeft == 3)
        {
        missileLabelVar.text = "2 / 5";        
        }
        else if(missilesLeft == 2)
        {
        missileLabelVar.text = "3 / 5";        
        }
        else if(missilesLeft == 1)
        {
        missileLabelVar.text = "4 / 5";        
        }

        // Once the countdown has ended, StartCountdown reopens canShoot every frame while fewer
        // than five are fired. This check closes it again while a shot's window is open, so a shot
        // at t = 10 keeps shooting closed until t = 13.
        StartCountdown();
        if (projectileCount >= maxProjectile)
            canShoot = false;

	    // This path needs the camo form, canShoot and camera1. The ray goes through Camera.main.
	    if(camo == true && canShoot == true && camera1.enabled == true)
	    if (Input.GetMouseButtonDown(0))
        {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit = new RaycastHit();

                // A click that hits no collider fires nothing and uses no missile.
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
		
		// Same as the branch above, for when camera2 is enabled; the ray still comes from
		// Camera.main.
		if(camo == true && canShoot == true && camera2.enabled == true)
		if (Input.GetMouseButtonDown(0))
        {
                Ray ray2 = Camera.main.ScreenPointToRay(Input.mousePosition);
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
                    projectileCount++;
                    missilesLeft++;
                    StartCoroutine(ProjectileReset());
                }
            }
        }

        /// <summary>
        /// After three seconds it clears the window count; at five or more fired it keeps shooting
        /// closed.
        /// </summary>
        public IEnumerator ProjectileReset()
        {
            yield return new WaitForSeconds (3);
            projectileCount = 0;
            if(missilesLeft < 5)
            canShoot = true;
            else if(missilesLeft >= 5)
            canShoot = false;
        }

        public void OnControllerColliderHit(ControllerColliderHit hit)
        {
	        // Re-enables two of the layer pairs set in Awake and turns on the camo form for
	        // shooting.
	        if(hit.gameObject.tag == "Powerup")
	        {
            Physics.IgnoreLayerCollision(0, 11, false);
	        Physics.IgnoreLayerCollision(9, 11, false);
	        camo = true;
            }
        }
    }
