/*
 * Shows a smash counter as "n/25" on a UILabel and starts SpawnJumpPad while counter equals 25 and
 * canSpawnJumpPad is set. Start flags the StoneController on this object, hides the jump pad and
 * caches the label. Update starts a new DisplayCounter every frame, and each run rewrites the
 * label while canDisplay is still true. The first run clears the text after one second and turns
 * canDisplay off, and nothing shows again until canDisplay is set back to true.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public partial class BonusCrateSmash : MonoBehaviour
{

	public GameObject jumpPad;

	public int counter;

	public AudioClip audioDing;

	public bool canPlaySound;

	public GameObject counterText;

	public bool canDisplay;

	public Camera cam1;

	public Camera cam2;

	public bool canSpawnJumpPad;

	public UILabel counterTextVar;

	public BonusCrateSmash()
	{
		this.canPlaySound = true;
		this.canDisplay = true;
		this.canSpawnJumpPad = true;
	}

	public virtual void Start()
	{
		((StoneController)this.GetComponent(typeof(StoneController))).bonusCrateSmash = true;
		this.jumpPad.SetActiveRecursively(false);
		this.counterTextVar = (UILabel)this.counterText.GetComponent(typeof(UILabel));
	}

	public virtual void Update()
	{
		this.StartCoroutine(this.DisplayCounter());
		if (this.counter == 25 && this.canSpawnJumpPad)
		{
			this.StartCoroutine(this.SpawnJumpPad());
		}
	}

	public virtual IEnumerator DisplayCounter()
	{
		if (this.canDisplay)
		{
			int i = this.counter;
			// A counter of 0 clears the label at once. A counter above 25 or below 0 changes
			// nothing and leaves canDisplay true.
			if (i == 0)
			{
				this.counterTextVar.text = string.Empty;
				this.canDisplay = false;
			}
			else if (i >= 1 && i <= 25)
			{
				this.counterTextVar.text = i + "/25";
				yield return new WaitForSeconds(1f);
				this.counterTextVar.text = string.Empty;
				this.canDisplay = false;
			}
		}
	}

}
