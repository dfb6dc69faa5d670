/*
 * Spins the object about its local up axis at rotateSpeed degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class TornadoRingRotate : MonoBehaviour
{
    public float rotateSpeed= 200;

	public virtual void Update ()
    {
		transform.Rotate(Vector3.up * Time.deltaTime*rotateSpeed);
	}

    public virtual void Main ()
    {
	
	}
}
