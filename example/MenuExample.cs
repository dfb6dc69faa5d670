/*
 * Builds a menu scene, then clicks through it and prints, after each click, which tracked objects
 * turned on and which turned off. Every object made through Go is recorded in all, so Click can
 * snapshot each one's activeSelf, run one frame and report the difference. Panels that the menu
 * opens through NGUI's own buttons are shown directly by a callback instead of a click. The saved
 * progress comes from PlayerPrefs.txt, loaded before the scene is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// `dotnet run --project example -- menu`: the main menu with saved progress from PlayerPrefs.txt; clicks through its panels.
public static class MenuExample {
	/// <summary>
	/// Only objects made through Go are listed here, so only they appear in Click's report. Objects
	/// from Row or a plain new GameObject are never reported.
	/// </summary>
	static readonly List<GameObject> all = new List<GameObject>();

	/// <summary>
	/// Panels that start hidden pass active false, so showing them later counts as a change.
	/// </summary>
	static GameObject Go(string name, bool active = true) { var g = new GameObject(name); g.SetActive(active); all.Add(g); return g; }
	/// <summary>
	/// Makes n untracked objects numbered from 0, e.g. Row("Lock", 4) gives Lock0 to Lock3.
	/// </summary>
	static GameObject[] Row(string name, int n) { return Enumerable.Range(0, n).Select(i => new GameObject(name + i)).ToArray(); }

	/// <summary>Clicks the button (or shows the panel, as NGUI's own buttons do) and prints which panels appeared and went.</summary>
	static void Click(string what, GameObject button, Action show = null) {
		// The before-state is taken before the click, so a panel that flips twice within the frame
		// is not reported.
		var was = all.ToDictionary(g => g, g => g.activeSelf);
		if (show != null) show(); else Host.Click(button);
		Host.Frame();
		// The g check skips objects destroyed during the click. A name is listed only when its
		// state is now on and was not on before.
		Func<bool, string> changed = on => string.Join(" ", all.Where(g => g && g.activeSelf == on && was[g] != on).Select(g => g.name));
		Console.WriteLine("{0,-22} shows: {1}; hides: {2}", what, changed(true), changed(false));
	}

	public static void Run() {
		Host.Reset("PlayerPrefs.txt");
		all.Clear();
		// Registers scene 64 under the name Dash1, so LoadDashLevel1 has a level to load. Its
		// builder only makes a marker object.
		Host.Level(64, "Dash1", () => new GameObject("Dash level 1"));
		MenuButtonLock menu = null;
		GameObject howToPlay = null, credits = null, back = null, controls = null, howToDash = null, dash = null, mainMenu = null;
		// These locals are assigned inside the build callback and read once Build has returned.
		Host.Build(() => {
			new GameObject("Input").AddComponent<InputStartup>();
			new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
			menu = new GameObject("GameManager").AddComponent<MenuButtonLock>();
			menu.worldSelectUI = Go("WorldSelectUI", false); menu.hiddenWorld = Go("HiddenWorld", false); menu.storeUI = Go("StoreUI", false);
			menu.worlds = Enumerable.Range(1, 5).Select(i => Go("World" + i, false)).ToArray();
			menu.worldSelect = Row("WorldSelect", 5); menu.locks = Row("Lock", 4); menu.buttons = Row("LevelButton", 49);
			menu.leafs = Row("Leaf", 9); menu.babyGreens = Row("BabyGreen", 10); menu.yellowSeeds = Row("YellowSeed", 9);
			mainMenu = Go("MainMenu");
			var bg = Go("MainMenuBG");
			var p = (howToPlay = Go("HowToPlayButton")).AddComponent<HowToPlayButton>();
			p.mainMenu = mainMenu; p.mainMenuBG = bg; p.howToPlay = Go("HowToPlay", false);
			var c = (credits = Go("CreditsButton")).AddComponent<CreditsButton>();
			c.creditsUI = Go("Credits", false); c.menuButtons = Go("MenuButtons"); c.mainMenuBG = bg; c.appleAvengersLogo = Go("Logo");
			var b = (back = Go("ContinueMenu")).AddComponent<ContinueMenu>();
			b.bonusPurchasedUI = Go("BonusPurchased"); b.mainMenuButtons = c.menuButtons;
			(controls = Go("ControlsButton")).AddComponent<ControlsMenu>().pauseMenu = Go("PauseMenu");
			var d = (howToDash = Go("HowToDashButton")).AddComponent<HowToDash>();
			d.BG = Go("DashChooserBG"); d.dashBG = Go("HowToDashBG", false); d.dashLevel1 = Go("DashLevel1Button");
			d.dashLevel2 = Go("DashLevel2Button"); d.chooseDashLogo = Go("ChooseDashLogo"); d.gameManager = menu.gameObject;
			(dash = new GameObject("PlayDashButton")).transform.parent = d.dashBG.transform;
			var l = dash.AddComponent<LoadDashLevel1>();
			l.loadingScreen = Go("Loading", false); l.dashUI = Row("DashUI", 8); l.gameManager = menu.gameObject;
			l.howToDashButton = howToDash; l.woohoo = new AudioClip { name = "woohoo" };
		});
		Host.Frame();
		Console.WriteLine("saved progress from PlayerPrefs.txt: " + menu.seedCount + " seed(s)" + (PlayerPrefs.HasKey("GameBeat") ? ", game beaten" : ""));

		Click("How to play", howToPlay);
		Click("Credits", credits);
		Click("Continue menu", back);
		Click("Controls", controls);
		Console.WriteLine("  cInput's key menu showing: " + cInput.showingMenu);
		// World select has no button script here, so the panel is swapped in directly.
		Click("World select", null, () => { menu.worldSelectUI.SetActive(true); mainMenu.SetActive(false); });
		// World 1 is always listed. An active worldSelect[i] means world i+2 is open, e.g. an
		// active entry 0 prints 2.
		Console.WriteLine("  worlds open: 1 " + string.Join(" ", Enumerable.Range(0, 5).Where(i => menu.worldSelect[i].activeSelf).Select(i => i + 2)));
		for (int w = 0; w < 6; w++) {
			// Passes 0 to 4 show the five worlds, and pass 5 shows the hidden world.
			GameObject panel = w < 5 ? menu.worlds[w] : menu.hiddenWorld;
			// Finds the panel currently showing so it can be hidden first. On the first pass, no
			// world panel has been shown yet by these clicks.
			var open = menu.worlds.Append(menu.hiddenWorld).Append(menu.worldSelectUI).FirstOrDefault(g => g.activeSelf);
			Click(panel.name + " panel", null, () => { open.SetActive(false); panel.SetActive(true); });
			// Level buttons come nine to a world: world w uses buttons 9w to 9w+8, e.g. w = 2
			// gives 18 to 26. The hidden world uses buttons 45 to 48, which makes 49 in all. Level
			// 1 is always printed, and button i stands for level i+2.
			int first = w < 5 ? 9 * w : 45;
			var unlocked = Enumerable.Range(0, w < 5 ? 9 : 4).Where(i => menu.buttons[first + i].activeSelf);
			Console.WriteLine("  levels unlocked: " + string.Join(" ", new[] { 1 }.Concat(unlocked.Select(i => i + 2)))
				+ "; seeds shown: " + menu.yellowSeeds.Count(s => s.activeSelf));
		}
		Click("How to dash", howToDash);
		Console.WriteLine("  level lock script enabled: " + menu.enabled);
		Host.Click(dash);
		// The loading screen is checked right after the click and before any frame runs.
		Console.WriteLine("Play dash level 1      loading screen shown: " + GameObject.Find("Loading").activeSelf);
		// The scene change is read only after this further frame.
		Host.Frame();
		Console.WriteLine("  loaded scene " + Application.loadedLevel + " (" + Application.loadedLevelName + "), woohoo played " + AudioSource.playedAtPoint.Count + " time(s)");
	}
}
