/*
 * Two coroutines for after a hit. HitByProjectile sends Life to this object's components, which is
 * no error if none has it, then turns layer 9–10 collisions back on after two scaled seconds.
 * HitByMissile does the same for layer 11 against layers 0 and 9.
 */
using System;

[System.Serializable]
public class AppleProjectile : UnityEngine.MonoBehaviour
{
    public virtual System.Collections.IEnumerator HitByProjectile()
    {
        this.SendMessage("Life", UnityEngine.SendMessageOptions.DontRequireReceiver);
        yield return new UnityEngine.WaitForSeconds(2);
        UnityEngine.Physics.IgnoreLayerCollision(9, 10, false);
    }
    
    public virtual System.Collections.IEnumerator HitByMissile()
    {
        yield return new UnityEngine.WaitForSeconds(2);
        UnityEngine.Physics.IgnoreLayerCollision(0, 11, false);
        UnityEngine.Physics.IgnoreLayerCollision(9, 11, false);
    }

    public virtual void Main()
    {
    }
}
