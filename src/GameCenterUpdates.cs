/*
 * Polls saved progress every frame and reports each Game Center achievement at most once per
 * component instance. Boss and bonus achievements fire when their PlayerPrefs key exists, and each
 * is guarded by a private flag that is cleared after the first report. The two seed achievements
 * are triggered instead by setting the public flags, which are reset once reported.
 */
using UnityEngine;

public class GameCenterUpdates : MonoBehaviour {

	/// <summary>
	/// Set true to report the 450-seed achievement on the next frame; it is reset to false once
	/// sent.
	/// </summary>
	public bool canSeed;
	public bool canSeedAll;

	/// <summary>
	/// These guards start true, so a new instance reports achievements that are already earned once
	/// more.
	/// </summary>
	private bool canReportA1 = true;
	private bool canReportA2 = true;
	private bool canReportA3 = true;
	private bool canReportA4 = true;
	private bool canReportA5 = true;
	private bool canReportB1 = true;
	private bool canReportB2 = true;
	private bool canReportB3 = true;
	private bool canReportB4 = true;
	private bool canReportB5 = true;
	// Update is called once per frame
	void Update () {
		if (PlayerPrefs.HasKey("Level11Unlocked") && canReportA1) {
			Debug.Log ("sending Boss1 achievement");
			// Reported with 100, full progress, as soon as the Level11Unlocked key exists.
			GameCenterBinding.reportAchievement("Boss1DefeatedMac", 100);
			canReportA1 = false;
		}

		if (PlayerPrefs.HasKey("Level21Unlocked") && canReportA2) {
			Debug.Log ("sending Boss2 achievement");
			GameCenterBinding.reportAchievement("Boss2DefeatedMac", 100);
			canReportA2 = false;
		}

		if (PlayerPrefs.HasKey("Level31Unlocked") && canReportA3) {
			Debug.Log ("sending Boss3 achievement");
			GameCenterBinding.reportAchievement("Boss3DefeatedMac", 100);
			canReportA3 = false;
		}
		
		if (PlayerPrefs.HasKey("Level41Unlocked") && canReportA4) {
			Debug.Log ("sending Boss4 achievement");
			GameCenterBinding.reportAchievement("Boss4DefeatedMac", 100);
			canReportA4 = false;
		}
		
		// The fifth boss is keyed to GameBeat rather than to an unlock key.
		if (PlayerPrefs.HasKey("GameBeat") && canReportA5) {
			Debug.Log ("sending Boss5 achievement");
			GameCenterBinding.reportAchievement("Boss5DefeatedMac", 100);
			canReportA5 = false;
		}
		
		if (canSeed) {
			Debug.Log ("sending 450 seed achievement");
			GameCenterBinding.reportAchievement("450seedsMac", 100);
			canSeed = false;
		}

		if (canSeedAll) {
			Debug.Log ("sending 500 seed achievement");
			GameCenterBinding.reportAchievement("500seedsMac", 100);
			canSeedAll = false;
		}
		
		// Bonus achievement N is keyed to Bonus(N+1)Unlocked, so Bonus1 is keyed to
		// Bonus2Unlocked, and BonusBeat stands for the fifth.
		if (PlayerPrefs.HasKey("Bonus2Unlocked") && canReportB1) {
			Debug.Log ("sending Bonus1 achievement");
			GameCenterBinding.reportAchievement("Bonus1Mac", 100);
			canReportB1 = false;
		}
		
		if (PlayerPrefs.HasKey("Bonus3Unlocked") && canReportB2) {
			Debug.Log ("sending Bonus2 achievement");
			GameCenterBinding.reportAchievement("Bonus2Mac", 100);
			canReportB2 = false;
		}
		
		if (PlayerPrefs.HasKey("Bonus4Unlocked") && canReportB3) {
			Debug.Log ("sending Bonus3 achievement");
			GameCenterBinding.reportAchievement("Bonus3Mac", 100);
			canReportB3 = false;
		}
		
		if (PlayerPrefs.HasKey("Bonus5Unlocked") && canReportB4) {
			Debug.Log ("sending Bonus4 achievement");
			GameCenterBinding.reportAchievement("Bonus4Mac", 100);
			canReportB4 = false;
		}
		
		if (PlayerPrefs.HasKey("BonusBeat") && canReportB5) {
			Debug.Log ("sending Bonus5 achievement");
			GameCenterBinding.reportAchievement("Bonus5Mac", 100);
			canReportB5 = false;
		}

	}
}
