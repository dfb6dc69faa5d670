/*
 * Helpers that build boss-fight scenes, plus end-to-end tests of the five boss fights and their
 * hazards. Kit creates objects inside Host.Build callbacks. Wire fills a script's unset public
 * scene references with blank objects by reflection. Hero adds a walled arena, a main camera and a
 * hero carrying its scripts and the boss's pop-ups. Each test steps the game with Host.Frame and
 * Host.GameSeconds, uses Continue to dismiss pop-ups and Stomp to land on triggers, and asserts
 * timings, clone counts and component states along the way.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Scene pieces for the boss fights and the score runs, made inside Host.Build as a level holds them.</summary>
	static class Kit
	{
		/// <summary>
		/// Every object gets an AudioSource with a clip, an Animation and a Renderer, so scripts
		/// that touch these find them. A cubic collider of side box is added only when box is
		/// positive.
		/// </summary>
		public static GameObject Blank(string name, string tag = "Untagged", Vector3 at = default, float box = 0, bool trigger = false)
		{
			var go = new GameObject(name) { tag = tag };
			go.transform.position = at;
			go.AddComponent<AudioSource>().clip = new AudioClip(); go.AddComponent<Animation>(); go.AddComponent<Renderer>();
			if (box > 0) { var c = go.AddComponent<BoxCollider>(); c.size = Vector3.one * box; c.isTrigger = trigger; }
			return go;
		}
		/// <summary>
		/// Adds a Rigidbody with gravity off, so the object stays where it is placed unless a
		/// script moves it.
		/// </summary>
		public static GameObject Body(GameObject go) { go.AddComponent<Rigidbody>().useGravity = false; return go; }
		/// <summary>
		/// Wires the new component before returning it, so any unset scene references are already
		/// filled.
		/// </summary>
		public static T Add<T>(this GameObject go) where T : Component { return (T)Wire(go.AddComponent(typeof(T))); }
		/// <summary>
		/// Builds a unit-box body with the given scripts wired and registers it through
		/// Host.Prefab. Tests then Instantiate the returned object.
		/// </summary>
		public static GameObject Prefab(string name, params Type[] scripts)
		{
			var go = Body(Blank(name, box: 1));
			foreach (var t in scripts) Wire(go.AddComponent(t));
			return Host.Prefab(go);
		}

		/// <summary>Sets the script's unset scene references to blank objects, as a wired-up scene holds them.</summary>
		public static Component Wire(Component c)
		{
			// GetFields with no arguments returns only public fields.
			foreach (var f in c.GetType().GetFields())
			{
				object v = f.GetValue(c);
				// A field counts as already set, and is skipped, when it holds a Unity object
				// whose bool conversion is true, a non-empty array, or any other non-null value.
				// Value-type fields such as ints and bools are therefore never touched.
				if (v is UnityEngine.Object o ? o : v is Array a ? a.Length > 0 : v != null) continue;
				Type t = f.FieldType;
				// Blanks are named after the field plus an index. For example, a GameObject field
				// named explosion gets "explosion0", so a clone made from it is named
				// "explosion0(Clone)", which is the name the tests count.
				Func<int, GameObject> blank = i => Blank(f.Name + i);
				if (t == typeof(GameObject)) v = blank(0);
				else if (t == typeof(Transform)) v = blank(0).transform;
				else if (t == typeof(Camera)) v = blank(0).AddComponent<Camera>();
				else if (t == typeof(AudioClip)) v = new AudioClip { name = f.Name };
				else if (t == typeof(GameObject[])) v = Enumerable.Range(0, 14).Select(blank).ToArray();
				else if (t == typeof(Transform[])) v = Enumerable.Range(0, 7).Select(i => blank(i).transform).ToArray();
				else continue;
				f.SetValue(c, v);
			}
			return c;
		}

		/// <summary>
		/// The red hero tagged Parent, spawned at (0, 1, 0) on the floor of a walled arena (40 units each way, 40 high), followed by
		/// the main camera (with the game manager),
		/// cInput bound; with boss N's pop-ups (their Continue buttons as children) when N is given. Another family's hero when a
		/// controller is among the scripts given.
		/// </summary>
		public static GameObject Hero(int boss = 0, params Type[] more)
		{
			new GameObject("Input").AddComponent<InputStartup>();
			// Each wall is a 100-unit box. The floor is centred 50 below the origin, so its top
			// face lies at y = 0. The other walls are centred 90 away, so their inner faces lie 40
			// units out.
			foreach (var side in new[] { Vector3.down, Vector3.up, Vector3.left, Vector3.right, Vector3.forward, Vector3.back })
				Blank("Wall", at: side * (side.y < 0 ? 50 : 90), box: 100);
			var cam = Blank("Main Camera", "MainCamera");
			cam.AddComponent<Camera>(); cam.AddComponent<AppleGameManager>();
			// These blanks exist so that lookups by the ColorFlash and GameController tags find an
			// object.
			foreach (var tag in new[] { "ColorFlash", "GameController" }) Blank(tag, tag);
			var hero = new GameObject("Apple") { tag = "Parent" };
			hero.AddComponent<CharacterController>(); hero.AddComponent<AudioSource>();
			// The two forms are tagged Player and Player2. The bomb test finds the Player form by
			// its tag.
			foreach (var form in new[] { "Player", "Player2" }) Blank(form, form).transform.parent = hero.transform;
			// An extra type whose name contains "Controller" replaces the whole default red-hero
			// list, not just the controller.
			var types = more.Any(t => t.Name.Contains("Controller")) ? new Type[0]
				: new[] { typeof(RedController), typeof(AppleLife), typeof(EnemyDestroyPlayer), typeof(RedAnimation), typeof(CameraTargetAttributes) };
			// For boss N, the type "BossNUI" is loaded from the Game assembly.
			if (boss > 0) types = types.Concat(new[] { Type.GetType("Boss" + boss + "UI, Game") }).ToArray();
			foreach (var t in types.Concat(more))
			{
				var c = hero.AddComponent(t);
				var spawn = t.GetField("spawnPoint");
				// Any script with a spawnPoint field gets a fresh spawn point at (0, 1, 0).
				if (spawn != null) spawn.SetValue(c, Blank("Spawn", at: Vector3.up).transform);
				var ui = c as BossUI;
				if (ui != null)
				{
					// Boss 1 uses "ContinueButton", while boss 3, for example, uses
					// "ContinueButton3".
					ui.startBossUI = PopUp("ContinueButton" + (boss > 1 ? "" + boss : ""));
					ui.endBossUI = PopUp("ContinueEndButton" + (boss > 1 ? "" + boss : ""));
				}
				if (c is UI_Yellow) ((UI_Yellow)c).yellowUI = PopUp("ContinueButtonYellow");
				// Wire runs after the pop-up fields are set, so those fields are not replaced with
				// blanks.
				Wire(c);
			}
			cam.AddComponent<CameraScrolling>().target = hero.transform;
			return hero;
		}
		static GameObject PopUp(string button)
		{
			var popUp = new GameObject(button + "UI");
			// The child carries the component whose type has the button's name. Continue clicks
			// child 0, so the button must stay the pop-up's first child.
			new GameObject(button, Type.GetType(button + ", Game")).transform.parent = popUp.transform;
			return popUp;
		}

		/// <summary>A goo ball of the given kind, hidden at the point above the floor, with its particles as a child.</summary>
		public static GameObject Goo(Type kind, Vector3 at)
		{
			var ball = Body(Blank(kind.Name, at: at, box: 1, trigger: true));
			// The ball starts kinematic. Its mass of 5 is the divisor in the goo test's expected
			// launch speed.
			ball.rigidbody.isKinematic = true;
			ball.rigidbody.mass = 5;
			new GameObject("Particles", typeof(ParticleEmitter)).transform.parent = ball.transform;
			// The floor field is read by reflection, so every goo kind must declare a public floor
			// field. It is set before Wire so that it is not replaced with a blank.
			kind.GetField("floor").SetValue(ball.AddComponent(kind), GameObject.Find("Wall"));
			Wire(ball.GetComponent(kind));
			return ball;
		}
		/// <summary>Play runs on until the pop-up freezes it (within two seconds), then the player clicks its Continue button.</summary>
		public static void Continue(GameObject popUp)
		{
			// Steps up to 100 frames waiting for the pop-up, then one more frame. The pause is
			// then expected to have set timeScale to 0.0001, and the click is expected to restore
			// it to 1 a frame later.
			for (int i = 0; i < 100 && !popUp.active; i++) Host.Frame();
			Host.Frame();
			Assert.True(popUp.active);
			Assert.Equal(0.0001f, Time.timeScale);
			Host.Click(popUp.transform.GetChild(0).gameObject);
			Host.Frame();
			Assert.False(popUp.active);
			Assert.Equal(1f, Time.timeScale);
		}

		/// <summary>The hero falls onto the trigger from a unit above it until it bounces, and is then taken off it.</summary>
		public static void Stomp(GameObject hero, Component trigger)
		{
			// The hero's position starts two units above the trigger's top face: the centre, plus
			// the half-height, plus 2.
			hero.transform.position = trigger.transform.position + Vector3.up * (trigger.collider.bounds.extents.y + 2);
			// The start value of 99 makes the first pass run. The loop then continues only while
			// the hero keeps dropping, so it stops on the first frame the hero does not descend,
			// or after 50 frames. Host.Frame runs after each pass, as the loop's increment.
			float y = 99;
			for (int i = 0; i < 50 && hero.transform.position.y < y; i++, Host.Frame())
			{
				y = hero.transform.position.y;
				// Pins the hero over the trigger each frame, so that sideways drift does not make
				// it miss.
				hero.transform.position = new Vector3(trigger.transform.position.x, y, trigger.transform.position.z);
			}
			// Moves the hero clear of the trigger so it cannot land there again.
			hero.transform.position = new Vector3(-5, 1, 0);
		}
		public static int Played(AudioClip clip) { return AudioSource.playedAtPoint.Count(c => c == clip); }
		/// <summary>
		/// Only names ending in "(Clone)" are counted, so the prefab or blank itself is never
		/// included.
		/// </summary>
		public static int Count(string name) { return UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == name + "(Clone)"); }
	}

	public class BossTests : GameTest
	{
		[Theory, InlineData(1), InlineData(2), InlineData(3), InlineData(4), InlineData(5)]
		public void J11_ContinueButtonsDismissTheBossPopUps(int boss)
		{
			GameObject hero = null;
			Host.Build(() => hero = Kit.Hero(boss));
			// The UI component is found by its type name, "Boss" + N + "UI".
			var ui = (BossUI)hero.GetComponent("Boss" + boss + "UI");
			Host.Frame();
			Assert.False(ui.startBossUI.active || ui.endBossUI.active);
			// Setting startUI is expected to pause the game, and Space to set canFight and unpause
			// it on the next frame.
			ui.startUI = true;
			Host.Frame();
			Assert.Equal(0.0001f, Time.timeScale);
			Host.Tap(KeyCode.Space);
			Assert.True(ui.canFight);
			Host.Frame();
			Assert.False(ui.startBossUI.active);
			Assert.Equal(1f, Time.timeScale);

			// After Space clears the end pause, setting pauseEnd again is expected not to reopen
			// the end pop-up.
			ui.pauseEnd = true;
			Host.Frames(2);
			Assert.False(ui.unPause);
			Host.Tap(KeyCode.Space); // the boss fights click their Continue buttons (Kit.Continue)
			Assert.True(ui.unPause);
			Host.Frame();
			Assert.False(ui.endBossUI.active);
			Assert.Equal(1f, Time.timeScale);
			ui.pauseEnd = true;
			Host.Frame();
			Assert.False(ui.endBossUI.active);
		}

		[Fact]
		public void J11_YellowPopUpShowsAtThePowerUpAndContinueErasesIt()
		{
			GameObject hero = null;
			Host.Build(() =>
			{
				// There is no boss UI here. Holding right for two seconds carries the hero to the
				// power-up at (2, 1, 0), which should raise the yellow pop-up.
				hero = Kit.Hero(0, typeof(UI_Yellow));
				Kit.Blank("Powerup", "Powerup", new Vector3(2, 1, 0), 1);
			});
			var ui = hero.GetComponent<UI_Yellow>();
			Host.Frame();
			Assert.False(ui.yellowUI.active);
			Host.Press(KeyCode.RightArrow);
			Host.Seconds(2);
			Host.Release(KeyCode.RightArrow);
			Assert.True(ui.yellowUI.active);
			Assert.Equal(0.0001f, Time.timeScale);
			Host.Tap(KeyCode.Space);
			Assert.True(ui.erasePopup);
			Host.Frame();
			Assert.False(ui.yellowUI.active);
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void J36_BombHurtsTheHeroOnceAndUnstruckBombsExplodeAfterThreeSeconds()
		{
			GameObject hero = null, bomb = null, dud = null;
			Host.Build(() =>
			{
				hero = Kit.Hero();
				bomb = Kit.Prefab("Bomb", typeof(BombHit));
				bomb.collider.isTrigger = true;
				dud = Kit.Prefab("Dud", typeof(BombKill));
			});
			Host.Frames(2);
			// The bomb is dropped at 10 units per second from (0, 3, 0) onto the hero standing at
			// (0, 1, 0).
			var fall = (GameObject)UnityEngine.Object.Instantiate(bomb, new Vector3(0, 3, 0), Quaternion.identity);
			var dudKill = ((GameObject)UnityEngine.Object.Instantiate(dud, new Vector3(-10, 1, 0), Quaternion.identity)).GetComponent<BombKill>();
			fall.rigidbody.velocity = Vector3.down * 10;
			Host.GameSeconds(0.2f);
			Assert.Equal(2, hero.GetComponent<AppleLife>().currentLife);
			Assert.Equal(1, hero.GetComponent<EnemyDestroyPlayer>().hitCount);
			Assert.True(GameObject.FindWithTag("Player").animation["AppleCollect"].time > 0);
			Assert.Contains(bomb.GetComponent<BombHit>().appleHit, hero.audio.played);
			Assert.True(fall == null);
			// At 2.9 seconds after the drop, the dud has not exploded. By 3.1 seconds it is gone
			// and exactly one explosion clone exists.
			Host.GameSeconds(2.7f);
			Assert.Equal(0, Kit.Count("explosion0"));
			Host.GameSeconds(0.2f);
			Assert.True(dudKill == null);
			Assert.Equal(1, Kit.Count("explosion0"));
			Assert.Contains(dudKill.explodeSound, hero.audio.played);
		}

		[Fact]
		public void J36_KingLumbricusBombsAndDiesAfterThreeStomps()
		{
			GameObject hero = null, kingParent = null;
			KingDeathTrigger king = null;
			Host.Build(() =>
			{
				hero = Kit.Hero(1);
				// The GreenApple is tagged Finish. The test expects its gravity to be on once the
				// king is defeated.
				Kit.Body(Kit.Blank("GreenApple", "Finish", new Vector3(30, 5, 0)));
				Kit.Blank("KingCollider", "kingWorm", new Vector3(0, 20, 0), 1);
				kingParent = Kit.Blank("KingParent", at: new Vector3(0, 10, 0), box: 2);
				kingParent.AddComponent<Rigidbody>();
				// The flight path runs through x = 0, -20 and 20 at height 10.
				kingParent.Add<KingFlightPath>().pathpoint = new[] { 0, -20, 20 }.Select(x => Kit.Blank("Point", at: new Vector3(x, 10, 0)).transform).ToArray();
				// The head trigger is a child touching the king's body, which it must not hold back.
				king = Kit.Blank("KingDeathTrigger", at: new Vector3(0, 11.4f, 0), box: 1, trigger: true).AddComponent<KingDeathTrigger>();
				king.transform.parent = kingParent.transform;
				king.kingParent = kingParent;
				king.camera1 = Camera.main;
				// This bomb prefab carries both the hit and the timed-explode scripts.
				king.bomb = Kit.Prefab("Bomb", typeof(BombHit), typeof(BombKill)).transform;
				king.bomb.collider.isTrigger = true;
				king.bombDropPoint = Kit.Blank("DropPoint", at: new Vector3(-20, 10, 0)).transform;
				Kit.Wire(king);
			});
			var ui = hero.GetComponent<Boss1UI>();
			var controller = hero.GetComponent<RedController>();
			// No pop-up is expected within 4.9 seconds. After Continue, the clock must be between
			// 5 and 5.1 seconds.
			Host.GameSeconds(4.9f);
			Assert.False(ui.startUI);
			Kit.Continue(ui.startBossUI);
			Assert.InRange(Time.time, 5f, 5.1f);
			Host.GameSeconds(1);
			// The first bomb drop is expected one second into the fight, spawned at the drop
			// point. The second drop comes two seconds later.
			Assert.Equal(1, Kit.Played(king.bombDrop));
			Assert.Equal(king.bombDropPoint.position, GameObject.Find("Bomb(Clone)").transform.position);
			Host.GameSeconds(2);
			Assert.Equal(2, Kit.Played(king.bombDrop));

			// Two stomps that do not kill the king. Each stomp counts a hit, bounces the hero and
			// plays kinghit. It also makes the king solid and stops its flight, switches to
			// camera2, and restores everything about 5.2 seconds later.
			for (int stomp = 1; stomp <= 2; stomp++)
			{
				Kit.Stomp(hero, king);
				Assert.Equal(stomp, king.hitCount);
				Assert.True(controller.movement.verticalSpeed > 0);
				Host.GameSeconds(0.5f);
				Assert.Equal("kinghit", king.kingWorm.animation.current);
				Assert.False(king.collider.isTrigger || kingParent.GetComponent<KingFlightPath>().enabled);
				Host.GameSeconds(0.6f);
				Assert.Equal(0f, hero.transform.position.x, 1);
				Assert.True(kingParent.rigidbody.velocity.y > 5);
				Assert.True(king.camera2.enabled && !king.camera1.enabled);
				Host.GameSeconds(4.1f);
				Assert.True(king.camera1.enabled && king.collider.isTrigger && controller.enabled);
			}
			// The third stomp is expected to play kingdeath and take control away until the end
			// pop-up is dismissed.
			Kit.Stomp(hero, king);
			Assert.Equal(3, king.hitCount);
			Assert.Equal("kingdeath", king.kingWorm.animation.current);
			Assert.False(controller.canControl);
			Host.GameSeconds(1);
			Assert.False(ui.pauseEnd);
			Kit.Continue(ui.endBossUI);
			Host.GameSeconds(2);
			Assert.False(king.gameMusic.audio.isPlaying);
			Assert.True(controller.canControl);
			var greenApple = GameObject.FindWithTag("Finish");
			Assert.True(greenApple.rigidbody.useGravity);
			Assert.Equal(king.bossDefeated, hero.audio.clip);
			Assert.True(hero.audio.isPlaying);
			Assert.True(kingParent == null);
		}

		[Fact]
		public void J36_KingDivesDownAndLeftAfterThreeLaps()
		{
			KingFlightPath path = null;
			Host.Build(() =>
			{
				path = Kit.Body(Kit.Blank("KingParent", at: new Vector3(0, 20, 0), box: 2)).Add<KingFlightPath>();
				// The path points are 4 units apart and the speed is 40, so laps finish quickly
				// within the 1000-frame limits.
				path.pathpoint = new[] { 0, -4, 4 }.Select(x => Kit.Blank("Point", at: new Vector3(x, 20, 0)).transform).ToArray();
				path.speed = 40;
			});
			for (int i = 0; i < 1000 && !path.attacking; i++) Host.Frame();
			Host.Frame();
			// The dive is expected to head down and to the left, faster than 10 units per second
			// on each axis.
			Assert.True(path.rigidbody.velocity.x < -10 && path.rigidbody.velocity.y < -10);
			Host.GameSeconds(2);
			Assert.False(path.attacking);
			int laps = 0;
			// A lap is counted each time the path index changes to 1. Starting last at 1 keeps an
			// initial index of 1 from counting as a lap.
			for (int i = 0, last = 1; i < 1000 && !path.attacking; i++)
			{
				Host.Frame();
				if (path.currentPathPoint == 1 && last != 1) laps++;
				last = path.currentPathPoint;
			}
			Assert.Equal(3, laps);
		}

		[Fact]
		public void J37_TntCrateExplodesOnDangerOrGoesAfterTenSeconds()
		{
			GameObject crate = null, danger = null;
			Host.Build(() =>
			{
				crate = Kit.Prefab("TNT", typeof(TNTKingCactusDestroy));
				// The saw tagged Danger sits directly under the falling crate.
				danger = Kit.Blank("Saw", "Danger", new Vector3(5, 0, 0), 1);
			});
			var falling = (GameObject)UnityEngine.Object.Instantiate(crate, new Vector3(5, 3, 0), Quaternion.identity);
			var lying = UnityEngine.Object.Instantiate(crate, new Vector3(-5, 3, 0), Quaternion.identity);
			falling.rigidbody.velocity = Vector3.down * 10;
			Host.GameSeconds(0.5f);
			Assert.True(falling == null);
			Assert.Equal(new Vector3(5, 4, 0), GameObject.Find("explosion0(Clone)").transform.position);
			// The untouched crate still exists at 9.9 seconds and is gone by 10.1 seconds.
			Host.GameSeconds(9.4f);
			Assert.True(lying != null);
			Host.GameSeconds(0.2f);
			Assert.True(lying == null);
		}

		[Fact]
		public void J37_KingCactusShootsHidesAndFallsToThreeIceBlocks()
		{
			GameObject hero = null;
			KingCactusBattle king = null;
			var at = new Vector3(10, 10, 0);
			Host.Build(() =>
			{
				hero = Kit.Hero(2);
				foreach (var tag in new[] { "kingCactus", "Key", "jumpParent" }) Kit.Blank(tag, tag);
				var go = Kit.Blank("KingCactus", at: at, box: 2);
				var shoot = go.AddComponent<KingCactusShoot>();
				shoot.target = hero.transform;
				shoot.bullet = Kit.Prefab("Bullet").transform;
				// The cactus has two fire points, at heights 10 and 12.
				shoot.firePoint = new[] { 10, 12 }.Select(y => Kit.Blank("FirePoint", at: new Vector3(7, y, 0))).ToArray();
				shoot.kingParent = go;
				king = go.AddComponent<KingCactusBattle>();
				king.kingParent = go;
				king.camera1 = Camera.main;
				// Both king spawn points are at the cactus's own position.
				king.kingSpawn = new[] { at, at }.Select(p => Kit.Blank("Spawn", at: p).transform).ToArray();
				king.introCameraEndPoint = Kit.Blank("IntroEnd", at: new Vector3(0, 5, -20)).transform;
				king.tntCrate = Kit.Prefab("TNT", typeof(TNTKingCactusDestroy)).transform;
				king.jumpPad = Kit.Prefab("JumpPad", typeof(W2BossJumpPadDestroy)).transform;
				king.sandDust = Kit.Prefab("SandDust", typeof(DestroySandDust));
				Kit.Wire(king); Kit.Wire(shoot);
			});
			var ui = hero.GetComponent<Boss2UI>();
			var controller = hero.GetComponent<RedController>();
			var shooter = king.GetComponent<KingCactusShoot>();
			Host.GameSeconds(1);
			// During the intro, control, camera1 and the last body renderer are all expected to be
			// off. After 4.1 seconds, all 14 renderers are expected to be on and camera3 at its
			// end point.
			Assert.False(controller.canControl || king.camera1.enabled || king.kingCactusRenderer[13].renderer.enabled);
			Host.GameSeconds(3.1f);
			Assert.True(king.kingCactusRenderer.Take(14).All(r => r.renderer.enabled));
			Assert.Equal(king.introCameraEndPoint.position, king.camera3.transform.position);
			Host.GameSeconds(4.6f);
			Assert.True(king.camera1.enabled && !king.camera3.enabled);
			Kit.Continue(ui.startBossUI);
			Assert.InRange(Time.time, 8.9f, 9.0f);
			Host.GameSeconds(1);
			Assert.True(controller.canControl && shooter.enabled);
			Host.GameSeconds(0.55f);
			Assert.Equal(1, Kit.Count("Bullet"));
			// The expected bullet speed is the projectile speed of 2000 times the fixed step.
			Assert.Equal(2000 * Time.fixedDeltaTime, GameObject.Find("Bullet(Clone)").rigidbody.velocity.magnitude, 2);
			Host.GameSeconds(12.5f);
			// After 20 bullets, shooting is expected to stop and one sand dust cloud to appear.
			Assert.Equal(20, Kit.Count("Bullet"));
			Assert.False(shooter.enabled);
			Assert.Equal(1, Kit.Count("SandDust"));
			Host.GameSeconds(2.05f);
			int spawned = Kit.Count("JumpPad");
			Assert.Equal(spawned * 2, Kit.Count("TNT"));
			// Each jump pad comes with two TNT crates. A single pad is expected together with both
			// platforms active and the king's collider set as a trigger.
			Assert.Equal(spawned == 1, king.platforms[0].active && king.platforms[1].active && king.collider.isTrigger);
			Host.GameSeconds(6);
			Assert.Equal(0, Kit.Count("SandDust") + Kit.Count("JumpPad"));
			Assert.True(shooter.enabled && !king.collider.isTrigger);

			// Three ice blocks are dropped on the king. Each one plays the hit animation and
			// disables shooting. After the first two hits, the projectile speed rises by 500 per
			// hit, to 2500 and then 3000.
			for (int hit = 1; hit <= 3; hit++)
			{
				GameObject ice = null;
				Host.Build(() => ice = Kit.Body(Kit.Blank("IceBlock", "iceblock", at + Vector3.up * 3, 1)));
				ice.rigidbody.velocity = Vector3.down * 20;
				Host.GameSeconds(0.2f);
				Assert.Equal("kingcactushit", GameObject.FindWithTag("kingCactus").animation.current);
				Assert.False(shooter.enabled);
				UnityEngine.Object.Destroy(ice);
				if (hit == 3) break;
				Host.GameSeconds(2);
				Assert.Equal(2000 + 500 * hit, shooter.projectileSpeed);
			}
			Kit.Continue(ui.endBossUI);
			int shots = Kit.Count("Bullet");
			Host.GameSeconds(1.1f);
			// No bullet is fired after the end pop-up.
			Assert.Equal(shots, Kit.Count("Bullet"));
			Assert.False(king.bossMusic.active);
			Assert.Equal(king.bossDefeated, hero.audio.clip);
			Assert.Equal(at, GameObject.FindWithTag("Key").transform.position);
			Assert.Equal(at + Vector3.up * 5, GameObject.Find("explosion0(Clone)").transform.position);
			Assert.True(GameObject.FindWithTag("jumpParent").active);
			Assert.True(king == null);
		}

		[Fact]
		public void J38_SantaTossesPresentsSpawnsElvesOnceStompedAndFallsToThreeStomps()
		{
			GameObject hero = null, santa = null;
			SantaDeathTrigger trigger = null;
			Host.Build(() =>
			{
				hero = Kit.Hero(3);
				// The animated Santa is found by the worm tag and becomes trigger.santa.
				Kit.Blank("AnimatedSanta", "worm");
				Kit.Body(Kit.Blank("GreenApple", "Finish", new Vector3(30, 5, 0)));
				santa = Kit.Body(Kit.Blank("Santa", at: new Vector3(10, 8, 0), box: 2));
				santa.Add<SantaMove>().waypoint = new[] { 10, -10, 10, -10 }.Select(x => Kit.Blank("Waypoint", at: new Vector3(x, 8, 0)).transform).ToArray();
				var battle = santa.AddComponent<SantaBattleManager>();
				battle.camera1 = Camera.main;
				battle.present = Kit.Prefab("Present").transform;
				battle.firePoint = Kit.Blank("FirePoint", at: new Vector3(10, 10, 0));
				battle.elf = Kit.Prefab("Elf");
				Kit.Wire(battle);
				trigger = Kit.Blank("SantaDeathTrigger", at: new Vector3(5, 3, 0), box: 1, trigger: true).AddComponent<SantaDeathTrigger>();
				trigger.santa = GameObject.FindWithTag("worm");
				trigger.santaParent = santa;
				Kit.Wire(trigger);
			});
			var ui = hero.GetComponent<Boss3UI>();
			var camera1 = santa.GetComponent<SantaBattleManager>().camera1;
			Host.GameSeconds(2.9f);
			Assert.False(ui.startUI || camera1.enabled);
			Kit.Continue(ui.startBossUI);
			Assert.InRange(Time.time, 3f, 3.1f);
			Host.GameSeconds(2.05f);
			Assert.True(camera1.enabled);
			Host.GameSeconds(10);
			// Ten seconds of fighting is expected to toss 11 or 12 presents, thrown above y = 30,
			// and no elves.
			Assert.InRange(Kit.Count("Present"), 11, 12);
			Assert.True(GameObject.Find("Present(Clone)").transform.position.y > 30);
			Assert.Equal(0, Kit.Count("Elf"));

			for (int stomp = 1; stomp <= 3; stomp++)
			{
				Kit.Stomp(hero, trigger);
				Assert.True(hero.GetComponent<RedController>().movement.verticalSpeed > 18);
				Assert.Equal("santaHit", trigger.santa.animation.current);
				Assert.Equal(stomp, Kit.Count("wormStarParticles0"));
				Assert.False(trigger.collider.enabled);
				if (stomp == 1)
				{
					// Elves appear only after the first stomp. The new elf starts as a trigger and
					// turns solid about two seconds later. A second elf follows about seven
					// seconds after the first.
					for (int i = 0; i < 600 && Kit.Count("Elf") == 0; i++) Host.Frame();
					var elf = GameObject.Find("Elf(Clone)");
					Assert.True(elf.collider.isTrigger);
					Host.GameSeconds(2.05f);
					Assert.False(elf.collider.isTrigger);
					Host.GameSeconds(4.9f);
					Assert.Equal(1, Kit.Count("Elf"));
					Host.GameSeconds(0.2f);
					Assert.Equal(2, Kit.Count("Elf"));
				}
				if (stomp < 3) Host.GameSeconds(1.3f);
			}
			Host.GameSeconds(3);
			Assert.Equal(Vector3.zero, santa.rigidbody.velocity);
			Assert.False(santa.GetComponent<SantaMove>().enabled);
			Kit.Continue(ui.endBossUI);
			Host.GameSeconds(1.05f);
			Assert.Contains(trigger.hiHoSilver, santa.audio.played);
			Host.GameSeconds(2);
			// After the end pop-up, Santa is expected to fly off at 20 units per second up and 20
			// toward negative z.
			Assert.Equal(20, santa.rigidbody.velocity.y, 1);
			Assert.Equal(-20, santa.rigidbody.velocity.z, 1);
			Host.GameSeconds(2);
			Assert.False(santa.active || trigger.gameMusic.active);
			Assert.True(GameObject.FindWithTag("Finish").rigidbody.useGravity);
			Assert.Equal(1, hero.audio.played.Count(c => c == trigger.bossDefeated));
		}

		[Fact]
		public void J39_FireBallHomesOnTheHeroBelowAndGoesAfterFiveSeconds()
		{
			GameObject hero = null, ball = null;
			Host.Build(() =>
			{
				hero = Kit.Hero();
				ball = Kit.Prefab("FireBall", typeof(FireBallTrack));
			});
			Host.Frames(2);
			var fire = (GameObject)UnityEngine.Object.Instantiate(ball, new Vector3(10, 20, 0), Quaternion.identity);
			Host.Frames(2);
			// The fireball is expected to move at speed 11 within one degree of the direction to
			// the hero, and to last about five seconds.
			Assert.Equal(11, fire.rigidbody.velocity.magnitude, 2);
			Assert.InRange(Vector3.Angle(hero.transform.position - fire.transform.position, fire.rigidbody.velocity), 0, 1);
			Host.GameSeconds(4.8f);
			Assert.True(fire != null);
			Host.GameSeconds(0.2f);
			Assert.True(fire == null);
		}

		[Fact]
		public void J39_KingWormMeteorsThenHelperWormThenFleesAfterThreeStomps()
		{
			GameObject hero = null, king = null;
			KingWormBattleManager battle = null;
			KingWormDeathTriggerW4 trigger = null;
			Host.Build(() =>
			{
				hero = Kit.Hero(4);
				Kit.Body(Kit.Blank("GreenApple", "Finish", new Vector3(30, 5, 0)));
				var cam3 = Kit.Blank("Cam3", "MainCamera");
				cam3.AddComponent<Camera>().enabled = false;
				cam3.AddComponent<CameraScrolling>().target = hero.transform;
				king = Kit.Blank("KingWorm", at: new Vector3(10, 1, 0), box: 2);
				king.AddComponent<Rigidbody>();
				battle = king.AddComponent<KingWormBattleManager>();
				battle.cam1 = Camera.main;
				battle.cam3 = cam3.camera;
				battle.meteor = Kit.Prefab("Meteor").transform;
				// There are seven meteor points, at x = -12 to 12 in steps of 4.
				battle.meteorSpawnPoint = Enumerable.Range(0, 7).Select(i => Kit.Blank("MeteorPoint", at: new Vector3(i * 4 - 12, 30, 5))).ToArray();
				battle.bridgeTarget = Kit.Blank("Bridge", at: new Vector3(12, 1, 0)).transform;
				battle.stoneTarget = Kit.Blank("Stone", at: new Vector3(15, 3, 0)).transform;
				battle.shakingPlatforms = Enumerable.Range(0, 7).Select(i => Kit.Blank("Ice", at: new Vector3(i * 4 - 12, 20, 0))).ToArray();
				foreach (var ice in battle.shakingPlatforms) ice.AddComponent<IceShake>().enabled = false;
				battle.popUpBoss = Kit.Body(Kit.Blank("PopUpWorm", at: new Vector3(-10, 5, 0), box: 1));
				battle.popUpBoss.rigidbody.isKinematic = true;
				var worm = battle.popUpBoss.AddComponent<PopUpWormBoss>();
				worm.enabled = false;
				worm.checkPoint = new[] { 10, 30 }.Select(x => Kit.Blank("CheckPoint", at: new Vector3(-10, x, 0)).transform).ToArray();
				worm.kingParent = king;
				Kit.Wire(battle);
				// The stomp trigger is a child of the king, so it moves with the king when the
				// king leaps.
				trigger = Kit.Blank("KingTrigger", at: new Vector3(10, 2.5f, 0), box: 1, trigger: true).AddComponent<KingWormDeathTriggerW4>();
				trigger.transform.parent = king.transform;
				trigger.kingParent = king;
				trigger.king = battle.kingWorm;
				trigger.hitCount = 0;
				Kit.Wire(trigger);
			});
			var ui = hero.GetComponent<Boss4UI>();
			var controller = hero.GetComponent<RedController>();
			Host.GameSeconds(5.9f);
			Assert.False(ui.startUI || controller.canControl);
			Kit.Continue(ui.startBossUI);
			Assert.InRange(Time.time, 6f, 6.1f);
			Host.GameSeconds(1.05f);
			Assert.True(controller.canControl);
			Host.GameSeconds(5);
			// The meteor phase is expected to switch to cam3 and drop meteors only from the spawn
			// points, 20 of them in total, after which canMeteor is cleared.
			Assert.True(battle.canMeteor && battle.cam3.enabled);
			Assert.Equal(1, Kit.Count("Meteor"));
			var meteor = GameObject.Find("Meteor(Clone)").transform.position;
			Assert.Contains(battle.meteorSpawnPoint, p => p.transform.position.x == meteor.x);
			Host.GameSeconds(20.5f);
			Assert.Equal(20, Kit.Count("Meteor"));
			Assert.False(battle.canMeteor);
			Host.GameSeconds(2);
			// Next the king is expected to rise above y = 20 while the pop-up worm and every
			// shaking platform start.
			Assert.True(king.transform.position.y > 20);
			Assert.True(battle.popUpBoss.GetComponent<PopUpWormBoss>().enabled);
			Assert.All(battle.shakingPlatforms, p => Assert.True(p.GetComponent<IceShake>().enabled));
			Host.GameSeconds(6);
			// The pop-up worm is expected to reach both checkpoints and stop. The king is expected
			// to land near the stone target at x = 15.
			Assert.Equal(2, battle.popUpBoss.GetComponent<PopUpWormBoss>().checkCount);
			Assert.False(battle.popUpBoss.GetComponent<PopUpWormBoss>().enabled || battle.shakingPlatforms[6].GetComponent<IceShake>().enabled);
			Assert.True(battle.popUpBoss.rigidbody.isKinematic);
			Assert.Equal(15, king.transform.position.x, 1);

			// Three stomps, each counting a hit, bouncing the hero above 18 and playing KingRoar
			// with one more star burst. Between stomps the king plays KingJump.
			for (int stomp = 1; stomp <= 3; stomp++)
			{
				Kit.Stomp(hero, trigger);
				Assert.Equal(stomp, trigger.hitCount);
				Assert.True(controller.movement.verticalSpeed > 18);
				Host.GameSeconds(0.1f);
				Assert.Equal("KingRoar", trigger.king.animation.current);
				Assert.Equal(stomp, Kit.Count("wormStarParticles0"));
				Assert.False(hero.GetComponent<EnemyDestroyPlayer>().enabled);
				if (stomp == 3) break;
				Host.GameSeconds(3);
				Assert.Equal("KingJump", trigger.king.animation.current);
				Host.GameSeconds(5.5f);
			}
			Kit.Continue(ui.endBossUI);
			Host.GameSeconds(2.05f);
			Assert.Contains(trigger.kingLaugh, king.audio.played);
			Assert.InRange(king.rigidbody.velocity.y, 100, 200); // the flee's launch and the stomp's leap, once each
			Host.GameSeconds(2);
			Assert.False(king.active || trigger.gameMusic.active);
			Assert.Equal(trigger.bossDefeated, hero.audio.clip);
			Assert.True(GameObject.FindWithTag("Finish").rigidbody.useGravity);
			// After the fight, the camera distance is expected to be back to 10 and the height
			// offset to 0.
			Assert.Equal(10, Camera.main.GetComponent<CameraScrolling>().distance);
			Assert.Equal(0, hero.GetComponent<CameraTargetAttributes>().heightOffset);
		}

		[Theory, InlineData(typeof(GooBallLeft)), InlineData(typeof(GooBallRight)), InlineData(typeof(GreenGooBallMiddle))]
		public void J40_GooBallLandsAPumpkinOrAShortLivedMushroom(Type kind)
		{
			GameObject ball = null;
			Host.Build(() =>
			{
				Kit.Hero();
				ball = Kit.Goo(kind, new Vector3(0, 10, 10));
			});
			dynamic goo = ball.GetComponent(kind);
			Assert.False(ball.renderer.enabled);
			// Setting canGoo is expected to show and launch the ball. The 5 in the expected speed
			// is the ball's mass.
			goo.canGoo = true;
			Host.Frame();
			Assert.True(ball.renderer.enabled && ball.rigidbody.useGravity && !ball.rigidbody.isKinematic);
			Assert.Equal(1500 * Time.fixedDeltaTime / 5, ball.rigidbody.velocity.y, 1);
			Host.GameSeconds(5);
			// The first landing is expected to leave a pumpkin and return the ball, hidden, to its
			// start point. The mushroom from canGoo2 is expected to last between 2.5 and 5
			// seconds.
			Assert.Equal(1, Kit.Count("greenPumpkin0"));
			Assert.Equal(new Vector3(0, 10, 10), ball.transform.position);
			Assert.True(ball.rigidbody.isKinematic && !ball.renderer.enabled);
			goo.canGoo2 = true;
			Host.GameSeconds(2.5f);
			Assert.Equal(1, Kit.Count("greenMushroom0"));
			Host.GameSeconds(2.5f);
			Assert.Equal(0, Kit.Count("greenMushroom0"));
			Assert.Equal(1, Kit.Count("greenPumpkin0"));
			Assert.Equal(new Vector3(0, 10, 10), ball.transform.position);
		}

		[Fact]
		public void J40_ForceBallBlastsOnAnyCollision()
		{
			GameObject prefab = null;
			Host.Build(() =>
			{
				Kit.Hero();
				prefab = Kit.Prefab("ForceBall", typeof(ForceBall));
			});
			var ball = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(10, 5, 0), Quaternion.identity);
			// The ball falls toward the floor so that it collides within half a second.
			ball.rigidbody.velocity = Vector3.down * 20;
			Host.GameSeconds(0.5f);
			Assert.True(ball == null);
			Assert.Equal(1, Kit.Count("forceBlast0"));
			Assert.Equal(1, Kit.Played(prefab.GetComponent<ForceBall>().forceExplode));
		}

		[Fact]
		public void J40_ButtonsElectrifyTheWitchesThreeForceFieldHitsWinTheGame()
		{
			GameObject hero = null, lumbricus = null, spider = null;
			BossTrigger1 button1 = null;
			BossTrigger2 button2 = null;
			BossForceField field = null;
			Host.Build(() =>
			{
				hero = Kit.Hero(5, typeof(FinalBossBattle));
				// There are two witches, at x = -20 and 20. The left one gets Witch1_Movement and
				// the right one Witch2_Movement.
				var witches = new[] { -1, 1 }.Select(side => Kit.Body(Kit.Blank("Witch", at: new Vector3(side * 20, 10, 0), box: 1, trigger: true))).ToArray();
				foreach (var witch in witches)
				{
					// Each witch's path runs through (0, 10, 20), (20, 10, 0), (0, 10, 20) and
					// (-20, 10, 0).
					var path = new[] { 0, 20, 0, -20 }.Select(x => Kit.Blank("PathPoint", at: new Vector3(x, 10, x == 0 ? 20 : 0)).transform).ToArray();
					if (witch.transform.position.x < 0)
					{
						var move = witch.Add<Witch1_Movement>();
						move.pathpoint = path;
						move.tornadoRing = Host.Prefab(new GameObject("TornadoRing", typeof(TornadoRingRotate)));
					}
					else
					{
						var move = witch.AddComponent<Witch2_Movement>();
						move.pathpoint = path;
						move.forceBall = Kit.Prefab("ForceBall", typeof(ForceBall));
						move.gooBallMiddle = Kit.Goo(typeof(GreenGooBallMiddle), new Vector3(0, 30, 0));
						move.gooBallRight = Kit.Goo(typeof(GooBallRight), new Vector3(5, 30, 0));
						move.gooBallLeft = Kit.Goo(typeof(GooBallLeft), new Vector3(-5, 30, 0));
						Kit.Wire(move);
					}
				}
				var battle = hero.GetComponent<FinalBossBattle>();
				battle.witchParent1 = witches[0]; battle.witchParent2 = witches[1];
				battle.camera1 = Camera.main;
				Kit.Wire(battle);
				lumbricus = Kit.Body(Kit.Blank("Lumbricus", at: new Vector3(0, 30, 10)));
				var manager = lumbricus.AddComponent<FinalBossManager>();
				manager.witch1 = witches[0]; manager.witch2 = witches[1];
				manager.greenApple = Kit.Body(Kit.Blank("GreenApple", at: new Vector3(0, 30, 5)));
				Kit.Wire(manager);
				// Each witch's lumbricus field is set by reflection on the first MonoBehaviour
				// found on it.
				foreach (var witch in witches) witch.GetComponent<MonoBehaviour>().GetType().GetField("lumbricus").SetValue(witch.GetComponent<MonoBehaviour>(), lumbricus);
				button1 = Kit.Blank("Button1", at: new Vector3(-5, 3, 0), box: 1, trigger: true).AddComponent<BossTrigger1>();
				button2 = Kit.Blank("Button2", at: new Vector3(5, 3, 0), box: 1, trigger: true).AddComponent<BossTrigger2>();
				button1.lumbricus = button2.lumbricus = lumbricus;
				Kit.Wire(button1); Kit.Wire(button2);
				field = Kit.Blank("ForceField", at: new Vector3(0, 20, -10), box: 4, trigger: true).AddComponent<BossForceField>();
				field.lumbricus = lumbricus;
				field.witch1 = witches[0]; field.witch2 = witches[1];
				Kit.Wire(field);
				spider = Kit.Body(Kit.Blank("Spider", "spider", new Vector3(0, 30, -10), 1));
			});
			var ui = hero.GetComponent<Boss5UI>();
			var controller = hero.GetComponent<RedController>();
			var boss = lumbricus.GetComponent<FinalBossManager>();
			var witch1 = boss.witch1.GetComponent<Witch1_Movement>();
			var witch2 = boss.witch2.GetComponent<Witch2_Movement>();
			Host.GameSeconds(9.9f);
			Assert.False(ui.startUI || controller.canControl);
			Kit.Continue(ui.startBossUI);
			Assert.InRange(Time.time, 10f, 10.1f);
			Assert.True(controller.canControl && hero.GetComponent<FinalBossBattle>().camera1.enabled);
			Host.GameSeconds(0.9f);
			Assert.False(witch1.enabled || witch2.enabled);
			Host.GameSeconds(0.2f);
			Assert.True(witch1.enabled && witch2.enabled);

			// Each hit: stomping button1 readies the boss, and stomping button2 electrifies and
			// stills the witches. Moving the spider into the force field then hits both witches,
			// leaving two more forceExplosion clones per hit.
			for (int hit = 1; hit <= 3; hit++)
			{
				Kit.Stomp(hero, button1);
				Assert.False(button1.buttonTop.active);
				Assert.True(boss.readyToHit1 && !boss.electricity.active);
				Kit.Stomp(hero, button2);
				Host.Frame();
				Assert.True(boss.electricity.active);
				Assert.False(boss.witch1.collider.isTrigger || boss.witch2.collider.isTrigger);
				Assert.Equal(witch1.pathpoint[2].position, boss.witch1.transform.position);
				Assert.True(boss.witch2.rigidbody.isKinematic);
				spider.transform.position = field.transform.position;
				Host.GameSeconds(0.1f);
				Assert.Equal("WitchHit", field.animatedWitch1.animation.current);
				Assert.Equal(2 * hit, Kit.Count("forceExplosion0"));
				Host.GameSeconds(1);
				Assert.Equal(hit, boss.hitCount);
				Assert.False(boss.electricity.active);
				spider.transform.position = new Vector3(0, 30, -10);
				if (hit < 3) Host.GameSeconds(3);
			}
			Kit.Continue(ui.endBossUI);
			Host.GameSeconds(0.15f);
			Assert.Equal("KingJump", boss.animatedLumbricus.animation.current);
			Assert.False(boss.witch1.active || boss.witch2.active);
			Host.GameSeconds(2);
			Assert.False(boss.gameMusic.active || boss.cauldron.active || boss.cage.active || lumbricus.active);
			Assert.Contains(boss.bossDefeated, hero.audio.played);
			Assert.Equal(1500 * Time.fixedDeltaTime, boss.greenApple.rigidbody.velocity.y, 1);
			Assert.Equal(2, Kit.Count("greenExplosion0"));
			var ring = GameObject.Find("TornadoRing(Clone)").transform;
			var turned = ring.rotation;
			Host.GameSeconds(0.5f);
			// After the win, the tornado ring is expected to turn about 100 degrees in half a
			// second.
			Assert.InRange(Quaternion.Angle(turned, ring.rotation), 95, 105);
		}
	}
}
