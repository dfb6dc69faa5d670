/*
 * Schedules its own destruction lengthOfLife seconds after Awake. Until then, a Parent-tagged
 * collider entering the trigger calls OnDeath on the PlatformerController of the Parent-tagged
 * object looked up in Awake.
 */
using System;

[System.Serializable]
public class AutoDestruct_Platformer : UnityEngine.MonoBehaviour
{
    public float lengthOfLife = 5;
    private UnityEngine.GameObject apple;
    
    public PlatformerController controller;
    
    public virtual void Awake()
    {
        this.apple = UnityEngine.GameObject.FindWithTag("Parent");
        this.controller = ((PlatformerController)(this.apple.GetComponent(typeof(PlatformerController))));
        UnityEngine.Object.Destroy(this.gameObject, lengthOfLife);
    }
    
    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.CompareTag("Parent"))
        {
            controller.OnDeath();
        }
    }
    
    public virtual void Main()
    {
    }
}
