/*
 * Builds a small level around one hero and drives it through the test host to check running,
 * jumping, pads, damage, death, power-ups and hazards for each hero family. Heroes maps a family
 * name to the scripts put on the hero object. Scene lays out the floor, camera, power-up, pause
 * button and tagged helpers, then adds those scripts and fills their empty public references
 * through Wire. Hero runs Scene inside Host.Build, steps five frames and waits for time scale 1
 * before a test touches the hero. Controller, Life and Hurt find a family's scripts by type-name
 * fragments and return them as dynamic, so one test body reads same-named fields across families.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class HeroTests : GameTest
	{
		/// <summary>Each hero's controller with the scripts it works with on the hero object.</summary>
		public static readonly Dictionary<string, Type[]> Heroes = new Dictionary<string, Type[]>
		{
			{ "Red", new[] { typeof(RedController), typeof(AppleLife), typeof(EnemyDestroyPlayer), typeof(RedAnimation) } },
			{ "Blue", new[] { typeof(BlueController), typeof(AppleLife_Blue), typeof(EnemyDestroyPlayer_Blue), typeof(RedBlueAnimation), typeof(KeyCage_Blue) } },
			{ "Camo", new[] { typeof(CamoController), typeof(AppleLife_Camo), typeof(EnemyDestroyPlayer_Camo), typeof(RedCamoAnimation), typeof(KeyCage_Camo), typeof(CamoShoot) } },
			{ "Pink", new[] { typeof(PinkController), typeof(AppleLife_Pink), typeof(EnemyDestroyPlayer_Pink), typeof(RedPinkAnimation), typeof(KeyCage_Pink) } },
			{ "Vampire", new[] { typeof(VampireController), typeof(AppleLife_Vampire), typeof(EnemyDestroyPlayer_Vampire), typeof(RedVampireAnimation), typeof(KeyCage_Vampire) } },
			{ "Stone", new[] { typeof(StoneController), typeof(AppleLife_Stone), typeof(EnemyDestroyPlayer_Stone), typeof(RedStoneAnimation), typeof(KeyCage_Stone) } },
			{ "Yellow", new[] { typeof(PlatformerController), typeof(AppleLife_Yellow), typeof(Platformer_EnemyDestroyPlayer), typeof(RedYellowAnimation), typeof(KeyCage_Yellow) } },
			{ "Dash", new[] { typeof(DashController_Lightning), typeof(AppleLife_Dash), typeof(Dash_EnemyDestroyPlayer), typeof(DashAnimation), typeof(DashScore) } },
			{ "DashVampire", new[] { typeof(DashVampireController), typeof(AppleLife_DashVampire), typeof(Dash_EnemyDestroyPlayer_Vampire), typeof(DashVampireAnimation), typeof(DashScore_Privalin), typeof(SuperPrivalinKill) } },
		};
		/// <summary>
		/// Yields one single-element argument array per Heroes key, so every MemberData theory runs
		/// once per family and a new Heroes entry adds a case to each of them.
		/// </summary>
		public static IEnumerable<object[]> All() { return Heroes.Keys.Select(k => new object[] { k }); }

		/// <summary>
		/// Gives the object an audio source with an empty clip, an animation, a renderer and a
		/// label, so a script that reaches for any of these on a referenced object finds one.
		/// </summary>
		static GameObject Blank(string name)
		{
			var go = new GameObject(name);
			go.AddComponent<AudioSource>().clip = new AudioClip(); go.AddComponent<Animation>(); go.AddComponent<Renderer>(); go.AddComponent<UILabel>();
			return go;
		}
		/// <summary>
		/// A Blank object with a tag, a world position and a box collider of the given size;
		/// trigger chooses between a trigger volume and a solid block.
		/// </summary>
		static GameObject Box(string name, string tag, Vector3 position, Vector3 size, bool trigger = false)
		{
			var go = Blank(name);
			go.tag = tag;
			go.transform.position = position;
			var box = go.AddComponent<BoxCollider>();
			box.size = size; box.isTrigger = trigger;
			return go;
		}

		/// <summary>Fills the script's unset scene references with blank objects, as a wired-up scene holds them.</summary>
		static void Wire(Component c, Transform spawn)
		{
			// Only public fields that are null or hold an empty array are filled, so values a
			// script sets for itself are kept; each field gets new objects of its own, and nothing
			// is shared between scripts.
			foreach (var f in c.GetType().GetFields().Where(f => f.GetValue(c) == null || (f.GetValue(c) as Array)?.Length == 0))
			{
				Type t = f.FieldType;
				// Arrays get five numbered blanks (Name0 to Name4); a Transform named spawnPoint
				// gets the shared spawn, which stays null when Touch passes null; colors are red
				// then white, the order J18 checks as colors[0] and colors[1]; components from the
				// engine's own assembly go on a fresh blank, and other types stay null.
				if (t == typeof(GameObject)) f.SetValue(c, Blank(f.Name));
				else if (t == typeof(GameObject[])) f.SetValue(c, Enumerable.Range(0, 5).Select(i => Blank(f.Name + i)).ToArray());
				else if (t == typeof(Transform)) f.SetValue(c, f.Name == "spawnPoint" ? spawn : Blank(f.Name).transform);
				else if (t == typeof(Transform[])) f.SetValue(c, Enumerable.Range(0, 5).Select(i => Blank(f.Name + i).transform).ToArray());
				else if (t == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
				else if (t == typeof(Color[])) f.SetValue(c, new[] { new Color(1, 0, 0, 1), Color.white });
				else if (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(Camera).Assembly) f.SetValue(c, Blank(f.Name).AddComponent(t));
			}
		}

		/// <summary>
		/// A level with the hero of the given family standing on a floor at x 0: the Parent-tagged hero with
		/// its Player and Player2 forms, a power-up far away, the main camera with the game manager, the
		/// pause button and the flash object.
		/// </summary>
		internal static GameObject Scene(string family, Action<GameObject> withPowerup = null)
		{
			new GameObject("Input").AddComponent<InputStartup>();
			// The MainCamera tag lets Camera.main find this camera, and tests fetch the game
			// manager and the scrolling script from it.
			var cam = new GameObject("Main Camera") { tag = "MainCamera" };
			cam.AddComponent<Camera>(); cam.AddComponent<AppleGameManager>();
			// The floor is centred at y -0.5 and is 1 tall, so its top is at y 0; movement tests
			// assert the hero's collider bottom stays at 0.
			Box("Floor", "Untagged", new Vector3(0, -0.5f, 0), new Vector3(1000, 1, 10));
			// At x -100 the power-up is out of reach until a test moves it; withPowerup runs here,
			// inside the build, so an added power-up script exists before the first frame.
			var powerup = Box("Powerup", "Powerup", new Vector3(-100, 1, 0), Vector3.one);
			if (withPowerup != null) withPowerup(powerup);
			new GameObject("Pause") { tag = "GameController" }.AddComponent<ApplePauseButton>();
			// Scripts that look these objects up by tag find a blank with that tag.
			foreach (var tag in new[] { "ColorFlash", "Cage", "keyRing" }) Blank(tag).tag = tag;
			var spawn = new GameObject("Spawn").transform;
			spawn.position = new Vector3(0, 1, 0);
			// Layer 9 is the hero's layer; damage tests check whether collisions between it and
			// the enemy layer 10 are ignored.
			var hero = new GameObject("Apple") { tag = "Parent", layer = 9 };
			hero.AddComponent<CharacterController>(); hero.AddComponent<AudioSource>(); hero.AddComponent<CameraTargetAttributes>();
			foreach (var form in new[] { "Player", "Player2" })
				Blank(form).transform.parent = hero.transform;
			// The two forms are found by name under the hero and tagged, so
			// GameObject.FindWithTag("Player") and ("Player2") return them.
			hero.transform.Find("Player").gameObject.tag = "Player";
			hero.transform.Find("Player2").gameObject.tag = "Player2";
			// Scripts are added in the order of the family's Heroes list and wired at once, which
			// puts the controller first among them.
			foreach (var t in Heroes[family]) Wire(hero.AddComponent(t), spawn);
			dynamic life = Life(hero);
			// Parents the first three hearts under the first three holders; Wire gave both arrays
			// five entries when they are GameObject arrays.
			for (int i = 0; i < 3; i++) life.healthHeart[i].transform.parent = life.healthParent[i].transform;
			cam.AddComponent<YellowCameraScrolling>().target = hero.transform;
			return hero;
		}
		static GameObject Hero(string family, Action<GameObject> withPowerup = null)
		{
			GameObject hero = null;
			// The scene is built through the host so its scripts start as in a loaded level, then
			// five frames let them initialise.
			Host.Build(() => hero = Scene(family, withPowerup));
			Host.Frames(5);
			while (Time.timeScale != 1) Host.Frame(); // the Dash runs count down first
			return hero;
		}
		/// <summary>
		/// Takes the first MonoBehaviour whose type name contains "Controller"; the controller
		/// heads every Heroes list, and the other components added to the hero before it don't
		/// match.
		/// </summary>
		static dynamic Controller(GameObject hero) { return hero.GetComponents<MonoBehaviour>().First(m => m.GetType().Name.Contains("Controller")); }

		static dynamic Life(GameObject hero) { return hero.GetComponents<MonoBehaviour>().First(m => m.GetType().Name.StartsWith("AppleLife")); }
		static dynamic Hurt(GameObject hero) { return hero.GetComponents<MonoBehaviour>().First(m => m.GetType().Name.Contains("EnemyDestroyPlayer")); }
		/// <summary>
		/// Launch speed for a height under the controller's gravity, v = sqrt(2·h·g); for h 5 this
		/// gives sqrt(200) ≈ 14.14 at gravity 20 and sqrt(600) ≈ 24.49 at gravity 60.
		/// </summary>
		static float Launch(dynamic c, float height) { return Mathf.Sqrt(2 * height * (float)c.movement.gravity); }

		[Theory, MemberData(nameof(All))]
		public void J14_HeroRunsJumpsAndDoubleJumpsUnderCInput(string family)
		{
			var hero = Hero(family);
			dynamic c = Controller(hero);
			float x = hero.transform.position.x;
			// Half a second of holding right must set the moving flag with direction +x, move the
			// hero more than 0.2 and keep its collider bottom at y 0 to two decimals.
			Host.Press(KeyCode.RightArrow);
			Host.Seconds(0.5f);
			Assert.True(c.movement.isMoving);
			Assert.Equal(new Vector3(1, 0, 0), (Vector3)c.movement.direction);
			Assert.True(hero.transform.position.x > x + 0.2f);
			Assert.Equal(0f, hero.GetComponent<Collider>().bounds.min.y, 2);
			Host.Release(KeyCode.RightArrow);

			// A tap starts a normal jump at once, with its launch speed and a clip whose name
			// contains "jump" on the hero's audio.
			Host.Tap(KeyCode.Space);
			Assert.True(c.jump.jumping);
			// height 5 at gravity 20 (Red, Stone, DashVampire) or 60 (the others)
			Assert.Equal(Mathf.Sqrt(family == "Red" || family == "DashVampire" || family == "Stone" ? 200 : 600), (float)c.movement.verticalSpeed, 3);
			Assert.Contains(hero.audio.played, clip => clip.name.ToLower().Contains("jump"));
			// One frame later, in the air, a second press becomes a double jump, or flight for
			// DashVampire.
			Host.Frame();
			Host.Press(KeyCode.Space);
			Host.Frames(2);
			if (family == "DashVampire") Assert.True(c.jump.flying);
			else Assert.True(c.jump.doubleJumping);
			Host.Release(KeyCode.Space);
			// Three seconds are enough to fall back onto the floor.
			Host.Seconds(3);
			Assert.False(c.jump.jumping);
			Assert.Equal(0f, hero.GetComponent<Collider>().bounds.min.y, 2);

			// SuperJump(5) sets the launch speed for height 5 and re-arms the double jump, except
			// for DashVampire.
			c.SuperJump(5f);
			Assert.Equal(Launch(c, 5), (float)c.movement.verticalSpeed, 3);
			Assert.True(c.jump.canDoubleJump || family == "DashVampire");
		}

		[Theory, MemberData(nameof(All))]
		public void J14_PadsFinishDeathAndFallReachTheHero(string family)
		{
			var hero = Hero(family);
			dynamic c = Controller(hero), life = Life(hero);
			var floor = GameObject.Find("Floor");
			// Retagging the floor changes the jump height on the next frame while the hero stands
			// on it: 40 on a jumpPad; after that 15 for Red on a bossPad, and 5 for the others on
			// an untagged floor.
			floor.tag = "jumpPad";
			Host.Frame();
			Assert.Equal(40f, (float)c.jump.height);
			floor.tag = family == "Red" ? "bossPad" : "Untagged";
			Host.Frame();
			Assert.Equal(family == "Red" ? 15f : 5f, (float)c.jump.height);

			// OnDeath takes exactly one life, leaving 2, and counts one hit on the hurt script.
			c.OnDeath();
			Assert.Equal(2, (int)life.currentLife);
			Assert.Equal(1, (int)Hurt(hero).hitCount);

			// The Dash families skip the finish: the others walk into a Finish box one unit to the
			// right and keep control until about 2 game seconds, after which the controller and
			// the single Animation script are disabled.
			if (!family.StartsWith("Dash"))
			{
				Box("Goal", "Finish", hero.transform.position + new Vector3(1, 0, 0), Vector3.one);
				Host.Press(KeyCode.RightArrow);
				Host.GameSeconds(1.9f);
				Assert.True(c.enabled);
				Host.GameSeconds(0.2f);
				Assert.False(c.enabled);
				Assert.False(hero.GetComponents<MonoBehaviour>().Single(m => m.GetType().Name.Contains("Animation")).enabled);
			}

			// FallToDeath destroys the level bounds, removes control and stops the music for
			// non-Dash families; the life is lost between 0.9 and 1.1 seconds later, dropping to 0
			// or below.
			hero.SendMessage("FallToDeath");
			Host.Frame();
			Assert.False((GameObject)c.levelBounds);
			Assert.False(c.canControl);
			Assert.True(family.StartsWith("Dash") || !((GameObject)c.gameMusic).activeSelf);
			Host.Seconds(0.9f);
			Assert.Equal(2, (int)life.currentLife);
			Host.Seconds(0.2f);
			Assert.True(life.currentLife <= 0);
		}

		[Fact]
		public void J14_NoFlightWhileFallingToDeath()
		{
			var hero = Hero("DashVampire");
			dynamic c = Controller(hero);
			// From height 30, one second of falling gives DashVampire the ability to fly; once the
			// fall to death starts, pressing space must not start flight and the hero keeps
			// falling.
			hero.transform.position = new Vector3(0, 30, 0);
			Host.Seconds(1);
			Assert.True(c.jump.canFly);
			hero.SendMessage("FallToDeath");
			Host.Press(KeyCode.Space);
			Host.Frames(2);
			Assert.False(c.jump.flying);
			Assert.True(c.movement.verticalSpeed < 0);
		}

		[Fact]
		public void J14_DoubleJumpArmedByAFallEndsOnLanding()
		{
			var hero = Hero("Dash");
			dynamic c = Controller(hero);
			// A fall from height 30 arms the double jump; after landing, plus one frame, a tap
			// must be a plain jump, which shows landing disarmed it.
			hero.transform.position = new Vector3(0, 30, 0);
			Host.Seconds(0.5f);
			Assert.True(c.jump.canDoubleJump);
			while (!hero.GetComponent<CharacterController>().isGrounded) Host.Frame();
			Host.Frame();
			Host.Tap(KeyCode.Space);
			Assert.True(c.jump.jumping);
			Assert.False(c.jump.doubleJumping);
		}

		[Fact]
		public void J14_PinkPropellerSoundStartsOnceOnTheGround()
		{
			var hero = Hero("Pink");
			dynamic c = Controller(hero);
			var powerup = GameObject.FindWithTag("Powerup");
			// The power-up is placed 2 units to the right, and the hero walks for at most 75
			// frames until it is picked up; ten frames later the propeller clip must have been
			// played exactly once and still be playing.
			powerup.transform.position = new Vector3(2, 1, 0);
			Host.Press(KeyCode.RightArrow);
			for (int i = 0; i < 75 && powerup.activeSelf; i++) Host.Frame();
			Host.Release(KeyCode.RightArrow);
			Host.Frames(10);
			AudioSource propeller = ((GameObject)c.propeller).audio;
			Assert.Single(propeller.played, clip => clip == (AudioClip)c.propellerSound);
			Assert.True(propeller.isPlaying);
		}

		[Theory]
		[InlineData("Yellow", 0.5f)]
		[InlineData("Dash", 15.01f)]
		public void J14_UsedUpBoostLeavesTheGroundSpeedAlone(string family, float most)
		{
			var hero = Hero(family);
			dynamic c = Controller(hero);
			// Setting the boost to its maximum must not push the ground speed past the row's bound
			// within two seconds: 0.5 for Yellow, 15.01 for Dash.
			c.movement.currentBoostSpeed = c.movement.maxBoostSpeed;
			Host.Seconds(2);
			Assert.True(c.movement.speed < most);
		}

		[Theory]
		[InlineData("Blue", typeof(BluePowerup))]
		[InlineData("Red", typeof(yellowpowerup))]
		[InlineData("Red", typeof(Knightpowerup))]
		[InlineData("Camo", null)]
		[InlineData("Stone", null)]
		[InlineData("Yellow", null)]
		[InlineData("Pink", null)]
		[InlineData("Vampire", null)]
		[InlineData("Dash", null)]
		[InlineData("DashVampire", null)]
		public void J15_PowerupSwapsTheHeroToItsSecondForm(string family, Type script)
		{
			// Rows with a script add it to the power-up during the build and make its collider a
			// trigger; rows with null leave it a plain solid box tagged Powerup.
			var hero = Hero(family, powerup => { if (script != null) { powerup.AddComponent(script); powerup.collider.isTrigger = true; } });
			GameObject powerup = GameObject.FindWithTag("Powerup"), red = GameObject.FindWithTag("Player");
			powerup.transform.position = new Vector3(2, 1, 0);
			Host.Press(KeyCode.RightArrow);
			for (int i = 0; i < 75 && powerup.activeSelf; i++) Host.Frame();
			Host.Release(KeyCode.RightArrow);
			// The pickup deactivates the power-up and the Player form and activates Player2.
			Assert.False(powerup.activeSelf);
			Assert.False(red.activeSelf);
			Assert.True(hero.transform.Find("Player2").gameObject.activeSelf);
			dynamic c = Controller(hero);
			// Camo also starts CamoShoot's counter and switches the music object to camoSong,
			// playing.
			if (family == "Camo")
			{
				Assert.True(hero.GetComponent<CamoShoot>().canCount);
				Assert.Same((AudioClip)c.camoSong, ((GameObject)c.gameMusic).audio.clip);
				Assert.True(((GameObject)c.gameMusic).audio.isPlaying);
			}
			if (family == "DashVampire")
			{
				// 2 s of transformation, then 5 real s of slow motion; with no target tapped no freeze follows
				Host.Seconds(2.1f);
				Assert.Equal(0.25f, Time.timeScale);
				Host.Seconds(4.8f);
				Assert.Equal(0.25f, Time.timeScale);
				Host.Seconds(0.3f);
				Assert.Equal(1f, Time.timeScale);
				// After the slow motion ends, the Player form is active again.
				Assert.True(red.activeSelf);
			}
		}

		[Theory]
		[InlineData("Red", "Moving", "RedIdle")]
		[InlineData("Blue", "Moving", "RedIdle")]
		[InlineData("Camo", "Moving", "RedIdle")]
		[InlineData("Pink", "Moving", "RedIdle")]
		[InlineData("Stone", "Moving", "RedIdle")]
		[InlineData("Yellow", "Moving", "RedIdle")]
		[InlineData("Vampire", "Moving", "RedIdle")]
		[InlineData("Dash", "Moving", "RedIdle")]
		[InlineData("DashVampire", "VampireFlight", "VampireIdle")]
		public void J16_AnimationFollowsTheMovement(string family, string moving, string idle)
		{
			var hero = Hero(family);
			var red = GameObject.FindWithTag("Player");
			Host.Press(KeyCode.RightArrow);
			Host.Seconds(0.3f);
			Assert.Equal(moving, red.animation.current);
			Host.Release(KeyCode.RightArrow);
			// Turning off control after releasing the key lets the form settle; within 0.6 seconds
			// it plays the idle clip, RedIdle or VampireIdle.
			Controller(hero).canControl = false;
			Host.Seconds(0.6f);
			Assert.Equal(idle, red.animation.current);
		}

		[Theory]
		[InlineData("Vampire", typeof(RedVampireAnimation))]
		[InlineData("DashVampire", typeof(DashVampireAnimation))]
		public void J16_BloodGulpPlaysAndZoomsTheCameraInForASecond(string family, Type script)
		{
			var hero = Hero(family);
			var form = GameObject.FindWithTag("Player");
			// A Vampire first picks up the power-up one unit to the right, and the checked
			// animation moves to the Player2 form it switches to.
			if (family == "Vampire")
			{
				GameObject.FindWithTag("Powerup").transform.position = hero.transform.position + new Vector3(1, 0, 0);
				Host.Press(KeyCode.RightArrow);
				Host.Frames(2);
				Host.Release(KeyCode.RightArrow);
				form = GameObject.FindWithTag("Player2");
			}
			dynamic anim = hero.GetComponent(script);
			var camera = Camera.main.GetComponent<CameraScrolling>();
			var blood = Box("Blood", "blood", hero.transform.position + new Vector3(1, 0, 0), Vector3.one);
			Host.Press(KeyCode.RightArrow);
			// The hero walks into the blood box for at most 50 frames, until the box is destroyed.
			for (int i = 0; i < 50 && blood; i++) Host.Frame();
			Host.Release(KeyCode.RightArrow);
			// Collecting blood plays BloodCollect and sets the camera distance to 10; 1.1 game
			// seconds later it is back at 25 and bloodGulp is cleared.
			Assert.Equal("BloodCollect", form.animation.current);
			Assert.Equal(10f, camera.distance);
			Host.GameSeconds(1.1f);
			Assert.Equal(25f, camera.distance);
			Assert.False(anim.bloodGulp);
		}

		[Fact]
		public void J16_FaceDirectionRollsWithTheHorizontalInput()
		{
			var ball = Make("Ball", g => g.AddComponent<FaceDirection>());
			Host.Frame();
			// With right held, moving the ball 0.1 to the right must turn it 6 degrees about x and
			// log "moving right".
			Host.Press(KeyCode.RightArrow);
			ball.transform.position = new Vector3(0.1f, 0, 0);
			Host.Frame();
			Assert.Equal(6f, ball.transform.eulerAngles.x, 3);
			Assert.Contains("moving right", Host.Log);
		}

		[Theory, MemberData(nameof(All))]
		public void J17_HeartsGoOneByOneAndTheLastEndsTheGame(string family)
		{
			var hero = Hero(family);
			dynamic life = Life(hero);
			GameObject heart = life.healthHeart[0], holder = life.healthParent[0];
			var pause = GameObject.FindWithTag("GameController").GetComponent<ApplePauseButton>();
			// Dropping to 2 lives plays HeartExplode on heart 0 in the next frame; after 1.1
			// seconds Red hides the heart's renderer, while the other families destroy its holder.
			life.currentLife = 2;
			Host.Frame();
			Assert.Equal("HeartExplode", heart.animation.current);
			Host.Seconds(1.1f);
			Assert.False(family == "Red" ? heart.renderer.enabled : (bool)holder);

			life.currentLife = 0;
			var manager = Camera.main.GetComponent<AppleGameManager>();
			// Real time is measured because the game-over freeze drops the time scale to 0.0001;
			// the wait stops after 8 seconds at most.
			float start = Time.realtimeSinceStartup;
			while (!manager.gameOver && Time.realtimeSinceStartup < start + 8) Host.Frame();
			// Dash families reach game over after about 1 second (0.9 to 1.1), the others after
			// 4.9 to 6.1.
			Assert.InRange(Time.realtimeSinceStartup - start, family.StartsWith("Dash") ? 0.9f : 4.9f, family.StartsWith("Dash") ? 1.1f : 6.1f);
			Assert.Equal(0.0001f, Time.timeScale);
			Assert.False(Hurt(hero).enabled);
			Assert.False(pause.enabled);
			Assert.False(family == "Red" && (hero.GetComponent<RedController>().enabled || hero.GetComponent<RedAnimation>().enabled));
			// The death clip, VampireDeath for DashVampire and AppleDie otherwise, has started and
			// holds its last frame; the Dash families also store Score1 or Score2.
			var die = GameObject.FindWithTag("Player").animation[family == "DashVampire" ? "VampireDeath" : "AppleDie"];
			Assert.True(die.time > 0);
			Assert.Equal(WrapMode.ClampForever, die.wrapMode);
			Assert.True(family.StartsWith("Dash") || !((GameObject)life.gameMusic).activeSelf);
			if (family.StartsWith("Dash")) Assert.True(PlayerPrefs.HasKey(family == "Dash" ? "Score1" : "Score2"));
			manager.gameOver = false;
			Host.Seconds(2);
			Assert.False(manager.gameOver); // the game is ended once, not by every frame of the death scene
		}

		[Fact]
		public void J17_InScene3TheHeartTurnsBlackAtOnce()
		{
			GameObject hero = null;
			// Registers level 3 under the name Level1 with a Red scene, so the heart code takes
			// its level-3 path when that level is loaded.
			Host.Level(3, "Level1", () => hero = Scene("Red"));
			Application.LoadLevel(3);
			Host.Frames(3);
			dynamic life = Life(hero);
			GameObject heart = life.healthHeart[0];
			life.currentLife = 2;
			Host.Frame();
			// There, losing a life turns the heart black at once, and the HeartExplode clip stays
			// at time 0.
			Assert.Equal(Color.black, heart.renderer.material.color);
			Assert.Equal(0f, heart.animation["HeartExplode"].time);
		}

		/// <summary>A worm on the enemy layer just right of the hero, and an enemy death trigger somewhere.</summary>
		static GameObject Worm(GameObject hero, string tag = "EnemyWorm")
		{
			// The tagged blank stands in for the stomp trigger that damage tests expect to be
			// hidden and shown again.
			Blank("Stomp").tag = "EnemyDeathTrigger";
			var worm = Box("Worm", tag, hero.transform.position + new Vector3(1, 0, 0), Vector3.one);
			// Layer 10 is paired with the hero's layer 9 in the collision-ignore checks.
			worm.layer = 10;
			return worm;
		}

		[Theory, MemberData(nameof(All))]
		public void J18_WormOrBulletContactFlashesFreezesAndBlocksHitsUntilCanHit(string family)
		{
			var hero = Hero(family);
			dynamic hurt = Hurt(hero), life = Life(hero);
			// With Heroes' key order, positions 1, 3, 5 and 7 meet a bullet.
			bool bullet = Heroes.Keys.ToList().IndexOf(family) % 2 == 1; // every other hero meets a bullet, which goes on contact
			var worm = Worm(hero, bullet ? "bullet1" : "EnemyWorm");
			GameObject stomp = GameObject.FindWithTag("EnemyDeathTrigger"), pause = GameObject.FindWithTag("GameController");
			var flash = GameObject.FindWithTag("ColorFlash").renderer.material;
			var red = GameObject.FindWithTag("Player");
			Host.Press(KeyCode.RightArrow);
			// One frame of contact costs a life and counts a hit, destroys a bullet but not a
			// worm, blocks further hits, plays the hit clip, freezes time at 0.0001, ignores
			// collisions between layers 9 and 10, flashes colors[0], starts the hit clip and hides
			// the stomp trigger and the pause button.
			Host.Frame();
			Host.Release(KeyCode.RightArrow);
			Assert.Equal(2, (int)life.currentLife);
			Assert.Equal(1, (int)hurt.hitCount);
			Assert.Equal(!bullet, (bool)worm);
			Assert.False(hurt.canHit);
			Assert.Contains((AudioClip)hurt.audioHit, hero.audio.played);
			Assert.Equal(0.0001f, Time.timeScale);
			Assert.True(Physics.GetIgnoreLayerCollision(9, 10));
			Assert.Equal((Color)hurt.colors[0], flash.color);
			Assert.True(red.animation[family == "DashVampire" ? "VampireHit" : "RedHit"].time > 0);
			Assert.False(stomp.activeSelf);
			Assert.False(pause.activeSelf);

			// The freeze lasts about one real second: still frozen at 0.9, over by 1.1.
			Host.Seconds(0.9f);
			Assert.Equal(0.0001f, Time.timeScale);
			Host.Seconds(0.2f);
			Assert.Equal(1f, Time.timeScale);
			// Two game seconds later the flash turns colors[1], the stomp trigger and pause button
			// are back and the layers collide again; hits stay blocked for one more game second.
			Host.GameSeconds(2);
			Assert.Equal((Color)hurt.colors[1], flash.color);
			Assert.True(stomp.activeSelf);
			Assert.True(pause.activeSelf);
			Assert.False(Physics.GetIgnoreLayerCollision(9, 10));
			Assert.False(hurt.canHit);
			Host.GameSeconds(1);
			Assert.True(hurt.canHit);
		}

		[Fact]
		public void J19_KillZoneDropsTheHeroIntoTheDeathSequence()
		{
			var hero = Hero("Red");
			var c = hero.GetComponent<RedController>();
			// A trigger with DeathTrigger at the hero's position sends it into the fall: music
			// off, bounds destroyed, the falling clip on the hero's audio, control off, the life
			// at 0 after 1.05 game seconds and the freeze two frames later.
			var zone = Box("Kill zone", "Untagged", hero.transform.position, Vector3.one, true);
			zone.AddComponent<DeathTrigger>();
			Host.Frame();
			Assert.False(c.gameMusic.activeSelf);
			Assert.False(c.levelBounds);
			Assert.Equal(c.appleFalling, hero.audio.clip);
			Assert.True(hero.audio.isPlaying);
			Assert.False(c.canControl);
			Host.GameSeconds(1.05f);
			Assert.Equal(0, hero.GetComponent<AppleLife>().currentLife);
			Host.Frames(2);
			Assert.Equal(0.0001f, Time.timeScale);
		}

		/// <summary>Puts a trigger with the script where the hero is, in the air just after a jump, and lets it enter.</summary>
		static dynamic Touch(string family, Type script, out GameObject thing)
		{
			var hero = Hero(family);
			// Tapping space and stepping two frames leaves the hero in the air when the trigger
			// appears over it.
			Host.Tap(KeyCode.Space);
			Host.Frames(2);
			thing = Box(script.Name, "Untagged", hero.transform.position, Vector3.one, true);
			// With a null spawn, a field named spawnPoint stays null.
			Wire(thing.AddComponent(script), null);
			Host.Frame();
			return Controller(hero);
		}
		static void AssertLaunched(dynamic c, float height)
		{
			float v = Launch(c, height);
			// Accepts speeds from v − 0.05·g up to v, allowing up to 0.05 s of gravity since
			// launch; for height 20 at gravity 20, v ≈ 28.28 and the range is about 27.28 to
			// 28.28.
			Assert.InRange((float)c.movement.verticalSpeed, v - c.movement.gravity * 0.05f, v);
		}

		[Theory]
		[InlineData("Red", typeof(LavaBounce))]
		[InlineData("Camo", typeof(LavaBounceCamo))]
		[InlineData("Yellow", typeof(LavaBounceYellow))]
		[InlineData("DashVampire", typeof(LavaBounce_Dash))]
		public void J20_LavaThrowsTheHeroUpAndCostsALife(string family, Type lava)
		{
			GameObject pool;
			dynamic c = Touch(family, lava, out pool);
			// Lava throws to height 20, costs one life and one hit, and plays the pool's scream
			// clip at a point.
			AssertLaunched(c, 20);
			Assert.Equal(2, (int)Life(c.gameObject).currentLife);
			Assert.Equal(1, (int)Hurt(c.gameObject).hitCount);
			Assert.Contains((AudioClip)((dynamic)pool.GetComponent(lava)).appleScream, AudioSource.playedAtPoint);
		}

		[Theory]
		[InlineData("Blue", typeof(BouncePad_Blue), 10)]
		[InlineData("Camo", typeof(BouncePad_Camo), 5)]
		[InlineData("Red", typeof(MushroomBounce), 5)]
		[InlineData("Yellow", typeof(BouncePad_Platformer), 5)]
		public void J22_BouncePadsAndMushroomsLaunchTheHero(string family, Type pad, float height)
		{
			GameObject mushroom;
			dynamic c = Touch(family, pad, out mushroom);
			AssertLaunched(c, height);
			// The platformer pad is only checked for its own audio playing.
			if (pad == typeof(BouncePad_Platformer))
			{
				Assert.True(mushroom.audio.isPlaying);
				return;
			}
			Assert.Equal("MushroomBounce", mushroom.animation.current);
			dynamic script = mushroom.GetComponent(pad);
			// MushroomBounce keeps its clip in appleBounce and the pads in bounce; Camo's pad
			// plays it through the hero's audio source, and the others play it at a point.
			AudioClip bounce = pad == typeof(MushroomBounce) ? script.appleBounce : script.bounce;
			Assert.Contains(bounce, pad == typeof(BouncePad_Camo) ? c.audio.played : AudioSource.playedAtPoint);
		}

		[Theory]
		[InlineData("Camo", typeof(AutoDestruct_Camo), 5f)]
		[InlineData("Pink", typeof(AutoDestruct_Pink), 5f)]
		[InlineData("Yellow", typeof(AutoDestruct_Platformer), 5f)]
		[InlineData("Stone", typeof(Explosion_Stone), 0.5f)]
		[InlineData("Blue", typeof(Explosion_Blue), 0.5f)]
		[InlineData("Vampire", typeof(Explosion_Vampire), 0.5f)]
		[InlineData("Blue", typeof(FireRingDeath), 0f)]
		[InlineData("Red", typeof(ChefKnife), 0f)]
		public void J21_ShortLivedHazardsCostALifeOnTouch(string family, Type hazard, float lifetime)
		{
			var hero = Hero(family);
			// A far copy, 50 units away, shows the lifetime, while a near copy over the hero shows
			// the damage.
			var far = Box("Far", "Untagged", new Vector3(50, 1, 0), Vector3.one, true);
			far.AddComponent(hazard);
			var near = Box("Near", "Untagged", hero.transform.position, Vector3.one, true);
			near.AddComponent(hazard);
			Host.Frame();
			// The touch costs one life, and a second frame of overlap costs none more.
			Assert.Equal(2, (int)Life(hero).currentLife);
			Host.Frame();
			Assert.Equal(2, (int)Life(hero).currentLife);
			// The chef knife starts solid and becomes a trigger after 2 game seconds.
			if (hazard == typeof(ChefKnife))
			{
				Assert.False(near.collider.isTrigger);
				Host.GameSeconds(2);
				Assert.True(near.collider.isTrigger);
			}
			if (lifetime == 0) return;
			// Hazards with a lifetime destroy themselves after it: the far copy is still there 0.1
			// s before and gone 0.1 s after, e.g. at 4.9 and 5.1 for a lifetime of 5.
			Host.GameSeconds(lifetime - 0.1f);
			Assert.True(far);
			Host.GameSeconds(0.2f);
			Assert.False(far);
		}

		[Fact]
		public void J21_TornadoSpinsCostsALifeWithACooldownAndBurstsAtTheSnowBall()
		{
			var hero = Hero("Blue");
			var life = hero.GetComponent<AppleLife_Blue>();
			Box("Snow ball", "snowBall", new Vector3(-100, 1, 0), Vector3.one, true);
			var snowMan = Blank("Snow man");
			snowMan.tag = "snowMan";
			snowMan.transform.position = new Vector3(-40, 1, 0);
			// The burst is registered as a prefab, so its spawned copy is named "Burst(Clone)".
			var burst = Host.Prefab(Blank("Burst"));
			GameObject tornado = null;
			TornadoPatrol patrol = null;
			Host.Build(() =>
			{
				tornado = Box("Tornado", "Untagged", new Vector3(0.5f, 1, 0), Vector3.one, true);
				tornado.AddComponent<Rigidbody>().useGravity = false;
				patrol = tornado.AddComponent<TornadoPatrol>();
				patrol.pathpoint = new Transform[3];
				patrol.forceExplosion = burst;
			});
			// The tornado starts half a unit from the hero: the first frame costs a life, blocks
			// further hits and spins it 20 degrees.
			Host.Frame();
			Assert.Equal(2, life.currentLife);
			Assert.False(patrol.canHit);
			Assert.Equal(20f, Quaternion.Angle(Quaternion.identity, tornado.transform.rotation), 1);
			// Hits are allowed again after about two game seconds, and two more seconds later the
			// tornado is on its first path leg.
			Host.GameSeconds(2.1f);
			Assert.True(patrol.canHit);
			Host.GameSeconds(2);
			Assert.True(tornado);
			Assert.Equal(1, patrol.pathCount);
			float east = -100;
			// Tracks the farthest x the tornado reaches while pathCount is 1, up to 1000 frames;
			// it must end near the snow man at x -40.
			for (int i = 0; i < 1000 && patrol.pathCount == 1; i++) { Host.Frame(); east = Mathf.Max(east, tornado.transform.position.x); }
			Assert.InRange(east, -41.5f, -39);
			// The tornado lives about 3.5 to 4.5 more game seconds, then is destroyed and leaves a
			// burst, and the hero has lost no second life.
			Host.GameSeconds(3.5f);
			Assert.True(tornado);
			Host.GameSeconds(1);
			Assert.False(tornado);
			Assert.NotNull(GameObject.Find("Burst(Clone)"));
			Assert.Equal(2, life.currentLife);
		}

		[Fact]
		public void J21_ProjectileHitCostsALifeAndRestoresTheLayersTwoSecondsLater()
		{
			var hero = Hero("Red");
			hero.AddComponent<AppleProjectile>();
			// The layers are ignored beforehand, so the test shows they are restored between 1.9
			// and 2.1 game seconds after the hit, which costs a life at once.
			Physics.IgnoreLayerCollision(9, 10, true);
			hero.SendMessage("HitByProjectile");
			Assert.Equal(2, hero.GetComponent<AppleLife>().currentLife);
			Host.GameSeconds(1.9f);
			Assert.True(Physics.GetIgnoreLayerCollision(9, 10));
			Host.GameSeconds(0.2f);
			Assert.False(Physics.GetIgnoreLayerCollision(9, 10));
		}

		[Fact]
		public void J44_ZoomZoneRaisesTheCameraWhileTheHeroIsInside()
		{
			var hero = Hero("Pink");
			// Inside PinkZoomOut the camera target rises by 8 and the camera sits at the hero +
			// (0, 8, −15); once the zone is moved away, the offset is back to 0.
			var zone = Box("Zoom", "Untagged", hero.transform.position, Vector3.one, true);
			zone.AddComponent<PinkZoomOut>();
			Host.Frame();
			Assert.Equal(8f, hero.GetComponent<CameraTargetAttributes>().heightOffset);
			Assert.Equal(hero.transform.position + new Vector3(0, 8, -15), Camera.main.transform.position);
			zone.transform.position = new Vector3(50, 0, 0);
			Host.Frame();
			Assert.Equal(0f, hero.GetComponent<CameraTargetAttributes>().heightOffset);
		}

		[Fact]
		public void Rules_ContactsCostNothingUntilCanHitAndNothingWhileDisabled()
		{
			var hero = Hero("Red");
			var life = hero.GetComponent<AppleLife>();
			var worm = Worm(hero);
			Host.Press(KeyCode.RightArrow);
			Host.Frame();
			Host.Release(KeyCode.RightArrow);
			// After 3.2 seconds the layers collide again, but hits are still blocked, so walking
			// back into the worm costs no life and no freeze.
			Host.Seconds(3.2f);
			Assert.False(Physics.GetIgnoreLayerCollision(9, 10));
			worm.transform.position = hero.transform.position + new Vector3(1, 0, 0);
			Host.Press(KeyCode.RightArrow);
			Host.Frames(3);
			Host.Release(KeyCode.RightArrow);
			Assert.Equal(2, life.currentLife);
			Assert.Equal(1f, Time.timeScale);

			Host.Seconds(1);
			// With the hurt script disabled, contact costs nothing either.
			hero.GetComponent<EnemyDestroyPlayer>().enabled = false;
			Host.Press(KeyCode.RightArrow);
			Host.Frames(3);
			Assert.Equal(2, life.currentLife);
		}

		[Fact]
		public void Rules_FromTheThirdHitOnTheLifeGoesWithoutTheFreeze()
		{
			var hero = Hero("Red");
			var hurt = hero.GetComponent<EnemyDestroyPlayer>();
			// With two hits already counted, the third still costs a life but brings no freeze or
			// layer ignoring, and hits stay blocked 4 game seconds later.
			hurt.hitCount = 2;
			Worm(hero);
			Host.Press(KeyCode.RightArrow);
			Host.Frame();
			Assert.Equal(2, hero.GetComponent<AppleLife>().currentLife);
			Assert.Equal(3, hurt.hitCount);
			Assert.Equal(1f, Time.timeScale);
			Assert.False(Physics.GetIgnoreLayerCollision(9, 10));
			Host.GameSeconds(4);
			Assert.False(hurt.canHit);
		}

		[Fact]
		public void Rules_BlueFormFlagsTheBlueScriptsAndCrushesWorms()
		{
			var hero = Hero("Blue", powerup => { powerup.AddComponent<BluePowerup>(); powerup.collider.isTrigger = true; });
			// The BluePowerup is placed on the hero and picked up within two frames, which sets
			// the blue flags on the hurt, animation and key-cage scripts and clears the life
			// script's red flag.
			GameObject.FindWithTag("Powerup").transform.position = hero.transform.position;
			Host.Frames(2);
			Assert.True(hero.GetComponent<EnemyDestroyPlayer_Blue>().blue);
			Assert.False(hero.GetComponent<AppleLife_Blue>().red);
			Assert.True(hero.GetComponent<RedBlueAnimation>().blue);
			Assert.True(hero.GetComponent<KeyCage_Blue>().blue);
			var worm = Worm(hero);
			// A blue hero crushes the worm: the worm is destroyed and spawns this prefab, the life
			// stays at 3 and Player2 plays blueMoving.
			hero.GetComponent<EnemyDestroyPlayer_Blue>().wormExplosion = Host.Prefab(Blank("Pop")).transform;
			Host.Press(KeyCode.RightArrow);
			Host.Frames(2);
			Assert.False(worm);
			Assert.Equal(3, hero.GetComponent<AppleLife_Blue>().currentLife);
			Assert.Equal("blueMoving", GameObject.FindWithTag("Player2").animation.current);
		}

		[Fact]
		public void Rules_StoneFormShrugsOffExplosions()
		{
			var hero = Hero("Stone");
			// Without a script the power-up is a solid box one unit to the right; walking into it
			// switches Stone to Player2.
			GameObject.FindWithTag("Powerup").transform.position = hero.transform.position + new Vector3(1, 0, 0);
			Host.Press(KeyCode.RightArrow);
			Host.Frames(2);
			Host.Release(KeyCode.RightArrow);
			Assert.True(hero.transform.Find("Player2").gameObject.activeSelf);
			var blast = Box("Blast", "Untagged", hero.transform.position, Vector3.one, true);
			blast.AddComponent<Explosion_Stone>();
			Host.Frames(2);
			// The Stone form destroys the explosion on contact and keeps all 3 lives.
			Assert.False(blast);
			Assert.Equal(3, hero.GetComponent<AppleLife_Stone>().currentLife);
		}
	}
}
