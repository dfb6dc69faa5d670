using UnityEngine;

/// <summary>
/// Boss 4's helper worm. KingWormBattleManager clears checkCount and enables it in Phase2; it then
/// flies from check point to check point by rigidbody velocity, as KingFlightPath does, counting each
/// one reached. Past the last it sets the manager's popUpWormCheckPoint, and the manager's HitKing
/// disables it, stops it and makes it kinematic again.
/// </summary>
[System.Serializable]
public class PopUpWormBoss : MonoBehaviour
{
	public Transform[] checkPoint;
	public int checkCount;
	public float speed = 5.0f;
	public GameObject kingParent;

	public virtual void Update ()
	{
		if (checkCount < checkPoint.Length)
		{
			Vector3 moveDir = checkPoint[checkCount].position - transform.position;
			// A point counts as reached within one unit, as on the king's path.
			if (moveDir.magnitude < 1)
				checkCount += 1;
			else
				rigidbody.velocity = moveDir.normalized * speed;
		}
		else
			kingParent.GetComponent<KingWormBattleManager>().popUpWormCheckPoint = true;
	}
}
