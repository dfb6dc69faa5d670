using System.Collections;
using UnityEngine;

public partial class BonusCrateSmash
{
	/// <summary>
	/// The reward for 25 smashed crates: the second camera shows the hidden jump pad appearing with
	/// a ding, then the first camera comes back.
	/// </summary>
	public virtual IEnumerator SpawnJumpPad()
	{
		this.cam1.enabled = false;
		this.cam2.enabled = true;
		yield return new WaitForSeconds(1f);
		// Update starts a run every frame until the first one clears canSpawnJumpPad below, so the
		// ding is kept to one play.
		if (this.canPlaySound)
		{
			this.audio.PlayOneShot(this.audioDing);
			this.canPlaySound = false;
		}
		this.jumpPad.SetActiveRecursively(true);
		yield return new WaitForSeconds(1f);
		this.cam2.enabled = false;
		this.cam1.enabled = true;
		this.canSpawnJumpPad = false;
	}
}
