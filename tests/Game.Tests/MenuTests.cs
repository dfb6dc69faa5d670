/*
 * Tests menu, tutorial, intro, ending and utility scripts by building the objects each script
 * expects with Make or Host.Build and stepping frames, game seconds, key taps or clicks. Go makes
 * named objects, optionally inactive, and Row makes numbered lists of them. Menu builds a
 * level-select manager with one panel active, Hero builds a small Red-hero scene and lets a
 * callback add the scripts under test, and Land moves the hero onto a platform through its spawn
 * point. Progress is set through PlayerPrefs keys between frames, and results are read from active
 * flags, time scale, log lines and GUI records.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MenuTests : GameTest
	{
		/// <summary>
		/// Applies the active flag at creation, so scripts see the object off from the start.
		/// </summary>
		static GameObject Go(string name, bool active = true) { var g = new GameObject(name); g.SetActive(active); return g; }
		/// <summary>
		/// Names carry a zero-based index: Row("Leaf", 9) gives Leaf0 to Leaf8.
		/// </summary>
		static GameObject[] Row(string name, int n) { return Enumerable.Range(0, n).Select(i => Go(name + i)).ToArray(); }

		/// <summary>The level-select game manager; panel 0-4 is a world's panel, 5 the hidden world, -1 the world-select screen.</summary>
		static MenuButtonLock Menu(int panel)
		{
			return Make("GameManager", g =>
			{
				var m = g.AddComponent<MenuButtonLock>();
				// Counts: 9 leaves, 49 buttons, 5 worlds, 4 locks, 5 world-select entries, 10 baby
				// greens and 9 yellow seeds.
				m.leafs = Row("Leaf", 9); m.buttons = Row("Button", 49); m.worlds = Row("World", 5); m.locks = Row("Lock", 4);
				m.worldSelect = Row("WorldSelect", 5); m.babyGreens = Row("BabyGreen", 10); m.yellowSeeds = Row("YellowSeed", 9);
				m.worldSelectUI = Go("WorldSelectUI"); m.storeUI = Go("Store"); m.hiddenWorld = Go("HiddenWorld");
				// Every world panel, the hidden world and the world-select screen start off, then
				// only the requested one is switched on: -1 is the world-select screen, 5 the
				// hidden world, any other value an index into worlds.
				foreach (var w in m.worlds.Append(m.hiddenWorld).Append(m.worldSelectUI)) w.SetActive(false);
				(panel < 0 ? m.worldSelectUI : panel == 5 ? m.hiddenWorld : m.worlds[panel]).SetActive(true);
			}).GetComponent<MenuButtonLock>();
		}

		static GameObject Box(string name, float x, bool trigger = false)
		{
			var box = Go(name).AddComponent<BoxCollider>();
			// Triggers are unit cubes at height 1; solid boxes are floors 4 wide with their top at
			// y 0, e.g. x 10 covers 8 to 12.
			box.transform.position = new Vector3(x, trigger ? 1 : -0.5f, 0);
			box.size = trigger ? Vector3.one : new Vector3(4, 1, 10);
			box.isTrigger = trigger;
			return box.gameObject;
		}

		/// <summary>The first level's red hero (tagged Parent, its Player child with the idle animation) at the spawn point on a floor, with the scene's other objects.</summary>
		static RedController Hero(System.Action<GameObject> scene)
		{
			return Make("Apple", apple =>
			{
				apple.tag = "Parent";
				Go("Input").AddComponent<InputStartup>();
				Box("Floor", 0);
				apple.AddComponent<AudioSource>();
				var spawn = Go("Spawn").transform;
				spawn.position = Vector3.up;
				// The spawn point is at (0, 1, 0), above the floor at x 0.
				apple.AddComponent<RedController>().spawnPoint = spawn;
				var player = Go("Player");
				player.tag = "Player";
				player.transform.parent = apple.transform;
				player.AddComponent<Animation>(); player.AddComponent<Renderer>();
				// The callback runs while the hero is being made, so the scripts it adds exist on
				// the first frame.
				scene(apple);
			}).GetComponent<RedController>();
		}

		/// <summary>Puts the hero down above the object at x, through its own spawn point.</summary>
		static void Land(RedController hero, float x) { hero.spawnPoint.position = new Vector3(x, 1, 0); hero.SpawnPoint(); Host.Frames(2); }

		[Fact]
		public void J12_TutorialPromptsFreezeTimeUntilContinued()
		{
			CollectFirstSeedUI tips = null;
			JumpPadUI pad = null;
			GameObject seedButton = null, jumpButton = null, dontShow = null;
			var hero = Hero(apple =>
			{
				tips = apple.AddComponent<CollectFirstSeedUI>();
				tips.goldenSeedUI = Go("GoldenSeedUI"); tips.pauseUI = Go("PauseUI"); tips.keyUI = Go("KeyUI");
				// Layout: golden seed trigger at x 0 over the spawn, pause platform at 10, key
				// floor at 20, jump pad at 30.
				tips.pausePlatform = Box("PausePlatform", 10);
				Box("Key", 20).tag = "Key";
				pad = apple.AddComponent<JumpPadUI>();
				pad.jumpUI = Go("JumpUI"); pad.jumpPad = Box("JumpPad", 30);
				Box("GoldenSeed", 0, true).tag = "seed";
				(seedButton = Go("SeedContinue")).AddComponent<GoldenSeedContinueButton>().goldenSeedMenu = tips.goldenSeedUI;
				Go("PauseContinue").AddComponent<GoldenSeedContinueButton>().goldenSeedMenu = tips.pauseUI;
				(jumpButton = Go("JumpContinue")).AddComponent<GoldenSeedContinueButton>().goldenSeedMenu = pad.jumpUI;
				(dontShow = Go("DontShowTutorials")).AddComponent<DontShowTutorials>().tutorialUI = tips.keyUI;
			});
			var idle = GameObject.FindWithTag("Player").animation["RedIdle"];
			Assert.False(tips.goldenSeedUI.activeSelf || tips.pauseUI.activeSelf || tips.keyUI.activeSelf || pad.jumpUI.activeSelf);
			// The first frame finds the seed under the hero, opens its prompt and freezes time.
			Host.Frame();
			Assert.Equal(0.0001f, Time.timeScale);
			Assert.True(tips.goldenSeedUI.activeSelf);
			// A raised idle speed shows that continuing resets it to 1.
			idle.speed = 10000;
			Host.Click(seedButton);
			Assert.Equal(1f, Time.timeScale);
			Assert.False(tips.goldenSeedUI.activeSelf);
			Assert.Equal(1f, idle.speed);

			Land(hero, 10);
			Assert.Equal(0.0001f, Time.timeScale);
			Assert.True(tips.pauseUI.activeSelf);
			// The pause prompt is closed with the space key rather than a button.
			Host.Tap(KeyCode.Space);
			Assert.Equal(1f, Time.timeScale);
			Assert.False(tips.pauseUI.activeSelf);
			// The jump pad prompt shows once; after it is continued, landing on the pause platform
			// and pad again opens nothing.
			Land(hero, 30);
			Assert.True(pad.jumpUI.activeSelf && Time.timeScale < 1);
			Host.Click(jumpButton);
			Land(hero, 10);
			Land(hero, 30);
			Assert.Equal(1f, Time.timeScale);

			Land(hero, 20);
			Assert.True(tips.keyUI.activeSelf && Time.timeScale < 1);
			// "Don't show" hides the key prompt, clears canDisplay and unfreezes, so landing on
			// the key floor again shows nothing.
			Host.Click(dontShow);
			Assert.False(tips.keyUI.activeSelf || tips.canDisplay);
			Assert.Equal(1f, Time.timeScale);
			Land(hero, 20);
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void J13_Level1FliesTheCameraOverThenShowsTheTutorial()
		{
			Level1GameIntro intro = null;
			var hero = Hero(apple =>
			{
				var g = Go("Intro");
				g.AddComponent<AudioSource>();
				intro = g.AddComponent<Level1GameIntro>();
				intro.camera1 = Go("Camera1").AddComponent<Camera>(); intro.camera2 = Go("Camera2").AddComponent<Camera>();
				intro.introCameraStartPoint = Go("IntroStart").transform; intro.introCameraEndPoint = Go("IntroEnd").transform;
				intro.introCameraEndPoint.position = new Vector3(100, 0, 0);
				intro.mainAudio = new AudioClip(); intro.showTutorial = Go("ShowTutorial"); intro.howToPlayUI = Go("HowToPlayUI");
			});
			var renderers = hero.GetComponentsInChildren<Renderer>();
			// On the first frame the intro hides the hero's renderers, removes control, sets
			// gravity to 0.01 and flies camera2 while mainAudio loops at volume 0.2.
			Host.Frame();
			Assert.False(hero.canControl);
			Assert.Equal(0.01f, hero.movement.gravity);
			Assert.All(renderers, r => Assert.False(r.enabled));
			Assert.True(intro.camera2.enabled && !intro.camera1.enabled);
			Assert.False(intro.showTutorial.activeSelf || intro.howToPlayUI.activeSelf);
			Assert.True(intro.audio.isPlaying && intro.audio.loop);
			Assert.Same(intro.mainAudio, intro.audio.clip);
			Assert.Equal(0.2f, intro.audio.volume);
			// About 5 game seconds in, camera2 is near the middle of its path to x 100.
			Host.GameSeconds(4.98f);
			Assert.InRange(intro.camera2.transform.position.x, 49, 51);
			// By about 8 seconds the hero is visible with gravity 60 but still without control;
			// two seconds later the tutorial shows, camera1 takes over, control returns and time
			// freezes with the idle clip at speed 10000.
			Host.GameSeconds(3.1f);
			Assert.All(renderers, r => Assert.True(r.enabled));
			Assert.Equal(60f, hero.movement.gravity);
			Assert.False(intro.showTutorial.activeSelf || hero.canControl);
			Host.GameSeconds(2);
			Assert.True(intro.showTutorial.activeSelf && intro.camera1.enabled && !intro.camera2.enabled && hero.canControl);
			Assert.Equal(0.0001f, Time.timeScale);
			Assert.Equal(10000f, GameObject.FindWithTag("Player").animation["RedIdle"].speed, 0);
		}

		[Theory, InlineData(true), InlineData(false)]
		public void J06_EndingShowsConstellationCompleteOnlyWithAll45Seeds(bool all)
		{
			// Sets seeds 1 to 45, skipping 17 when all is false.
			for (int i = 1; i <= 45; i++) if (all || i != 17) PlayerPrefs.SetInt("Seed" + i, 1);
			var end = Make("Ending", g =>
			{
				var s = g.AddComponent<EndingSlideManager>();
				s.slides = Row("Slide", 2); s.labels = Row("Label", 4); s.gameCompleteYes = Go("Yes"); s.gameCompleteNo = Go("No");
			}).GetComponent<EndingSlideManager>();
			Host.GameSeconds(3);
			Assert.True(end.labels[0].activeSelf && iTween.cameraFade == 0); // the first label is shown, not covered
			// Neither result panel is showing at 48.9 seconds; by 49.1 "yes" shows only with all
			// 45 seeds and "no" otherwise, and a second later level 0 is loaded.
			Host.GameSeconds(45.9f);
			Assert.False(end.gameCompleteYes.activeSelf || end.gameCompleteNo.activeSelf);
			Host.GameSeconds(0.2f);
			Assert.Equal(all, end.gameCompleteYes.activeSelf);
			Assert.Equal(!all, end.gameCompleteNo.activeSelf);
			Host.GameSeconds(1);
			Assert.Equal(0, Application.loadedLevel);
		}

		[Theory, InlineData(0), InlineData(1), InlineData(2), InlineData(3), InlineData(4), InlineData(5)]
		public void J08_WorldPanelShowsItsUnlockedLevelsAndSeeds(int panel)
		{
			var m = Menu(panel);
			// Leaves are switched off first, so leaf 0 being on after two frames comes from the
			// script.
			foreach (var leaf in m.leafs) leaf.SetActive(false);
			// First button of the panel: 9·panel, or 45 for the hidden world; panel 2 gives 18
			// and, below, the keys Level22Unlocked and Seed19.
			int b = panel == 5 ? 45 : 9 * panel;
			Host.Frames(2);
			Assert.True(m.leafs[0].activeSelf);
			Assert.False(m.babyGreens[0].activeSelf || m.buttons[b].activeSelf || m.yellowSeeds[0].activeSelf);
			// Unlocking the panel's second level and collecting its first seed turns leaf 0 off
			// and baby green 0, button b and yellow seed 0 on, while the next slot stays locked
			// with a seed count of 1.
			PlayerPrefs.SetInt(panel == 5 ? "Bonus2Unlocked" : "Level" + (10 * panel + 2) + "Unlocked", 1);
			PlayerPrefs.SetInt("Seed" + (panel == 5 ? 46 : 9 * panel + 1), 1);
			Host.Frame();
			Assert.False(m.leafs[0].activeSelf);
			Assert.True(m.babyGreens[0].activeSelf && m.buttons[b].activeSelf && m.yellowSeeds[0].activeSelf);
			Assert.True(m.leafs[1].activeSelf);
			Assert.False(m.babyGreens[1].activeSelf || m.buttons[b + 1].activeSelf || m.yellowSeeds[1].activeSelf);
			Assert.Equal(1, m.seedCount);
		}

		[Fact]
		public void J08_WorldSelectUnlocksWorldsAndTheBonusWorldAfterGameBeat()
		{
			// With all 45 seeds collected, seedBonus is set, but the bonus world stays closed
			// without GameBeat.
			for (int i = 1; i <= 45; i++) PlayerPrefs.SetInt("Seed" + i, 1);
			var m = Menu(-1);
			Host.Frames(3);
			Assert.False(m.worldSelect[0].activeSelf);
			Assert.True(m.locks[0].activeSelf);
			Assert.Equal(45, m.seedCount);
			Assert.True(m.seedBonus);
			Assert.False(m.canPlayBonus || m.worldSelect[4].activeSelf);

			// These keys open world 0 and move the lock to world 1, bring the seed count to 46 and
			// open the bonus world.
			foreach (var key in new[] { "Level11Unlocked", "GameBeat", "Seed46" }) PlayerPrefs.SetInt(key, 1);
			Host.Frame();
			Assert.True(m.worldSelect[0].activeSelf && m.locks[1].activeSelf);
			Assert.False(m.locks[0].activeSelf || m.worldSelect[1].activeSelf);
			Assert.Equal(46, m.seedCount);
			Assert.True(m.canPlayBonus && m.worldSelect[4].activeSelf);
			// Hiding the world-select screen hides the bonus entry, but canPlayBonus stays set.
			m.worldSelectUI.SetActive(false);
			Host.Frame();
			Assert.False(m.worldSelect[4].activeSelf);
			Assert.True(m.canPlayBonus);
		}

		[Fact]
		public void J09_MainMenuPanelButtons()
		{
			Make("Input", g => g.AddComponent<InputStartup>());
			var menu = Menu(-1);
			GameObject play = null, credits = null, cont = null, controls = null, dash = null, won = null;
			Host.Build(() =>
			{
				var p = (play = new GameObject("HowToPlay")).AddComponent<HowToPlayButton>();
				p.howToPlay = Go("HowToPlayUI", false); p.mainMenu = Go("MainMenu"); p.mainMenuBG = Go("MainMenuBG");
				var c = (credits = new GameObject("Credits")).AddComponent<CreditsButton>();
				c.creditsUI = Go("CreditsUI", false); c.menuButtons = Go("MenuButtons"); c.mainMenuBG = p.mainMenuBG; c.appleAvengersLogo = Go("Logo");
				var n = (cont = new GameObject("Continue")).AddComponent<ContinueMenu>();
				n.bonusPurchasedUI = Go("BonusPurchased"); n.mainMenuButtons = Go("MainMenuButtons", false);
				(controls = new GameObject("Controls")).AddComponent<ControlsMenu>().pauseMenu = Go("PauseMenu");
				var d = (dash = new GameObject("HowToDash")).AddComponent<HowToDash>();
				d.BG = Go("DashChooserBG"); d.dashBG = Go("DashBG", false); d.dashLevel1 = Go("Dash1"); d.dashLevel2 = Go("Dash2");
				d.chooseDashLogo = Go("ChooseDash"); d.gameManager = menu.gameObject;
				new GameObject("FullGameLabel").AddComponent<LabelFullGame>().gameMenuWonPanel = won = Go("WonPanel");
			});
			// On the first frame the won panel is hidden; space opens how-to-play the same way a
			// click does.
			Host.Frame();
			Assert.False(won.activeSelf);
			var how = play.GetComponent<HowToPlayButton>();
			Host.Tap(KeyCode.Space);
			Assert.True(how.howToPlay.activeSelf);
			Assert.False(how.mainMenu.activeSelf || how.mainMenuBG.activeSelf);
			how.howToPlay.SetActive(false); how.mainMenu.SetActive(true); how.mainMenuBG.SetActive(true);
			Host.Click(play);
			Assert.True(how.howToPlay.activeSelf && !how.mainMenu.activeSelf && !how.mainMenuBG.activeSelf);

			how.mainMenuBG.SetActive(true);
			Host.Click(credits);
			// GameObject.Find only returns active objects, so these lookups check which panels are
			// shown.
			Assert.True(GameObject.Find("CreditsUI"));
			Assert.False(GameObject.Find("MenuButtons") || GameObject.Find("Logo") || GameObject.Find("MainMenuBG"));
			Host.Click(cont);
			Assert.True(GameObject.Find("MainMenuButtons") && !GameObject.Find("BonusPurchased"));
			Host.Click(controls);
			// The controls button opens cInput's menu and hides the pause menu.
			Assert.True(cInput.showingMenu);
			Assert.False(GameObject.Find("PauseMenu"));
			// The dash button hides the chooser, its logos, both levels and itself, and disables
			// the level-select manager.
			Host.Click(dash);
			Assert.True(GameObject.Find("DashBG"));
			Assert.False(dash.activeSelf || GameObject.Find("DashChooserBG") || GameObject.Find("Dash1") || GameObject.Find("Dash2") || GameObject.Find("ChooseDash"));
			Assert.False(menu.enabled);
			// Re-showing the won panel is undone on the next frame.
			won.SetActive(true);
			Host.Frame();
			Assert.False(won.activeSelf);
		}

		[Fact]
		public void J10_DashButtonLoadsScene64Once()
		{
			var menu = Menu(-1);
			// Registers scene 64 as "Dash", building one marker object.
			Host.Level(64, "Dash", () => new GameObject("Dash level"));
			var dash = Make("DashLevel1", g =>
			{
				Go("Camera").AddComponent<Camera>().tag = "MainCamera";
				var s = g.AddComponent<LoadDashLevel1>();
				s.loadingScreen = Go("Loading", false); s.dashUI = Row("DashUI", 8); s.gameManager = menu.gameObject;
				s.howToDashButton = Go("HowToDash"); s.woohoo = new AudioClip();
			}).GetComponent<LoadDashLevel1>();
			Host.Frame();
			// Clicking twice must still play woohoo only once and load scene 64 on the next frame,
			// with the loading screen shown and the dash buttons and menu manager turned off.
			Host.Click(dash.gameObject);
			Host.Click(dash.gameObject);
			Assert.True(dash.loadingScreen.activeSelf);
			Assert.False(dash.dashUI.Any(d => d.activeSelf) || dash.howToDashButton.activeSelf || menu.enabled);
			Assert.Equal(new[] { dash.woohoo }, AudioSource.playedAtPoint);
			Host.Frame();
			Assert.Equal(64, Application.loadedLevel);
			Assert.True(GameObject.Find("Dash level"));
		}

		[Fact]
		public void J45_BackgroundTexturesScroll()
		{
			Renderer plain = null, horizontal = null, vertical = null;
			Host.Build(() =>
			{
				(plain = Go("Sky").AddComponent<Renderer>()).gameObject.AddComponent<ScrollingTexture>();
				(horizontal = Go("Clouds").AddComponent<Renderer>()).gameObject.AddComponent<ScrollingTextureHorizontal>();
				(vertical = Go("Water").AddComponent<Renderer>()).gameObject.AddComponent<ScrollingTextureVertical>();
			});
			// After ten frames the plain texture has offset x −0.5·time and y 0; the horizontal
			// one has y = 0.5 + time and the vertical one has x = 0.5 + time, e.g. time 0.2 gives
			// −0.1 and 0.7.
			Host.Frames(10);
			Assert.Equal(-Time.time * 0.5f, plain.material.mainTextureOffset.x, 4);
			Assert.Equal(0, plain.material.mainTextureOffset.y);
			var h = horizontal.material.GetTextureOffset("_MainTex");
			var v = vertical.material.GetTextureOffset("_MainTex");
			Assert.Equal(0.5f + Time.time, h.y, 4);
			Assert.Equal(0.5f + Time.time, v.x, 4);
			Assert.Equal(0, h.x + v.y);
		}

		[Fact]
		public void J46_CustomCursorShowsOnlyOutsidePlay()
		{
			var player = Make("Player", g => g.tag = "Player");
			var cursor = Make("Cursor", g => { g.AddComponent<CustomCursor>().myCursor = new Texture2D(); g.AddComponent<CursorEnable>(); }).GetComponent<CustomCursor>();
			// The mouse is at (100, 200).
			Host.Mouse(new Vector3(100, 200, 0), false);
			// While an active Player exists the cursor script is off and the system cursor shows.
			Host.Frame();
			Assert.False(cursor.enabled);
			Assert.True(Screen.showCursor);
			player.SetActive(false);
			Host.Frame();
			Assert.True(cursor.enabled);
			Assert.False(Screen.showCursor);
			// With no active player it draws the 64 by 64 texture at (x − 32, 768 − y − 32), so
			// (100, 200) gives (68, 536).
			Assert.Equal(new Rect(68, 768 - 200 - 32, 64, 64), GUI.lastRect);
			Assert.Same(cursor.myCursor, GUI.lastTexture);
			player.SetActive(true);
			// Frozen time with the player back turns the custom cursor off again.
			Time.timeScale = 0.0001f;
			Host.Frame();
			Assert.False(cursor.enabled);
			Assert.True(Screen.showCursor);
		}

		[Theory]
		[InlineData(1024, 768, new float[] { 20, 20, 100, 75, 138, 20, 100, 75, 150, 60, 258, 225 })]
		[InlineData(1536, 2048, new float[] { 40, 40, 200, 150, 275, 40, 200, 150, 150, 60, 258, 225 })]
		[InlineData(480, 320, new float[] { 25, 10, 65, 55, 110, 10, 65, 55, 1, 2, 3, 4 })]
		[InlineData(800, 600, new float[] { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 })]
		public void J47_TouchControlsAreSizedByScreen(int width, int height, float[] want)
		{
			// Each row sets the screen size and lists three rects (x, y, width, height) for the
			// left arrow, right arrow and joystick; all start at (1, 2, 3, 4), so 800×600 leaves
			// every rect unchanged, and 480×320 leaves only the joystick's.
			Host.Screen(width, height);
			var insets = new[] { typeof(ArrowLeftScale), typeof(ArrowScaleRight), typeof(ChangeJoystickSize) }.Select(type => Make(type.Name, g =>
			{
				g.AddComponent<GUITexture>().pixelInset = new Rect(1, 2, 3, 4);
				g.AddComponent(type);
			}).guiTexture.pixelInset).ToArray();
			for (int i = 0; i < 3; i++) Assert.Equal(new Rect(want[4 * i], want[4 * i + 1], want[4 * i + 2], want[4 * i + 3]), insets[i]);
		}

		[Fact]
		public void J48_FpsAndGuiSizeReadouts()
		{
			var fps = Make("FPS", g => { g.AddComponent<GUIText>(); g.AddComponent<FramesPerSecond>(); });
			Make("Button", g => { g.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 120, 80); g.AddComponent<GetScreenRect>(); });
			var bare = Make("NoText", g => g.AddComponent<FramesPerSecond>()).GetComponent<FramesPerSecond>();
			// The FPS text stays empty at 0.45 seconds and reads "50.00" at 0.55.
			Host.Seconds(0.45f);
			Assert.Equal("", fps.guiText.text);
			Host.Seconds(0.1f);
			Assert.Equal("50.00", fps.guiText.text);
			// The size readout logs the inset's width and height, and the FPS script without a
			// GUIText logs its complaint and disables itself.
			Assert.Equal(new[] { "This gui element is 120 pixel wide.", "This gui element is 80 pixel tall.", "FramesPerSecond needs a GUIText component!" }, Host.Log);
			Assert.False(bare.enabled);
		}

		[Theory, InlineData(false), InlineData(true)]
		public void J49_CombineChildrenMergesChildMeshesPerMaterial(bool twoMaterials)
		{
			Material red = new Material(), blue = new Material();
			// Four vertices split into two submeshes: triangle 0, 1, 2 and triangle 1, 3, 2.
			var quad = new Mesh { vertices = new[] { Vector3.zero, Vector3.up, Vector3.right, Vector3.one } };
			quad.subMeshCount = 2;
			quad.SetTriangles(new[] { 0, 1, 2 }, 0);
			quad.SetTriangles(new[] { 1, 3, 2 }, 1);
			Renderer[] parts = null;
			var root = Make("Level", g =>
			{
				// The root is moved and scaled, and the parts sit at local (1,0,0), (0,2,0) and
				// (5,5,5); the third is disabled, so it stays out of the merge.
				g.transform.position = new Vector3(10, 0, 0);
				g.transform.localScale = Vector3.one * 2;
				g.AddComponent<CombineChildren>();
				parts = new[] { new Vector3(1, 0, 0), new Vector3(0, 2, 0), new Vector3(5, 5, 5) }.Select((p, i) =>
				{
					var part = new GameObject("Part" + i);
					part.transform.parent = g.transform;
					part.transform.localPosition = p;
					part.AddComponent<MeshFilter>().sharedMesh = quad;
					var r = part.AddComponent<MeshRenderer>();
					r.sharedMaterials = i == 1 && twoMaterials ? new[] { red, blue } : new[] { red };
					return (Renderer)r;
				}).ToArray();
				parts[2].enabled = false;
			});
			Host.Frame();
			// After one frame every part renderer is off.
			Assert.All(parts, r => Assert.False(r.enabled));
			// With one material the merge lands on the root itself; with two, each material gets a
			// child named "Combined mesh".
			var merged = twoMaterials ? root.transform.Cast<Transform>().Where(t => t.name == "Combined mesh").Select(t => t.gameObject).ToArray() : new[] { root };
			Assert.Equal(twoMaterials ? 2 : 1, merged.Length);
			var redMesh = merged.Single(m => m.renderer.material == red).GetComponent<MeshFilter>().mesh;
			Assert.True(merged.All(m => m.renderer.enabled));
			var want = new[] { new Vector3(1, 0, 0), new Vector3(0, 2, 0) }.SelectMany(p => quad.vertices.Select(v => p + v)).ToArray();
			// The red mesh holds the two enabled parts' 4 vertices each, at part offset + vertex,
			// with no root move or scale applied.
			Assert.Equal(8, redMesh.vertices.Length);
			Assert.True(redMesh.vertices.Zip(want, (a, b) => (a - b).magnitude).All(d => d < 1e-4f));
			// Red keeps only each part's first-submesh triangle, the second shifted by 4 vertices;
			// blue holds part 1's second triangle, unshifted.
			Assert.Equal(new[] { 0, 1, 2, 4, 5, 6 }, redMesh.triangles);
			if (twoMaterials) Assert.Equal(new[] { 1, 3, 2 }, merged.Single(m => m.renderer.material == blue).GetComponent<MeshFilter>().mesh.triangles);
		}
	}
}
