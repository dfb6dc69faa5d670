/*
 * Holds cameras, a platform, an explosion and a sound, and only looks up the hero by its Parent
 * tag on Awake.
 */
using UnityEngine;

[System.Serializable]
public class IceBlockDrop : MonoBehaviour
{
    public Camera camera1;
    public Camera camera3;
    public GameObject platform;
    public Transform explosion;
    public AudioClip bling;
    private GameObject apple;
    public IceBlockDrop()
    {
    }

    public virtual void Awake()
    {
        apple = GameObject.FindWithTag("Parent");
    }
}
