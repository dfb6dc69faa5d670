/*
 * Destroys this object destroyTime seconds after Awake, 10 by default.
 */
using UnityEngine;

[System.Serializable]
public class DestroyCannonball : MonoBehaviour
{
	public float destroyTime = 10;

	public void Awake ()
	{
		Destroy (gameObject, destroyTime);
	}
}
