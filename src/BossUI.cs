using UnityEngine;

/// <summary>
/// A boss fight's two pop-ups on the hero (tagged Parent), BossNUI being the one for boss N. The boss
/// manager sets startUI when its intro ends and pauseEnd when the boss is beaten; the pop-ups'
/// Continue buttons set canFight (ContinueButtonN) and unPause (ContinueEndButtonN). As the game's
/// other pop-ups (CollectFirstSeedUI, JumpPadUI), play is frozen while one shows and runs again when
/// it is dismissed. The flags stay set, so a pop-up shows only once.
/// </summary>
public class BossUI : MonoBehaviour
{
	public GameObject startBossUI;
	public GameObject endBossUI;
	public bool startUI;
	public bool canFight;
	public bool pauseEnd;
	public bool unPause;

	public virtual void Awake ()
	{
		NGUITools.SetActive(startBossUI, false);
		NGUITools.SetActive(endBossUI, false);
	}

	public virtual void Update ()
	{
		PopUp(startBossUI, startUI && !canFight);
		PopUp(endBossUI, pauseEnd && !unPause);
	}

	void PopUp (GameObject popUp, bool show)
	{
		if (popUp.active == show)
			return;
		NGUITools.SetActive(popUp, show);
		// Near-zero rather than zero, as the other pop-ups.
		Time.timeScale = show ? 0.0001f : 1;
	}
}
