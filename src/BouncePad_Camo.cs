/*
 * A bounce pad for colliders with a CamoController. The sound plays through the AudioSource of the
 * "Parent" object found in Awake, followed by SuperJump and the MushroomBounce animation.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class BouncePad_Camo : MonoBehaviour
{

	public float jumpHeight;

	public AudioClip bounce;

	public GameObject apple;

	public BouncePad_Camo()
	{
		this.jumpHeight = 5f;
	}

	public virtual void Awake()
	{
		this.apple = GameObject.FindWithTag("Parent");
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		CamoController bcontrol = (CamoController)col.GetComponent(typeof(CamoController));
		if (bcontrol != null)
		{
			this.apple.audio.PlayOneShot(this.bounce);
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
