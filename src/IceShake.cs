/*
 * Sways an object between two points around its start: 0.1 up and down when vertical, otherwise 4
 * either side in x.
 */
using UnityEngine;

[System.Serializable]
public class IceShake : MonoBehaviour
{
    public Vector3 targetA;
    public Vector3 targetB;
    public float platformMoveSpeed;
    public bool isVertical;
    public float platPos;
    public IceShake()
    {
        platformMoveSpeed = 0.1f;
        isVertical = true;
    }

    public virtual void Start()
    {
        gameObject.layer = 16;
        // Adding 0.01 to 0.2 to the base 0.1 gives each object 0.11 to 0.3 cycles a second.
        platformMoveSpeed += Random.Range(0.01f, 0.2f);
        targetA = transform.position;
        targetB = transform.position;
        if (isVertical)
        {
            targetA.y = transform.position.y + 0.1f;
            targetB.y = transform.position.y - 0.1f;
        }
        else
        {
            targetA.x = transform.position.x + 4;
            targetB.x = transform.position.x - 4;
        }
    }

    public virtual void FixedUpdate()
    {
        // A cosine from 1 down to 0 and back. At 1 the object is at targetA, at 0 at targetB, and
        // a speed of 0.25 gives a 4-second cycle.
        platPos = Mathf.Cos(Time.time * platformMoveSpeed * 2 * Mathf.PI) * 0.5f + 0.5f;
        transform.position = targetA * platPos + targetB * (1 - platPos);
        Vector3 pos = transform.position;
        // z is pinned to 0 after every step.
        pos.z = 0;
        transform.position = pos;
    }
}
