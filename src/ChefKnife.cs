/*
 * On contact with the object tagged "Parent", this sends it `OnDeath`, then makes its own collider
 * solid for two seconds before it becomes a trigger again.
 */
using System.Collections;

[System.Serializable]
public class ChefKnife : UnityEngine.MonoBehaviour
{
	private UnityEngine.GameObject player;
	public ChefKnife() {
	}
	
	public virtual void Start()
	{
		this.player = UnityEngine.GameObject.FindWithTag("Parent");
	}
	
	public virtual IEnumerator OnTriggerEnter(UnityEngine.Collider other)
	{
		if (other.gameObject == this.player)
		{
			this.player.SendMessage("OnDeath", UnityEngine.SendMessageOptions.DontRequireReceiver);
			// While the collider is not a trigger, no new trigger entries are reported, so
			// `OnDeath` isn't resent during the wait.
			this.collider.isTrigger = false;
			yield return new UnityEngine.WaitForSeconds(2.0f);
			this.collider.isTrigger = true;
		}
		
	}
	
	public virtual void Main()
	{
	}
}
