/*
 * Destroys this object lifeTime seconds after Awake, 5 by default.
 */
using UnityEngine;

[System.Serializable]
public class DestroySandDust : MonoBehaviour
{
	public int lifeTime = 5;

	public void Awake ()
	{
		Destroy (gameObject, lifeTime);
	}
}
