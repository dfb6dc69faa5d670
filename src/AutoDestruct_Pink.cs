/*
 * Removes its object lengthOfLife seconds after Awake. When a Parent-tagged collider enters the
 * trigger first, it calls OnDeath on the PinkController that Awake found on the Parent-tagged
 * object.
 */
using System;

[System.Serializable]
public class AutoDestruct_Pink : UnityEngine.MonoBehaviour
{
    public float lengthOfLife = 5;
    private UnityEngine.GameObject apple;
    
    public PinkController pinkController;
    
    public virtual void Awake()
    {
        this.apple = UnityEngine.GameObject.FindWithTag("Parent");
        this.pinkController = ((PinkController)(this.apple.GetComponent(typeof(PinkController))));
        UnityEngine.Object.Destroy(this.gameObject, lengthOfLife);
    }
    
    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.CompareTag("Parent"))
        {
            pinkController.OnDeath();
        }
    }
    
    public virtual void Main()
    {
    }
}
