/*
 * Keeps a leaf animation looping, except while the "Parent"-tagged object is inside this trigger,
 * when the leaf is rewound and held still.
 */
using UnityEngine;
using System.Collections;

public class LeafSway : MonoBehaviour {
	private GameObject apple;
	public GameObject leaf;

	public void Start() {
		leaf.animation.wrapMode = WrapMode.Loop;
		apple = GameObject.FindWithTag("Parent");
	}

	public IEnumerator OnTriggerEnter(Collider other) {
		if (other.gameObject == apple) {
			leaf.animation.Rewind();
			// The wait defers Stop to a later frame, so the rewind takes effect before the
			// animation halts.
			yield return new WaitForSeconds(0.0001f);
			leaf.animation.Stop();
		}
	}

	public void OnTriggerExit(Collider other) {
		if (other.gameObject == apple)
			leaf.animation.Play();
	}
}
