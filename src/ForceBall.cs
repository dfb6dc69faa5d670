/*
 * Removes the ball 10 seconds after it is created or on its first collision; a collision also
 * spawns forceBlast at its position and plays forceExplode near the main camera.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ForceBall : MonoBehaviour
{
	public GameObject forceBlast;

	public AudioClip forceExplode;

	public virtual void Awake()
	{
		if ((gameObject != null))
		{
			Destroy(gameObject, 10);
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision != null)
		{
			Destroy(gameObject);
			Instantiate(forceBlast, transform.position, Quaternion.identity);
			AudioSource.PlayClipAtPoint(forceExplode, (Camera.main.transform.position + new Vector3(0, 0, 5)));
		}
	}

	public virtual void Main()
	{
	}
}
