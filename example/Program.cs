// The start: does the host's part for the game's first scenes, as the engine would, and prints what happens.
// dotnet run --project example [skip | menu | tree | navmesh]
using System;
using System.Linq;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Kept so that each level load can report whether this object, which carries
	/// DontDestroyOnLoad, still exists.
	/// </summary>
	static GameObject boot;

	static void Main(string[] args)
	{
		// tree, menu and navmesh each run their own example and return. Any other argument, or
		// none, plays the game.
		string mode = args.Length > 0 ? args[0] : "";
		if (mode == "tree") { TreeExample.Run(); return; }
		if (mode == "menu") { MenuExample.Run(); return; }
		if (mode == "navmesh") { NavmeshExample.Run(); return; }
		// In skip mode, Space is tapped on every 25th frame; otherwise plain frames run.
		bool skip = mode == "skip";
		Host.Reset("PlayerPrefs.txt");

		// These builders run when the game loads levels 2 and 3.
		Host.Level(2, "Intro", () =>
		{
			var slides = Enumerable.Range(0, 5).Select(i => new GameObject("Slide" + i)).ToArray();
			var labels = Enumerable.Range(0, 8).Select(i => new GameObject("Label" + i)).ToArray();
			var music = new GameObject("AudioController");
			music.AddComponent<AudioSource>();
			var intro = new GameObject("IntroSlideManager").AddComponent<IntroSlideManager>();
			intro.slides = slides; intro.label = labels; intro.audioController = music;
		});
		Host.Level(3, "Level1", () => { new GameObject("Level 1"); Level1Props.Build(HeroExample.Build(), Say); });

		Host.Build(() =>
		{
			boot = new GameObject("Boot");
			boot.AddComponent<InputStartup>();
			boot.AddComponent<GameCenterStartup>();
			boot.AddComponent<DontDestroyOnLoad>();
			new GameObject("Splash").AddComponent<FadeOutSplashScreen>();
		});
		Say("boot scene built; Game Center asked to sign in " + GameCenterBinding.authenticateCalls + " time(s)");
		Host.Frame();
		Say("input actions bound: " + string.Join(", ", cInput.actions) + "; axes: " + string.Join(", ", cInput.axisNames));
		Say("Game Center: signed-in event handled, profile photo asked " + GameCenterBinding.profilePhotoCalls + " time(s)");

		int level = Application.loadedLevel;
		// The 120 real seconds cap ends the run even if level 3 is never loaded.
		while (Application.loadedLevel != 3 && Time.realtimeSinceStartup < 120)
		{
			if (skip && Time.frameCount % 25 == 0) Host.Tap(KeyCode.Space); else Host.Frame();
			// A line is printed only on frames where the loaded level changed.
			if (Application.loadedLevel == level) continue;
			level = Application.loadedLevel;
			Say("loaded level " + level + " (" + Application.loadedLevelName + "); boot object " + (boot ? "survived" : "is gone"));
		}
		Say("first level reached");
		// The hero is found by the Parent tag that HeroExample.Build gives it.
		HeroExample.Play(GameObject.FindWithTag("Parent"), Say);
	}

	/// <summary>
	/// Game time is padded to six characters with two decimals, e.g. "t=  1.50s".
	/// </summary>
	static void Say(string what) { Console.WriteLine("t={0,6:0.00}s  {1}", Time.time, what); }
}
