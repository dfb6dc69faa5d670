/*
 * Reacts to a collider tagged "Parent" entering this trigger: plays a clip near the camera,
 * launches its RedController by jumpHeight, then sends it OnDeath.
 */
using System;
using UnityEngine;

[Serializable]
public class LavaBounce : MonoBehaviour
{
    public AudioClip appleScream;

    public float jumpHeight;

    public LavaBounce()
    {
        jumpHeight = 20;
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Parent") {
            // The clip plays 5 units along world z from the main camera, not at the trigger.
            AudioSource.PlayClipAtPoint(appleScream, Camera.main.transform.position + new Vector3(0, 0, 5));
            (((RedController)col.GetComponent(typeof(RedController)))).SuperJump(jumpHeight);
            // DontRequireReceiver lets this go through silently when nothing handles OnDeath.
            col.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void Main()
    {
    }
}
