/*
 * Draws the Waypoint.tif gizmo icon at this object's position so the point shows in the editor's
 * Scene view.
 */
using System;

[System.Serializable]
public class AutoWayPoint : UnityEngine.MonoBehaviour
{
    public virtual void OnDrawGizmos()
    {
        UnityEngine.Gizmos.DrawIcon(this.transform.position, "Waypoint.tif");
    }

    public virtual void Main()
    {
    }
}
