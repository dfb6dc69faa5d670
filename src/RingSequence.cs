/*
 * Counts Finish-tagged colliders entering this trigger. At six it plays a one-time reveal: cam2
 * pans between the two points, the key and cloud appear with a light at the key, and then the main
 * camera returns.
 */
using UnityEngine;
using System.Collections;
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
// Only a count of exactly six starts it; the flag stops a restart on later frames.
if (ringCount == 6 && !ringFinishStarted)
	{
		ringFinishStarted = true;
		StartCoroutine(RingFinish());
	}
}

public virtual void OnTriggerEnter (Collider other){

if (other.tag == "Finish"){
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
	StartCoroutine(MoveCamera(cam2.transform , startPosition , endPosition, 4.0f ));
	// Five seconds outlasts the four-second pan, so the camera rests before the reveal.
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
	float rate = 1.0f / time;
	while ( i < 1.0f )
	{
		// With time 4 and 0.02 s frames, i grows 0.005 a frame. Vector3.Lerp clamps any overshoot
		// past 1, so the camera ends at endPosition.
		i += Time.deltaTime * rate;
		thisTransform.position = Vector3.Lerp ( startPosition , endPosition , i );
		yield return null;
	}
}
}
