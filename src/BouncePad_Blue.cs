/*
 * A bounce pad that launches any collider carrying a BlueController. It plays a sound near the
 * main camera, calls SuperJump with jumpHeight and plays MushroomBounce.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class BouncePad_Blue : MonoBehaviour
{

	public float jumpHeight;

	public AudioClip bounce;

	public BouncePad_Blue()
	{
		this.jumpHeight = 10f;
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		BlueController bcontrol = (BlueController)col.GetComponent(typeof(BlueController));
		if (bcontrol != null)
		{
			AudioSource.PlayClipAtPoint(this.bounce, Camera.main.transform.position + new Vector3(0, 0, 5));
			bcontrol.SuperJump(this.jumpHeight);
			this.animation.Play("MushroomBounce");
		}
	}

	/// <summary>
	/// Reset runs in the editor when the component is added or reset. It makes the collider a
	/// trigger so OnTriggerEnter fires.
	/// </summary>
	public virtual void Reset()
	{
		if (this.collider == null)
		{
			this.gameObject.AddComponent(typeof(BoxCollider));
		}
		this.collider.isTrigger = true;
	}

}
