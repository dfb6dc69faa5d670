/*
 * Runs the level's opening: the player is hidden and frozen while a second camera glides between
 * two points, then it is shown again, the tutorial appears and control returns with time nearly
 * stopped. Awake finds the tagged objects and hides both UI panels before Start runs. Update keeps
 * the main music looping.
 */
using UnityEngine;
using System.Collections;

public class Level1GameIntro : MonoBehaviour {
	private GameObject apple;
	private GameObject redapple;
	public Camera camera1;
	public Camera camera2;
	public Transform introCameraStartPoint;
	public Transform introCameraEndPoint;
	public AudioClip mainAudio;
	public GameObject showTutorial;
	public GameObject howToPlayUI;

	public void Awake() {
		apple = GameObject.FindWithTag("Parent");
		redapple = GameObject.FindWithTag("Player");
		NGUITools.SetActive(showTutorial, false);
		NGUITools.SetActive(howToPlayUI, false);
	}

	public IEnumerator Start() {
		(apple.GetComponent(typeof(RedController)) as RedController).canControl = false;
		(apple.GetComponent(typeof(RedController)) as RedController).movement.gravity = 0.01f;
		Component[] renderers = apple.GetComponentsInChildren(typeof(Renderer));
		foreach (Renderer renderer in renderers)
			renderer.enabled = false;
		camera1.enabled = false;
		camera2.enabled = true;
		Vector3 startPosition = introCameraStartPoint.position;
		Vector3 endPosition = introCameraEndPoint.position;
		// With time 10 the glide takes ten seconds, matching the 8 + 2 second waits below before
		// the cameras switch back.
		StartCoroutine(MoveCamera(camera2.transform, startPosition, endPosition, 10));
		yield return new WaitForSeconds(8);
		foreach (Renderer renderer in renderers)
			renderer.enabled = true;
		(apple.GetComponent(typeof(RedController)) as RedController).movement.gravity = 60;
		yield return new WaitForSeconds(2);
		NGUITools.SetActive(showTutorial, true);
		camera1.enabled = true;
		camera2.enabled = false;
		(apple.GetComponent(typeof(RedController)) as RedController).canControl = true;
		// A timeScale of 0.0001 all but halts the game while the tutorial shows; raising the
		// RedIdle speed to 1 / 0.0001 = 10000 keeps that animation at normal pace.
		Time.timeScale = 0.0001f;
		redapple.animation["RedIdle"].speed = 1.0f / Time.timeScale;
	}

	public void Update() {
		// Once loop is set the clip keeps playing, so this block normally runs only on the first
		// frame.
		if (audio.isPlaying != true) {
			audio.clip = mainAudio;
			audio.Play();
			audio.loop = true;
			audio.volume = 0.2f;
			audio.panLevel = 0;
		}
	}

	public IEnumerator MoveCamera(Transform thisTransform, Vector3 startPosition, Vector3 endPosition, float time) {
		float i = 0.0f;
		// Example: time 10 gives a rate of 0.1, so i grows by 0.1 per scaled second and Lerp
		// reaches endPosition after about ten seconds.
		float rate = 1.0f / time;
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp(startPosition, endPosition, i);
			yield return null;
		}
	}
}
