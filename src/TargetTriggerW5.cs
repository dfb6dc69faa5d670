/*
 * When an object tagged camoMissile hits this object, the view switches to a second camera, which
 * glides between two points while platforms 1 through 8 appear one at a time. Start hides those
 * platforms and enables only the main camera. The collision coroutine later gives the view back to
 * the main camera and hides the platforms again in the same order. MoveCamera runs as its own
 * coroutine beside the reveal sequence. Element 0 of platform is never used, so the array needs at
 * least nine elements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TargetTriggerW5 : MonoBehaviour
{
	
	public UnityEngine.Camera mainCamera;
	public UnityEngine.Camera camera2;
	public UnityEngine.Transform cameraStartPoint;
	public UnityEngine.Transform cameraEndPoint;
	public GameObject[] platform;
	
	public virtual void Start()
	{
		mainCamera.enabled = true;
		camera2.enabled = false;
		// Indices 1 to 8 must be assigned, or Start throws.
		platform[1].SetActiveRecursively(false);
		platform[2].SetActiveRecursively(false);
		platform[3].SetActiveRecursively(false);
		platform[4].SetActiveRecursively(false);
		platform[5].SetActiveRecursively(false);
		platform[6].SetActiveRecursively(false);
		platform[7].SetActiveRecursively(false);
		platform[8].SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Unity runs this as a coroutine. The reveals take 7 × 0.3 = 2.1 s, and after 1.6 s more the
	/// main camera returns at about 3.7 s, just before the 4 s glide ends.
	/// </summary>
	public virtual IEnumerator OnCollisionEnter(Collision collision)
	{
		Vector3 startPosition = cameraStartPoint.transform.position;
		Vector3 endPosition = cameraEndPoint.transform.position;
		if (collision.gameObject.tag == "camoMissile")
		{
			mainCamera.enabled = false;
			camera2.enabled = true;
			// This is started separately, so the glide keeps going while this coroutine waits
			// between reveals.
			StartCoroutine_Auto(this.MoveCamera(camera2.transform, startPosition, endPosition, 4f));
			platform[1].SetActiveRecursively(true);
			yield return new WaitForSeconds(0.3f);
			platform[2].SetActiveRecursively(true);
			yield return new WaitForSeconds(0.3f);
			platform[3].SetActiveRecursively(true);
			yield return new WaitForSeconds(0.3f);
			platform[4].SetActiveRecursively(true);
			yield return new WaitForSeconds(0.3f);
			platform[5].SetActiveRecursively(true);
			yield return new WaitForSeconds(0.3f);
			platform[6].SetActiveRecursively(true);
			yield return new WaitForSeconds(0.3f);
			platform[7].SetActiveRecursively(true);
			yield return new WaitForSeconds(0.3f);
			platform[8].SetActiveRecursively(true);
			yield return new WaitForSeconds(1.6f);
			mainCamera.enabled = true;
			camera2.enabled = false;
			yield return new WaitForSeconds(5f);
			// After 5 s the second camera goes back to its start, so the next hit begins there.
			camera2.transform.position = startPosition;
			platform[1].SetActiveRecursively(false);
			yield return new WaitForSeconds(0.5f);
			platform[2].SetActiveRecursively(false);
			yield return new WaitForSeconds(0.5f);
			platform[3].SetActiveRecursively(false);
			yield return new WaitForSeconds(0.5f);
			platform[4].SetActiveRecursively(false);
			yield return new WaitForSeconds(0.5f);
			platform[5].SetActiveRecursively(false);
			yield return new WaitForSeconds(0.5f);
			platform[6].SetActiveRecursively(false);
			yield return new WaitForSeconds(0.5f);
			platform[7].SetActiveRecursively(false);
			yield return new WaitForSeconds(0.5f);
			platform[8].SetActiveRecursively(false);
		}
		else
		{
			yield break;
		}
	}
	
	public virtual IEnumerator MoveCamera(Transform thisTransform, Vector3 startPosition, Vector3 endPosition, float time)
	{
		float i = 0.0f;
		// For example, a time of 4 gives a rate of 0.25 per second, so i reaches 1 after about 4
		// seconds of frames.
		float rate = 1f/time;
		while (i < 1f)
		{
			i += (Time.deltaTime * rate);
			// On the last frame i can pass 1, and Lerp clamps it, so the camera stops exactly at
			// endPosition.
			thisTransform.position = Vector3.Lerp(startPosition, endPosition, i);
			yield return null;
		}
	}
	
	public virtual void Main() {}
	
}
