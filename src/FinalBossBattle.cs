/*
 * Runs the final boss intro. Start locks player control, switches to the second camera and pans it
 * between two markers over ten seconds through MoveCamera. It then switches back, starts the
 * Boss5UI and restores control, and a second later turns on both witches' movement scripts. While
 * canSpawn is true, Update calls Skeleton every frame, which keeps both movement scripts off even
 * after Start has enabled them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FinalBossBattle : MonoBehaviour {

	public GameObject kingWorm;
	public GameObject witch1;
	public GameObject witch2;
	public GameObject witchParent1;
	public GameObject witchParent2;
	public Camera camera1;
	public Camera camera2;
	public Transform introCameraStartPoint;
	public Transform introCameraEndPoint;
	public bool canSpawn = false;

	public virtual IEnumerator Start () {
		((RedController)GetComponent(typeof(RedController))).canControl = false;
		camera1.enabled = false;
		camera2.enabled = true;
		kingWorm.animation.wrapMode = WrapMode.Loop;
		witch1.animation.wrapMode = WrapMode.Loop;
		witch2.animation.wrapMode = WrapMode.Loop;
		witch1.animation.Play();
		witch2.animation.Play();
		((Witch1_Movement)witchParent1.GetComponent(typeof(Witch1_Movement))).enabled = false;
		((Witch2_Movement)witchParent2.GetComponent(typeof(Witch2_Movement))).enabled = false;
		Vector3 startPosition = introCameraStartPoint.position;
		Vector3 endPosition = introCameraEndPoint.position;
		// This runs as its own coroutine, so the ten-second wait below runs alongside it; passing
		// 10 makes the pan last exactly as long as that wait.
		StartCoroutine(MoveCamera(camera2.transform, startPosition, endPosition, 10));
		yield return new WaitForSeconds (10);
		((Boss5UI)GetComponent(typeof(Boss5UI))).startUI = true;
		camera1.enabled = true;
		camera2.enabled = false;
		((RedController)GetComponent(typeof(RedController))).canControl = true;
		// Player control returns one second before the witches start moving.
		yield return new WaitForSeconds (1);
		((Witch1_Movement)witchParent1.GetComponent(typeof(Witch1_Movement))).enabled = true;
		((Witch2_Movement)witchParent2.GetComponent(typeof(Witch2_Movement))).enabled = true;
	}

	public virtual void Update () {
		if (canSpawn) {
			Skeleton();
		}
	}

	public virtual void Skeleton () {
		((Witch1_Movement)witchParent1.GetComponent(typeof(Witch1_Movement))).enabled = false;
		((Witch2_Movement)witchParent2.GetComponent(typeof(Witch2_Movement))).enabled = false;
		
	}

	public virtual IEnumerator MoveCamera (Transform thisTransform, Vector3 startPosition, Vector3 endPosition, float time) {
		float i = 0.0f;
		// With time 10, rate is 0.1, so i gains a tenth of each frame's deltaTime and reaches 1
		// after about ten seconds. Lerp clamps i, so an overshoot on the last frame still lands
		// exactly on endPosition.
		float rate = 1.0f / time;
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp(startPosition, endPosition, i);
			yield return null;
		}
	}
}
