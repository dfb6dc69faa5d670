using UnityEngine;

/// <summary>
/// The pause button, on the object tagged GameController: a click or the Pause/Resume action stops
/// time and the next one lets it run again. The death sequences disable it.
/// </summary>
public class ApplePauseButton : MonoBehaviour
{
	public virtual void OnClick ()
	{
		Time.timeScale = Time.timeScale == 0 ? 1 : 0;
	}

	/// <summary>
	/// Update still runs while timeScale is 0, so the key can resume the game.
	/// </summary>
	public virtual void Update ()
	{
		if (cInput.GetKeyDown("Pause/Resume"))
			OnClick();
	}
}
