using UnityEngine;

/// <summary>
/// The level's game manager, on the main camera (on controlUI in Level4.10). The life scripts call
/// SetGameOver once at the end of the death sequence to show the score; a finished Dash run calls
/// FoundMinis through SP.
/// </summary>
public class AppleGameManager : MonoBehaviour
{
	public static AppleGameManager SP;
	public GameObject gameOverUI;
	public bool gameOver;
	public int foundMinis;

	public virtual void Awake ()
	{
		SP = this;
	}

	public virtual void SetGameOver ()
	{
		gameOver = true;
		if (gameOverUI != null)
			NGUITools.SetActive(gameOverUI, true);
	}

	public virtual void FoundMinis ()
	{
		foundMinis++;
	}
}
