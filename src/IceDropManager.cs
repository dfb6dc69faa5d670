/*
 * On the hero's CharacterController: an object tagged Danger that it bumps shakes for a second,
 * then falls under gravity and is switched off ten seconds later.
 */
using System.Collections;

using UnityEngine;

[System.Serializable]
public class IceDropManager : MonoBehaviour
{
    public IceDropManager()
    {
    }

    /// <summary>
    /// Repeated hits start overlapping runs.
    /// </summary>
    public virtual IEnumerator OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.gameObject.tag == "Danger")
        {
            ((IceShake)hit.gameObject.GetComponent(typeof(IceShake))).enabled = true;
            yield return new WaitForSeconds(1);
            hit.rigidbody.useGravity = true;
            ((IceShake)hit.gameObject.GetComponent(typeof(IceShake))).enabled = false;
            yield return new WaitForSeconds(10);
            hit.gameObject.SetActiveRecursively(false);
        }
    }
}
