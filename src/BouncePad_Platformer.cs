/*
 * A bounce pad for colliders with a PlatformerController. It plays this object's AudioSource only
 * if one is attached, then calls SuperJump with jumpHeight.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class BouncePad_Platformer : MonoBehaviour
{

	public float jumpHeight;

	public BouncePad_Platformer()
	{
		this.jumpHeight = 5f;
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		PlatformerController bcontrol = (PlatformerController)col.GetComponent(typeof(PlatformerController));
		if (bcontrol != null)
		{
			if (this.audio != null)
			{
				this.audio.Play();
			}
			bcontrol.SuperJump(this.jumpHeight);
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
