using UnityEngine;

public class GameCenterStartup : MonoBehaviour
{
	void Awake ()
	{
		GameCenterBinding.isGameCenterAvailable();
	
		GameCenterBinding.authenticateLocalPlayer(); // users must be authenticated to earn achievements/get scores
	}
	
	
	void Start ()
	{
		// The profile photo is requested only after playerAuthenticated fires.
		GameCenterManager.playerAuthenticated += () =>
		{
			GameCenterBinding.loadProfilePhotoForLocalPlayer();
		};
	}
}
