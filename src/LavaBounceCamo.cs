/*
 * Does the same as LavaBounce, but for objects carrying a CamoController: a "Parent" collider
 * entering the trigger gets the clip, a jump of jumpHeight, and OnDeath.
 */
using System;
using UnityEngine;

[Serializable]
public class LavaBounceCamo : MonoBehaviour
{
    public AudioClip appleScream;

    public float jumpHeight;

    public LavaBounceCamo()
    {
        // Default launch strength, which the Inspector can override.
        jumpHeight = 20;
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Parent") {
            AudioSource.PlayClipAtPoint(appleScream, Camera.main.transform.position + new Vector3(0, 0, 5));
            (((CamoController)col.GetComponent(typeof(CamoController)))).SuperJump(jumpHeight);
            // OnDeath is sent only after SuperJump has run.
            col.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void Main()
    {
    }
}
