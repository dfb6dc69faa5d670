/*
 * Makes this collider a trigger while the Parent-tagged object is two or more units away along x,
 * and solid when it is closer.
 */
using UnityEngine;
[System.Serializable]

public class ReindeerDeathTrigger : MonoBehaviour 
{
	private GameObject player;
	public float distance;

	public virtual void Awake () 
	{
		player = GameObject.FindWithTag("Parent");
	}
	
	public virtual void Update () {

	distance = player.transform.position.x - transform.position.x;

		if (distance >= 2 || distance <= -2)
		{
		collider.isTrigger = true;
		}
		else 
		{
		collider.isTrigger = false;
		}
	}
}
