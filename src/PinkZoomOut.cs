/*
 * Sets the CameraTargetAttributes heightOffset of any object tagged "Parent" to 8 when it enters
 * this trigger, and back to 0 when it leaves.
 */
using System;

[Serializable]
public class PinkZoomOut : UnityEngine.MonoBehaviour
{
	public PinkZoomOut()
	{
	}

	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (other.tag == "Parent")
		{
			((CameraTargetAttributes) other.GetComponent(typeof(CameraTargetAttributes))).heightOffset = 8f;
		}
	}

	public virtual void OnTriggerExit(UnityEngine.Collider other)
	{
		if (other.tag == "Parent")
		{
			((CameraTargetAttributes) other.GetComponent(typeof(CameraTargetAttributes))).heightOffset = 0;
		}
	}

	public virtual void Main()
	{
	}
}
