using UnityEngine;

/// <summary>
/// On the main camera: follows its target in x and y, distance units in front of it along -z and
/// raised by the target's CameraTargetAttributes.heightOffset. Zoom scripts change distance.
/// </summary>
public class CameraScrolling : MonoBehaviour
{
	public Transform target;
	public float distance = 15.0f;

	public virtual void LateUpdate ()
	{
		CameraTargetAttributes attributes = target.GetComponent<CameraTargetAttributes>();
		float heightOffset = attributes != null ? attributes.heightOffset : 0;
		transform.position = target.position + new Vector3(0, heightOffset, -distance);
	}
}
