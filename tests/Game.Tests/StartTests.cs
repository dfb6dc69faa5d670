/*
 * Tests for the start-up components. Each test builds objects with Make, drives time, frames, keys
 * and touches through Host, then checks Application.loadedLevel, component fields, PlayerPrefs or
 * the calls recorded by GameCenterBinding. The cases cover the splash screen, the logo fade, input
 * bindings, Game Center sign-in and achievements, objects kept across level loads, the story
 * slides and wiping saved progress.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StartTests : GameTest
	{
		[Fact]
		public void J01_SplashHandsOverToScene2AfterThreeSeconds()
		{
			Make("Splash", g => g.AddComponent<FadeOutSplashScreen>());
			// 2.9 s and then 3.1 s in total sit just either side of the three-second hand-over, so
			// level 0 must still be loaded before it and level 2 after it.
			Host.GameSeconds(2.9f);
			Assert.Equal(0, Application.loadedLevel);
			Host.GameSeconds(0.2f);
			Assert.Equal(2, Application.loadedLevel);
		}

		[Fact]
		public void J01_SplashIsSkippedByAnyKey()
		{
			Make("Splash", g => g.AddComponent<FadeOutSplashScreen>());
			// One frame runs first so the component is live before the key is tapped.
			Host.Frame();
			Host.Tap(KeyCode.Return);
			Assert.Equal(2, Application.loadedLevel);
			// A Time.time under 0.1 s shows that the key caused the load, not the three-second
			// timer.
			Assert.True(Time.time < 0.1f);
		}

		[Fact]
		public void J01_LogoFadesToBlackFromSixSecondsThenLoadsScene2AtTen()
		{
			var fade = Make("Logo", g => { g.AddComponent<CameraFade>(); g.AddComponent<FadeOutIntro>(); }).GetComponent<CameraFade>();
			Host.GameSeconds(7.9f);
			// A linear fade from 6 s to 10 s gives an alpha of 1.9 / 4 ≈ 0.475 at 7.9 s, which
			// falls inside 0.4–0.6.
			Assert.InRange(fade.currentScreenOverlayColor.a, 0.4f, 0.6f);
			// At 9.95 s the level is still 0. At 10.05 s level 2 is loaded and the overlay is
			// fully opaque.
			Host.GameSeconds(2.05f);
			Assert.Equal(0, Application.loadedLevel);
			Host.GameSeconds(0.1f);
			Assert.Equal(2, Application.loadedLevel);
			Assert.Equal(1f, fade.currentScreenOverlayColor.a);
		}

		[Fact]
		public void J02_InputActionsAreBoundAtStart()
		{
			Make("Boot", g => g.AddComponent<InputStartup>());
			Host.Frame();
			Assert.Equal(9, cInput.actions.Count());
			Host.Press(KeyCode.RightArrow);
			Host.Frame();
			Assert.Equal(1f, cInput.GetAxisRaw("Horizontal"));
			Host.Release(KeyCode.RightArrow);
			Host.Press(KeyCode.LeftArrow);
			Host.Press(KeyCode.Space);
			Host.Frame();
			Assert.Equal(-1f, cInput.GetAxisRaw("Horizontal"));
			// GetButtonDown is true only on the frame the press lands. On the next frame only
			// GetButton stays true while Space is held.
			Assert.True(cInput.GetButtonDown("Jump"));
			Host.Frame();
			Assert.False(cInput.GetButtonDown("Jump"));
			Assert.True(cInput.GetButton("Jump"));
		}

		[Fact]
		public void J03_GameCenterSignsInAndReportsEachAchievementOnce()
		{
			// Nine progress keys are set, and the list below expects exactly nine achievements,
			// each reported at 100.
			foreach (var key in new[] { "Level11Unlocked", "Level31Unlocked", "Level41Unlocked", "GameBeat", "Bonus2Unlocked", "Bonus3Unlocked", "Bonus4Unlocked", "Bonus5Unlocked", "BonusBeat" })
				PlayerPrefs.SetInt(key, 1);
			var updates = Make("Boot", g => { g.AddComponent<GameCenterStartup>(); g.AddComponent<GameCenterUpdates>(); }).GetComponent<GameCenterUpdates>();
			// Sign-in happens as soon as the objects are made. The profile photo is requested only
			// once frames have run.
			Assert.Equal(1, GameCenterBinding.authenticateCalls);
			Assert.Equal(0, GameCenterBinding.profilePhotoCalls);
			Host.Frames(5);
			Assert.Equal(1, GameCenterBinding.profilePhotoCalls);
			var want = new[] { 1, 3, 4, 5 }.Select(i => "Boss" + i + "DefeatedMac").Concat(Enumerable.Range(1, 5).Select(i => "Bonus" + i + "Mac"));
			Assert.Equal(want, GameCenterBinding.achievements.Select(a => a.Key));
			Assert.All(GameCenterBinding.achievements, a => Assert.Equal(100f, a.Value));

			updates.canSeed = true;
			Host.Frames(2);
			updates.canSeedAll = true;
			PlayerPrefs.SetInt("Level21Unlocked", 1);
			Host.Frames(2);
			// Skip(9) yields exactly three new reports, so none of the first nine is sent again.
			// The seed flags and the new Level21Unlocked key add the reports in this order, and
			// both flags are cleared after reporting.
			Assert.Equal(new[] { "450seedsMac", "Boss2DefeatedMac", "500seedsMac" }, GameCenterBinding.achievements.Skip(9).Select(a => a.Key));
			Assert.False(updates.canSeed || updates.canSeedAll);
		}

		[Fact]
		public void J04_ObjectSurvivesLevelLoads()
		{
			var kept = Make("Boot", g => g.AddComponent<DontDestroyOnLoad>());
			var child = Make("Child", g => g.transform.parent = kept.transform);
			var other = Make("Other", g => { });
			Application.LoadLevel(4);
			Host.Frame();
			Assert.Equal(4, Application.loadedLevel);
			// Unity's overloaded == treats destroyed objects as null. The kept object and its
			// child survive the load, while the unmarked object is destroyed.
			Assert.True(kept != null && child != null);
			Assert.Same(kept, GameObject.Find("Boot"));
			Assert.True(other == null);
		}

		/// <summary>
		/// Builds an intro with five slides, eight labels and a music object whose clip is 90 s
		/// long.
		/// </summary>
		static IntroSlideManager Intro()
		{
			var music = Make("Music", g => g.AddComponent<AudioSource>().clip = new AudioClip { length = 90 });
			return Make("Intro", g =>
			{
				var intro = g.AddComponent<IntroSlideManager>();
				intro.slides = Enumerable.Range(0, 5).Select(i => new GameObject("Slide" + i)).ToArray();
				intro.label = Enumerable.Range(0, 8).Select(i => new GameObject("Label" + i)).ToArray();
				intro.audioController = music;
			}).GetComponent<IntroSlideManager>();
		}

		[Fact]
		public void J05_StorySlidesPlayThenLoadTheFirstLevel()
		{
			var intro = Intro();
			Host.Frame();
			Assert.True(intro.label[0].activeSelf);
			var music = intro.audioController.audio;
			// After the first frame only label 0 is shown, and the music is silent.
			Assert.False(intro.slides[0].activeSelf || intro.label[1].activeSelf || music.isPlaying);
			Host.GameSeconds(5f);
			Assert.True(music.isPlaying);
			Assert.True(intro.slides[0].activeSelf);
			// At 68.9 s level 0 is still loaded. At 69.1 s level 3 is loaded, and the music volume
			// is 0 to two decimals.
			Host.GameSeconds(63.9f);
			Assert.Equal(0, Application.loadedLevel);
			Host.GameSeconds(0.2f);
			Assert.Equal(3, Application.loadedLevel);
			Assert.Equal(0f, music.volume, 2);
		}

		[Fact]
		public void J05_StorySlidesAreSkippedByKeyOrTouch()
		{
			Intro();
			Host.Frame();
			Host.Tap(KeyCode.Space);
			Assert.Equal(3, Application.loadedLevel);

			// The second half repeats the check with a touch instead of a key.
			Host.Reset(null);
			Intro();
			Host.Frame();
			Host.Touch(new Vector2(10, 10));
			Host.Frame();
			Assert.Equal(3, Application.loadedLevel);
		}

		[Fact]
		public void J07_DeleteAllWipesSavedProgress()
		{
			PlayerPrefs.SetInt("Level2Unlocked", 1);
			PlayerPrefs.Save();
			Make("Wipe", g => g.AddComponent<DeleteAllPlayer>());
			Host.Frame();
			Assert.False(PlayerPrefs.HasKey("Level2Unlocked"));
			// The key stays absent after Host.Reset(prefs) as well.
			Host.Reset(prefs);
			Assert.False(PlayerPrefs.HasKey("Level2Unlocked"));
		}
	}
}
