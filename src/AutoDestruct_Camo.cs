/*
 * Removes its object lengthOfLife seconds after Awake. If something tagged Parent enters its
 * trigger first, it calls OnDeath on the CamoController of the Parent-tagged object found in
 * Awake.
 */
using System;

[System.Serializable]
public class AutoDestruct_Camo : UnityEngine.MonoBehaviour
{
    public float lengthOfLife = 5;
    private UnityEngine.GameObject apple;
    
    public CamoController camoController;
    
    public virtual void Awake()
    {
        this.apple = UnityEngine.GameObject.FindWithTag("Parent");
        this.camoController = ((CamoController)(this.apple.GetComponent(typeof(CamoController))));
        UnityEngine.Object.Destroy(this.gameObject, lengthOfLife);
    }
    
    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.CompareTag("Parent"))
        {
            camoController.OnDeath();
        }
    }
    
    public virtual void Main()
    {
    }
}
