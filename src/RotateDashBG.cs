/*
 * Turns the object rotateSpeed degrees per frame about its own z axis.
 */
using UnityEngine;
[System.Serializable]

public class RotateDashBG : MonoBehaviour {

public float rotateSpeed = 10;

	public virtual void Update () {
		transform.Rotate(Vector3.back * rotateSpeed);
	}
}
