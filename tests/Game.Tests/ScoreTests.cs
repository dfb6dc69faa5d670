/*
 * Each test registers a scene builder for a build index, loads that level and runs one frame, then
 * drives the hero with arrow keys, mouse taps and the host clock. The stopwatch tests check how
 * Timer_Score keeps the best time in PlayerPrefs and reports it to GameCenterBinding.scores. The
 * Dash tests check the countdown, score labels and high score for the plain and Privalin variants.
 * The Super Privalin test finds its taps on screen with OnScreen. PlayerPrefs,
 * GameCenterBinding.scores and Time.timeScale are read across levels, so tests that load a level
 * several times see what earlier runs stored.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ScoreTests : GameTest
	{
		/// <summary>Loads the level of that build index, built as the given scene, and returns its hero.</summary>
		static GameObject Level(int index, Func<GameObject> build)
		{
			// hero is set only inside the builder callback, so it stays null unless loading the
			// level runs that callback.
			GameObject hero = null;
			Host.Level(index, "Level" + index, () => hero = build());
			Application.LoadLevel(index);
			Host.Frame();
			return hero;
		}
		static GameObject Label(string name) { var go = Kit.Blank(name); go.AddComponent<UILabel>(); return go; }
		/// <summary>The red hero with the stopwatch (and the given scripts), the finish 3 units to its right and a platform 3 to its left.</summary>
		static GameObject Timed(params Type[] scripts)
		{
			// Timer_Score always comes first, and any extra scripts follow it.
			var hero = Kit.Hero(0, new[] { typeof(Timer_Score) }.Concat(scripts).ToArray());
			Kit.Blank("Finish", "Finish", new Vector3(3, 1, 0), 1);
			Kit.Blank("Platform", at: new Vector3(-3, 1, 0), box: 1);
			var timer = hero.GetComponent<Timer_Score>();
			// The stopwatch gets a real label so its text can be read, and the results panel
			// starts hidden so a test can see it turn on.
			timer.timeGUI = Label("TimeGUI");
			timer.timerUI.SetActive(false);
			return hero;
		}
		/// <summary>Holds the arrow key until the stopwatch changes (the hero has walked into the box on that side).</summary>
		static void Walk(Timer_Score timer, KeyCode key)
		{
			// The loop stops when canCount flips either way: off at the finish, or on at the
			// platform. The cap of 100 frames keeps a missed box from hanging the test.
			bool counting = timer.canCount;
			Host.Press(key);
			for (int i = 0; i < 100 && timer.canCount == counting; i++) Host.Frame();
			Host.Release(key);
		}
		static void Run(GameObject hero, float seconds)
		{
			Host.GameSeconds(seconds);
			Walk(hero.GetComponent<Timer_Score>(), KeyCode.RightArrow);
		}

		[Fact]
		public void J33_StopwatchKeepsTheBestTimeAndReportsIt()
		{
			var hero = Level(4, () => Timed());
			var timer = hero.GetComponent<Timer_Score>();
			// Five seconds of game time shows as "00:05", minutes then seconds.
			Host.GameSeconds(5);
			Assert.Equal("00:05", timer.timeGUI.GetComponent<UILabel>().text);
			Walk(timer, KeyCode.RightArrow);
			// Reaching the finish hides the time label and stops the count.
			Assert.False(timer.timeGUI.active || timer.canCount);
			Assert.Equal(timer.endTime, PlayerPrefs.GetFloat("Time2"));
			// The reported score is endTime cast to long, which truncates it; for example, 5.3
			// seconds would be sent as 5.
			Assert.Equal(new[] { ("Level1.2Mac", (long)timer.endTime) }, GameCenterBinding.scores.Select(p => (p.Key, p.Value)));
			// The results panel appears between 3.9 and 4.1 seconds after the finish.
			Host.GameSeconds(3.9f);
			Assert.False(timer.timerUI.active);
			Host.GameSeconds(0.2f);
			Assert.True(timer.timerUI.active);
			float best = timer.endTime;

			// A slower run of 7 seconds leaves the stored best and the single report alone. A
			// faster run of 3 seconds replaces the best and adds a second report.
			hero = Level(4, () => Timed());
			Run(hero, 7);
			Assert.Equal(best, PlayerPrefs.GetFloat("Time2"));
			Assert.Single(GameCenterBinding.scores);
			Host.GameSeconds(4.1f);
			Assert.True(hero.GetComponent<Timer_Score>().timerUI.active); // a slower run still gets the results panel
			hero = Level(4, () => Timed());
			Run(hero, 3);
			Assert.Equal(hero.GetComponent<Timer_Score>().endTime, PlayerPrefs.GetFloat("Time2"));
			Assert.Equal(2, GameCenterBinding.scores.Count);
			Host.GameSeconds(4.1f);
			Assert.True(hero.GetComponent<Timer_Score>().timerUI.active);
		}

		[Fact]
		public void J33_AFinishOfTwoBlocksKeepsTheFirstTime()
		{
			// A second Finish at x 3.5 overlaps the first, so the hero touches two finishes. Only
			// the first touch may set endTime and report a score.
			var timer = Level(4, () => { var hero = Timed(); Kit.Blank("Finish", "Finish", new Vector3(3.5f, 1, 0), 1); return hero; }).GetComponent<Timer_Score>();
			Host.GameSeconds(1);
			Host.Press(KeyCode.RightArrow);
			Host.GameSeconds(2);
			// The hero waits 1 second before walking, so the finish time must be over 1.
			Assert.True(timer.endTime > 1);
			Assert.Equal(timer.endTime, PlayerPrefs.GetFloat("Time2"));
			Assert.Single(GameCenterBinding.scores);
		}

		[Fact]
		public void J33_StopwatchKeepsTimeAtAHighFrameRate()
		{
			var timer = Level(4, () => Timed()).GetComponent<Timer_Score>();
			float start = timer.timer;
			// At 0.004 seconds a frame, 5 seconds takes 1250 frames, and the stopwatch must still
			// add up to 5 within one decimal.
			Host.FrameTime = 0.004f;
			Host.GameSeconds(5);
			Assert.Equal(start + 5, timer.timer, 1);
		}

		[Fact]
		public void J33_TimedInstructionsHoldTheStopwatchUntilThePlatform()
		{
			var hero = Level(5, () => Timed(typeof(TimedInstructions)));
			var timer = hero.GetComponent<Timer_Score>();
			hero.GetComponent<TimedInstructions>().platform = GameObject.Find("Platform");
			Host.GameSeconds(2);
			// While the hero has not reached the platform, TimedInstructions keeps the stopwatch
			// at 0 and its panel hidden.
			Assert.Equal(0, timer.timer);
			Assert.False(hero.GetComponent<TimedInstructions>().timedInstructionsUI.active);
			Walk(timer, KeyCode.LeftArrow);
			Assert.True(timer.canCount && hero.GetComponent<TimedInstructions>().timedInstructionsUI.active);
			Assert.Equal(0.0001f, Time.timeScale);
		}
		/// <summary>
		/// These are the component sets for the plain Dash hero and the Privalin hero.
		/// </summary>
		static readonly Type[] Dash = { typeof(DashController_Lightning), typeof(AppleLife_Dash), typeof(Dash_EnemyDestroyPlayer), typeof(DashAnimation), typeof(DashScore) };
		static readonly Type[] DashVampire = { typeof(DashVampireController), typeof(AppleLife_DashVampire), typeof(Dash_EnemyDestroyPlayer_Vampire), typeof(DashVampireAnimation), typeof(DashScore_Privalin), typeof(SuperPrivalinKill) };

		/// <summary>A Dash level (scene 64, or 65 for Privalin): the hero with its score labels, and the given course or two seeds and the finish ahead.</summary>
		static GameObject DashLevel(bool privalin, Action build = null)
		{
			return Level(privalin ? 65 : 64, () =>
			{
				var hero = Kit.Hero(0, privalin ? DashVampire : Dash);
				// The score is dynamic because the two score types share these field names but are
				// fetched by type name.
				dynamic score = hero.GetComponent(privalin ? "DashScore_Privalin" : "DashScore");
				score.scoreLabel = Label("ScoreLabel"); score.scoreGUI = Label("ScoreGUI"); score.highScoreGUI = Label("HighScoreGUI");
				(build ?? (() =>
				{
					// These are the default course, used only when no build is given: a seed at x
					// 4, a special seed at x 8 and a finish trigger at x 30.
					Kit.Blank("Seed", at: new Vector3(4, 1, 0), box: 1, trigger: true).Add<SeedDash>();
					Kit.Blank("SpecialSeed", at: new Vector3(8, 1, 0), box: 1, trigger: true).Add<SeedDash_Special>();
					Kit.Blank("Finish", "Finish", new Vector3(30, 1, 0), 1, true);
				}))();
				return hero;
			});
		}

		[Theory, InlineData(false), InlineData(true)]
		public void J34_DashRunCountsDownScoresAndKeepsTheHighScore(bool privalin)
		{
			var hero = DashLevel(privalin);
			dynamic score = hero.GetComponent(privalin ? "DashScore_Privalin" : "DashScore");
			UILabel label = score.scoreLabel.GetComponent<UILabel>();
			// The countdown holds timeScale at 0.0001 with the music off until somewhere between
			// 3.9 and 4.1 seconds, then restores 1 and starts the music.
			Host.Seconds(3.9f);
			Assert.Equal(0.0001f, Time.timeScale);
			Assert.False(score.gameMusic.active);
			Host.Seconds(0.2f);
			Assert.Equal(1f, Time.timeScale);
			Assert.True(score.gameMusic.active);
			// Collecting the seed brings the score to 10, and the special seed adds 50 to reach
			// 60.
			for (int i = 0; i < 200 && label.text != "10"; i++) Host.Frame();
			Assert.Equal("10", label.text);
			for (int i = 0; i < 200 && label.text != "60"; i++) Host.Frame();
			Assert.Equal("60", label.text);
			Assert.True(score.pow50.active);
			// The pow50 badge is gone within 1.05 seconds of game time.
			Host.GameSeconds(1.05f);
			Assert.False(score.pow50.active);
			// Setting canAddKill adds 100 in a single frame, taking 60 to 160 and showing pow100.
			score.canAddKill = true;
			Host.Frame();
			Assert.Equal("160", label.text);
			Assert.True(score.pow100.active);
			for (int i = 0; i < 500 && !score.finishGUI.active; i++) Host.Frame();
			Host.GameSeconds(6.1f);
			// The finished run totals 410 for Dash and 660 for Privalin.
			int total = privalin ? 660 : 410;
			Assert.Equal("" + total, label.text);
			Assert.Equal(1, AppleGameManager.SP.foundMinis);
			Assert.Equal(total, PlayerPrefs.GetInt(privalin ? "Score2" : "Score1"));
			Assert.Equal("Last Run: " + total, score.scoreGUI.GetComponent<UILabel>().text);
			Assert.Equal("High Score: " + total, score.highScoreGUI.GetComponent<UILabel>().text);
			// Only Privalin reports to Game Center, under "PrivalinDash"; plain Dash reports
			// nothing.
			Assert.Equal(privalin ? new[] { ("PrivalinDash", (long)total) } : new (string, long)[0], GameCenterBinding.scores.Select(p => (p.Key, p.Value)));
		}
		[Theory, InlineData(false), InlineData(true)]
		public void J34_ALowerRunKeepsTheStoredHighScore(bool privalin)
		{
			// Without the kill, the totals are 100 lower: 310 and 560. The stored score is set one
			// above that, so this run cannot beat it.
			int total = privalin ? 560 : 310;
			string key = privalin ? "Score2" : "Score1";
			PlayerPrefs.SetInt(key, total + 1);
			dynamic score = DashLevel(privalin).GetComponent(privalin ? "DashScore_Privalin" : "DashScore");
			Host.Seconds(4.1f);
			for (int i = 0; i < 1000 && !score.finishGUI.active; i++) Host.Frame();
			Host.GameSeconds(6.1f);
			Assert.Equal("Last Run: " + total, score.scoreGUI.GetComponent<UILabel>().text);
			Assert.Equal("High Score: " + (total + 1), score.highScoreGUI.GetComponent<UILabel>().text);
			Assert.Equal(total + 1, PlayerPrefs.GetInt(key));
			Assert.Empty(GameCenterBinding.scores);
		}

		/// <summary>Where the point shows on the screen of the main camera, looking along +z as CameraScrolling holds it.</summary>
		static Vector3 OnScreen(Vector3 point)
		{
			var cam = Camera.main;
			// This is a pinhole projection with the camera facing +z. For a 60 degree view, t is
			// about 0.577; on an 800x600 screen, d = (1, 0, 10) lands at x = (0.1 / 0.770 + 1) *
			// 400, about 452.
			Vector3 d = point - cam.transform.position;
			float t = Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
			return new Vector3((d.x / d.z / (t * aspect) + 1) * Screen.width / 2, (d.y / d.z / t + 1) * Screen.height / 2, 0);
		}

		[Fact]
		public void J35_SuperPrivalinTapsEnemiesThenKillsThemInTapOrder()
		{
			GameObject[] enemies = null;
			var hero = DashLevel(true, () =>
			{
				Kit.Blank("Powerup", "Powerup", new Vector3(12, 1, 0), 1);
				// The enemies stand at x 24, 18 and 21, so the tap order differs from their order
				// along x.
				enemies = new[] { 24, 18, 21 }.Select(x => Kit.Blank("Enemy", at: new Vector3(x, 6, 0))).ToArray();
				foreach (var enemy in enemies) Kit.Blank("Arrow", "leftArrow", enemy.transform.position, 1, true).transform.parent = enemy.transform;
			});
			var controller = hero.GetComponent<DashVampireController>();
			controller.savedLocation = new Transform[5]; // the scene's five empty slots
			var arrows = enemies.Select(e => e.transform.GetChild(0).gameObject).ToArray();
			Host.Seconds(4.5f);
			// Before the power-up, every arrow is hidden and is a trigger.
			Assert.All(arrows, a => Assert.False(a.renderer.enabled || !a.collider.isTrigger));
			// Tapping an arrow before super mode leaves it active.
			Host.Mouse(OnScreen(arrows[1].transform.position), true);
			Host.Frame();
			Host.Mouse(Vector3.zero, false);
			Assert.True(arrows[1].active);
			// Once privalin2 shows and 2.5 seconds pass, time slows to 0.25 and the arrows become
			// visible solid colliders.
			for (int i = 0; i < 200 && !controller.privalin2.active; i++) Host.Frame();
			Host.Seconds(2.5f);
			Assert.Equal(0.25f, Time.timeScale);
			Assert.All(arrows, a => Assert.True(a.renderer.enabled && !a.collider.isTrigger));
			// Each tap hides its arrow, and savedLocation fills in tap order.
			foreach (var arrow in arrows)
			{
				Host.Mouse(OnScreen(arrow.transform.position), true);
				Host.Frame();
				Host.Mouse(Vector3.zero, false);
				Assert.False(arrow.active);
			}
			Assert.Equal(arrows.Select(a => a.transform), controller.savedLocation.Take(3));
			Assert.Equal(1, controller.tapCount);
			Assert.Equal(3, hero.audio.played.Count(c => c == hero.GetComponent<SuperPrivalinKill>().popSound));
			var score = hero.GetComponent<DashScore_Privalin>().scoreLabel.GetComponent<UILabel>();
			// This waits, for at most 600 frames, until the kill sequence returns time to normal
			// speed.
			for (int i = 0; i < 600 && Time.timeScale != 1; i++) Host.Frame();
			// The hero visits the enemies in tap order (x 24, then 18, then 21), each enemy is
			// gone, and the score rises by 100 per kill.
			for (int k = 0; k < 3; k++)
			{
				Assert.Equal(arrows[k].transform.position.x, hero.transform.position.x, 1);
				Assert.False(enemies[k].active);
				Host.Frame();
				Assert.Equal("" + (k + 1) * 100, score.text);
				Host.GameSeconds(0.5f);
			}
		}
	}
}
