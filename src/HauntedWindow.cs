/*
 * Holds references for a haunted window, such as two cameras, a glass-break clip and an explosion,
 * but has no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class HauntedWindow : MonoBehaviour
{
    public GameObject hauntedWindow;
    public Camera camera1;
    public Camera camera2;
    public AudioClip glassBreak;
    public Transform windowGlassExplosion;
    private GameObject animatedPrivalin;
    public Transform windowGlassPosition;
    public HauntedWindow()
    {
    }
}
