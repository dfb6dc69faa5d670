/*
 * While the hero (tagged Parent) is inside this trigger, the main camera's CameraScrolling stands
 * 30 units back instead of 15. Leaving the trigger restores 15.
 */
using UnityEngine;

[System.Serializable]
public class IceBlockCameraSwitch : MonoBehaviour
{
    public IceBlockCameraSwitch()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Parent")
        {
            ((CameraScrolling)Camera.main.GetComponent(typeof(CameraScrolling))).distance = 30;
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.tag == "Parent")
        {
            ((CameraScrolling)Camera.main.GetComponent(typeof(CameraScrolling))).distance = 15;
        }
    }
}
