// Stand-in for the Game Center plug-in, a sign-in service that is not rebuilt: it keeps what it was asked and signs the player in a frame later.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameCenterBinding
{
	public static int authenticateCalls, profilePhotoCalls;
	/// <summary>Achievements reported, as (id, percent), in order.</summary>
	public static readonly List<KeyValuePair<string, float>> achievements = new List<KeyValuePair<string, float>>();
	/// <summary>Scores reported, as (leaderboard, score), in order.</summary>
	public static readonly List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();

	public static void Reset() { authenticateCalls = profilePhotoCalls = 0; achievements.Clear(); scores.Clear(); }
	public static bool isGameCenterAvailable() { return true; }
	public static void authenticateLocalPlayer()
	{
		authenticateCalls++;
		var go = new GameObject("GameCenterSignIn");
		UnityEngine.Object.DontDestroyOnLoad(go);
		go.AddComponent<GameCenterManager>();
	}
	public static void loadProfilePhotoForLocalPlayer() { profilePhotoCalls++; }
	public static void reportAchievement(string identifier, float percentComplete) { achievements.Add(new KeyValuePair<string, float>(identifier, percentComplete)); }
	public static void reportScore(long score, string leaderboardId) { scores.Add(new KeyValuePair<string, long>(leaderboardId, score)); }
}

/// <summary>Raises playerAuthenticated on the frame after authenticateLocalPlayer.</summary>
public class GameCenterManager : MonoBehaviour
{
	public static event Action playerAuthenticated;

	void Update()
	{
		if (playerAuthenticated != null) playerAuthenticated();
		Destroy(gameObject);
	}
}
