/*
 * Runs enemy, hazard and puzzle scripts inside small built scenes and checks what they do as
 * simulated time passes. Each test builds objects with Make, Enemy, Box, Stompable or Level, sets
 * the scripts' public fields directly, through dynamic, or through reflection in Wire, and then
 * advances the run with Host.Frame, Frames, GameSeconds or Seconds. After each advance it asserts
 * on velocities, positions, active flags, cameras, animation names and played clips. Fields are
 * set inside the build callbacks, before the first frame runs, and most timings are measured from
 * the previous advance. Spawned copies are found by their "(Clone)" names, and sounds are read
 * back from AudioSource.played and the shared AudioSource.playedAtPoint list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class EnemyTests : GameTest
	{
		/// <summary>
		/// Creates a new object named "Point" at (x, y, z) and returns its transform, with z
		/// defaulting to 0. The tests use these as path points, targets and camera marks.
		/// </summary>
		static Transform At(float x, float y, float z = 0) { var t = new GameObject("Point").transform; t.position = new Vector3(x, y, z); return t; }
		/// <summary>
		/// Passes when the straight-line distance between the two vectors is under the tolerance,
		/// which defaults to 0.01. The failure message prints both vectors. For example, (5, 0, 0)
		/// against (5.004, 0, 0) passes.
		/// </summary>
		static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) { Assert.True((expected - actual).magnitude < tolerance, expected + " != " + actual); }
		/// <summary>
		/// The MainCamera tag lets UnityEngine.Camera.main find this camera, and OnScreen depends
		/// on that to turn world points into click positions.
		/// </summary>
		static GameObject Camera() { return Make("Main Camera", g => { g.tag = "MainCamera"; g.AddComponent<Camera>(); }); }
		/// <summary>An enemy body as the scene holds it: rigidbody without gravity, animation and sound.</summary>
		static GameObject Enemy(string name, Vector3 position, Action<GameObject> setup)
		{
			// The position and the components are set before setup runs, so a setup callback can
			// already use g.rigidbody, g.animation and g.audio. The audio source gets a non-null
			// clip from the start.
			return Make(name, g =>
			{
				g.transform.position = position;
				g.AddComponent<Rigidbody>().useGravity = false;
				g.AddComponent<Animation>(); g.AddComponent<AudioSource>().clip = new AudioClip();
				setup(g);
			});
		}

		/// <summary>
		/// Each row pairs a patrol type with the speed it should have reached half a second in. The
		/// chainsaw and hand rows expect a slow 0.1 start.
		/// </summary>
		[Theory]
		[InlineData(typeof(WormPatrol), 5f)]
		[InlineData(typeof(WormPatrolMenu), 5f)]
		[InlineData(typeof(IceWormPatrol), 5f)]
		[InlineData(typeof(FlyingWormPatrol), 5f)]
		[InlineData(typeof(FlamingMustacheWander), 5f)]
		[InlineData(typeof(FlamingMustacheWanderFlat), 5f)]
		[InlineData(typeof(ChainsawPatrol), 0.1f)]
		[InlineData(typeof(HandPatrol), 0.1f)]
		public void J24_EnemiesWalkALoopOfPathPoints(Type type, float firstSpeed)
		{
			// Declared dynamic because the patrol types share field names but not a shown common
			// type, so pathpoint, currentPathPoint and the other fields are reached by name at run
			// time.
			dynamic patrol = null;
			var growl = new AudioClip();
			var worm = Enemy("Worm", Vector3.zero, g =>
			{
				g.AddComponent<BoxCollider>();
				patrol = g.AddComponent(type);
				// Slot 0 is left null. The worm starts at the origin and heads first for (10, 0,
				// 0) and then for (10, 0, 10). The loop below expects currentPathPoint to run 1,
				// 2, 3, 0, 1.
				patrol.pathpoint = new[] { null, At(10, 0), At(10, 0, 10) };
				if (type == typeof(WormPatrolMenu)) patrol.apple = new GameObject("Apple");
				if (type == typeof(IceWormPatrol)) { patrol.normalMesh = new GameObject("Normal"); patrol.blueMesh = new GameObject("Blue"); }
				if (type == typeof(ChainsawPatrol)) { patrol.chainsaw = g; patrol.chainsawGrowl = growl; }
				if (type == typeof(HandPatrol)) patrol.handLaugh = growl;
				// The flaming mustache variants need a trigger-collider FlamingMustachePathpoint
				// on the first point. At the end the test expects the mustache to play
				// MustacheJump and the point's own audio to have played the growl clip.
				if (type.Name.StartsWith("FlamingMustache"))
				{
					var jump = patrol.pathpoint[1].gameObject.AddComponent<FlamingMustachePathpoint>();
					jump.mustache = g; jump.mustacheJump = growl; jump.gameObject.AddComponent<AudioSource>(); jump.gameObject.AddComponent<BoxCollider>().isTrigger = true;
				}
			});
			// After three frames the worm must already be turned away from identity but still have
			// zero velocity, so it turns before it moves.
			Host.Frames(3);
			Assert.Equal(Vector3.zero, worm.rigidbody.velocity);
			Assert.NotEqual(Quaternion.identity, worm.transform.rotation);
			// At half a second the velocity must be (firstSpeed, 0, 0), that is, along +x toward
			// the first point at (10, 0, 0).
			Host.GameSeconds(0.5f);
			Near(new Vector3(firstSpeed, 0, 0), worm.rigidbody.velocity);
			if (type == typeof(WormPatrolMenu)) Assert.True(patrol.apple.activeSelf);
			if (type == typeof(IceWormPatrol)) Assert.True(patrol.normalMesh.activeSelf && !patrol.blueMesh.activeSelf);
			// The chainsaw starts with the ChainSawThrust animation and the growl clip at 0.1
			// speed. After 0.6 more seconds, about 1.1 seconds in all, it must be moving at 15
			// along x.
			if (type == typeof(ChainsawPatrol))
			{
				Assert.Equal("ChainSawThrust", worm.animation.current);
				Assert.Equal(growl, worm.audio.clip);
				Host.GameSeconds(0.6f);
				Near(new Vector3(15, 0, 0), worm.rigidbody.velocity);
			}
			// The list starts with 1 because the worm is already heading for point 1. Only changes
			// of the index are appended, so a frame that keeps the same index adds nothing.
			var visited = new List<int> { 1 };
			while (Time.time < 12)
			{
				// The index is read before the frame because the menu worm's apple must be shown
				// on exactly the frames that began with the worm heading for point 1.
				int before = patrol.currentPathPoint;
				Host.Frame();
				if (patrol.currentPathPoint != visited.Last()) visited.Add(patrol.currentPathPoint);
				if (type == typeof(WormPatrolMenu)) Assert.Equal(before == 1, patrol.apple.activeSelf);
				// The ice worm is sampled only about 0.1 seconds past each even second before 7
				// seconds (0.1, 2.1, 4.1, 6.1). At 2.1, (int)2.1 % 4 is 2, so the blue mesh must
				// be showing. At 4.1 the result is 0, so the normal mesh must be showing. In every
				// sample exactly one of the two meshes is active.
				if (type == typeof(IceWormPatrol) && Time.time < 7 && Math.Abs(Time.time % 2 - 0.1f) < 0.01f) Assert.True(patrol.blueMesh.activeSelf == ((int)Time.time % 4 == 2) && patrol.normalMesh.activeSelf != patrol.blueMesh.activeSelf);
			}
			// Only the first five distinct indices are checked, so the loop may go on to further
			// laps before 12 seconds without failing the test.
			Assert.Equal(new[] { 1, 2, 3, 0, 1 }, visited.Take(5));
			// The slow starters are the chainsaw and the hand (firstSpeed 0.1). They must have
			// played the growl more than once in 12 seconds, which means it is played again during
			// the patrol.
			if (firstSpeed < 1) Assert.True(worm.audio.played.Count(c => c == growl) > 1);
			// The jump animation and the sound played from the path point are both checked only
			// after the loop, so they only need to have happened at some point during the 12
			// seconds.
			if (type.Name.StartsWith("FlamingMustache")) { Assert.Equal("MustacheJump", worm.animation.current); Assert.Contains(growl, patrol.pathpoint[1].audio.played); }
		}

		[Fact]
		public void J24_HandLeavesItsPauseAtAPointTowardTheNextOne()
		{
			// The hand gets the same three-slot path as in the looping test, with slot 0 null.
			HandPatrol p = null;
			var hand = Enemy("Hand", Vector3.zero, g => { p = g.AddComponent<HandPatrol>(); p.pathpoint = new[] { null, At(10, 0), At(10, 0, 10) }; p.handLaugh = new AudioClip(); });
			while (p.currentPathPoint < 2) Host.Frame();
			// While the hand is heading for point 2, any frame where its speed is 25 must have a
			// positive dot product between its velocity and the direction to (10, 0, 10). So the
			// fast phase never moves it away from its next point. The 8-second cap keeps the loop
			// from running forever.
			while (p.currentPathPoint == 2 && Time.time < 8)
			{
				Host.Frame();
				if (p.speed == 25) Assert.True(Vector3.Dot(hand.rigidbody.velocity, new Vector3(10, 0, 10) - hand.transform.position) > 0, Time.time + ": " + hand.rigidbody.velocity);
			}
			// Reaching index 3 shows that the pause at point 2 ends and the hand moves on.
			Assert.Equal(3, p.currentPathPoint);
		}

		[Fact]
		public void J24_KingWormWaitsThirteenSecondsThenPatrolsAndLeaves()
		{
			// WormIntro is given an animation clip named KingMove, and the patrol gets a single
			// real point at (10, 0, 0).
			var king = Enemy("KingWorm", Vector3.zero, g => { g.AddComponent<WormPatrol>().pathpoint = new[] { null, At(10, 0) }; g.AddComponent<WormIntro>(); g.animation.clip = new AnimationClip { name = "KingMove" }; });
			// On the first frame, KingMove must already be playing and set to loop.
			Host.Frame();
			Assert.True(king.animation.IsPlaying("KingMove"));
			Assert.Equal(WrapMode.Loop, king.animation["KingMove"].wrapMode);
			// At 12.9 seconds the patrol is still disabled and the audio silent. By 13.1 seconds
			// both are on, so the switch happens near 13 seconds.
			Host.GameSeconds(12.9f);
			Assert.False(king.GetComponent<WormPatrol>().enabled || king.audio.isPlaying);
			Host.GameSeconds(0.2f);
			Assert.True(king.GetComponent<WormPatrol>().enabled && king.audio.isPlaying);
			// Two seconds after starting, the worm has passed x = 5 on its way to (10, 0, 0).
			// About eight seconds after that, roughly 23 seconds in all, the object is
			// deactivated.
			Host.GameSeconds(2);
			Assert.True(king.transform.position.x > 5);
			Host.GameSeconds(8);
			Assert.False(king.activeSelf);
		}

		[Fact]
		public void J24_WaypointsHeadStraightForEachPointInTurn()
		{
			// The two waypoints are (0, 5) and (5, 5), and the body starts at the origin.
			var body = Enemy("Platform", Vector3.zero, g => g.AddComponent<waypoints>().waypoint = new[] { At(0, 5), At(5, 5) });
			Host.Frame();
			// On the first frame the body heads straight up toward (0, 5) at speed 5, with no
			// rotation.
			Near(new Vector3(0, 5, 0), body.rigidbody.velocity);
			Assert.Equal(Quaternion.identity, body.transform.rotation);
			// At 1.1 seconds it has covered the 5 units to the first waypoint, so its velocity now
			// points mostly along +x toward (5, 5). The speed stays 5 to three decimal places.
			Host.GameSeconds(1.1f);
			Assert.True(body.rigidbody.velocity.x > 4.5f);
			Assert.Equal(5, body.rigidbody.velocity.magnitude, 3);
			// At about 2.3 seconds it has reached (5, 5) and is heading back along -x toward the
			// first waypoint, which shows that the list repeats.
			Host.GameSeconds(1.2f);
			Assert.True(body.rigidbody.velocity.x < -2);
		}

		[Theory]
		[InlineData(typeof(GhostPatrolActive), typeof(GhostWormPatrol))]
		[InlineData(typeof(GhostPatrolActive_Blue), typeof(GhostWormPatrol_Blue))]
		[InlineData(typeof(GhostPatrolActive_Camo), typeof(GhostWormPatrol_Camo))]
		public void J25_GhostWakesWithin40AndChasesALowerHero(Type wake, Type chase)
		{
			// The player starts at the origin and the ghost at y = 45. The gap of 45 is beyond the
			// 40 wake distance, so the chase script must stay disabled and the ghost at rest.
			var player = At(0, 0);
			var ghost = Enemy("Ghost", new Vector3(0, 45, 0), g =>
			{
				// The ghost's rigidbody is kinematic, and the test then reads the velocity the
				// scripts set on it.
				g.rigidbody.isKinematic = true;
				g.AddComponent<BoxCollider>();
				((dynamic)g.AddComponent(chase)).player = player;
				((dynamic)g.AddComponent(wake)).player = player;
			});
			var patrol = (Behaviour)ghost.GetComponent(chase);
			Host.Frames(2);
			Assert.False(patrol.enabled);
			Assert.Equal(Vector3.zero, ghost.rigidbody.velocity);
			// Moving the player up to y = 10 puts it 35 below the ghost, within 40 and lower.
			// After two frames the chase is enabled, the ghost moves at (0, -10, 0), and its
			// collider is a trigger.
			player.position = new Vector3(0, 10, 0);
			Host.Frames(2);
			Assert.True(patrol.enabled);
			Near(new Vector3(0, -10, 0), ghost.rigidbody.velocity);
			Assert.True(ghost.collider.isTrigger);
			// With the player raised to y = 40, still a little below the ghost, the collider must
			// switch back to solid on the next frame.
			player.position = new Vector3(0, 40, 0);
			Host.Frame();
			Assert.False(ghost.collider.isTrigger);
			// Sending the player to y = -50 does not turn the chase off. Instead, the velocity is
			// set to exactly 0.001 on every axis.
			player.position = new Vector3(0, -50, 0);
			Host.Frame();
			Assert.True(patrol.enabled);
			Assert.Equal(new Vector3(0.001f, 0.001f, 0.001f), ghost.rigidbody.velocity);
		}

		[Fact]
		public void J25_BatFollowsItsWaypointsAndDivesAtALowerHeroWithin50()
		{
			// The player starts 60 below the bat, beyond the 50 dive range, so the bat follows its
			// one real waypoint at (10, 0, 0) at speed 5.
			var player = At(0, -60);
			var bat = Enemy("Bat", Vector3.zero, g => { g.rigidbody.isKinematic = true; var p = g.AddComponent<BatPatrol>(); p.waypoint = new[] { null, At(10, 0) }; p.player = player; });
			Host.Frames(2);
			Near(new Vector3(5, 0, 0), bat.rigidbody.velocity);
			// At 40 below, the player is within range and lower, so on the next frame the bat
			// dives straight down at 5 and faces down.
			player.position = new Vector3(0, -40, 0);
			Host.Frame();
			Near(new Vector3(0, -5, 0), bat.rigidbody.velocity);
			Near(Vector3.down, bat.transform.forward);
			// Moving the player to 40 above makes the bat drop the dive and go back to its
			// waypoint velocity.
			player.position = new Vector3(0, 40, 0);
			Host.Frame();
			Near(new Vector3(5, 0, 0), bat.rigidbody.velocity);
		}

		[Fact]
		public void J25_PirateWormStrikesAtAVisibleHeroWithin30()
		{
			// The hero starts 40 away, beyond the 30 strike range, and is given a box collider.
			var target = Make("Hero", g => { g.transform.position = new Vector3(40, 0, 0); g.AddComponent<BoxCollider>(); });
			var worm = new GameObject("PirateWorm");
			worm.AddComponent<Animation>();
			// The patrol script sits on one object and drives the animation of a separate worm
			// object, so the test reads the animation from worm and the rotation from pirate.
			var pirate = Make("Pirate", g => { var p = g.AddComponent<PirateWormPatrol>(); p.target = target.transform; p.pirateWorm = worm; });
			Host.Frames(2);
			Assert.Equal("PirateIdle", worm.animation.current);
			// At 20 away the strike animation starts on the next frame, but the facing does not
			// change on that same frame. Within 1.1 seconds the pirate has turned toward +x.
			target.transform.position = new Vector3(20, 0, 0);
			Host.Frame();
			Assert.Equal("PirateStrike", worm.animation.current);
			Assert.Equal(Quaternion.identity, pirate.transform.rotation);
			Host.GameSeconds(1.1f);
			Assert.True(pirate.transform.forward.x > 0.01f);
			// Moving the hero back out to 40 returns the worm to PirateIdle within 1.1 seconds.
			target.transform.position = new Vector3(40, 0, 0);
			Host.GameSeconds(1.1f);
			Assert.Equal("PirateIdle", worm.animation.current);
		}

		[Fact]
		public void J25_PumpkinWakesWithin5ChargesAndExplodes()
		{
			// The pumpkin test creates a main camera with Camera before anything else.
			Camera();
			// The hero is tagged Parent and starts 10 away, outside the wake range of 5.
			var hero = Make("Hero", g => { g.tag = "Parent"; g.transform.position = new Vector3(10, 0, 0); });
			var explosion = Host.Prefab(new GameObject("Explosion"));
			var fire = new GameObject("Fire");
			fire.AddComponent<Renderer>();
			PumpkinPatrol p = null;
			// The pumpkin's own object serves as animatedPumpkin, so its animation is the one
			// checked for PumpkinAttack.
			var pumpkin = Enemy("Pumpkin", Vector3.zero, g =>
			{
				g.rigidbody.isKinematic = true;
				p = g.AddComponent<PumpkinPatrol>(); p.fireParticle = fire; p.animatedPumpkin = g; p.explosion = explosion.transform;
				p.pumpkinAwake = new AudioClip(); p.pumpkinExplode = new AudioClip();
			});
			Host.Frames(2);
			Assert.False(fire.renderer.enabled || pumpkin.audio.isPlaying);
			// At (4, 1, 0) the hero is about 4.12 away, which is √17 and within 5. On the next
			// frame the pumpkin plays its awake clip, shows the fire and starts PumpkinAttack, but
			// it still stands still.
			hero.transform.position = new Vector3(4, 1, 0);
			Host.Frame();
			Assert.Equal(p.pumpkinAwake, pumpkin.audio.clip);
			Assert.True(pumpkin.audio.isPlaying && fire.renderer.enabled);
			Assert.Equal("PumpkinAttack", pumpkin.animation.current);
			Assert.Equal(Vector3.zero, pumpkin.rigidbody.velocity);
			// About a second after waking it charges at (10, 0, 0).
			Host.GameSeconds(1.01f);
			Near(new Vector3(10, 0, 0), pumpkin.rigidbody.velocity);
			// Still active about 4.9 seconds after waking, and gone 0.1 seconds later. An
			// Explosion clone is then in the scene and the explode clip has been played at a
			// point, so the charge ends in an explosion about 5 seconds after waking.
			Host.GameSeconds(3.9f);
			Assert.True(pumpkin.activeSelf);
			Host.GameSeconds(0.1f);
			Assert.False(pumpkin.activeSelf);
			Assert.NotNull(GameObject.Find("Explosion(Clone)"));
			Assert.Contains(p.pumpkinExplode, AudioSource.playedAtPoint);
		}

		/// <summary>A prefab with a gravity-free rigidbody, for shots and effects.</summary>
		static GameObject Shot(string name)
		{
			// The gravity-free rigidbody keeps a shot's velocity unchanged, so later assertions
			// can compare it with the exact launch speed.
			var g = new GameObject(name);
			g.AddComponent<Rigidbody>().useGravity = false;
			return Host.Prefab(g);
		}
		/// <summary>
		/// Collects every scene object named with Unity's "(Clone)" suffix for the given name, so
		/// tests can count the copies a script has instantiated from a prefab. Returns an empty
		/// array when there are none.
		/// </summary>
		static GameObject[] Clones(string name) { return UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name == name + "(Clone)").Select(t => t.gameObject).ToArray(); }

		[Fact]
		public void J26_ElfWalksAtTheHeroAndItsAcidCostsALife()
		{
			GameObject acid = null;
			ElfPatrol elf = null;
			// Level runs the setup inside the hero scene's build, so the acid prefab and the elf
			// exist before the scene's first frames.
			var hero = Level("Red", h =>
			{
				acid = Shot("Acid");
				acid.AddComponent<BoxCollider>().isTrigger = true;
				acid.AddComponent<ElfAcidHit>().appleHit = new AudioClip();
				// The elf stands 20 to the hero's right at (20, 1, 0), with a kinematic body. Its
				// fire point is a child placed one unit in front of it.
				elf = Enemy("Elf", new Vector3(20, 1, 0), g => g.rigidbody.isKinematic = true).AddComponent<ElfPatrol>();
				elf.elf = elf.gameObject; elf.acid = acid.transform; elf.acidSound = new AudioClip();
				elf.firePoint = new GameObject("FirePoint");
				elf.firePoint.transform.parent = elf.transform;
				elf.firePoint.transform.localPosition = new Vector3(0, 0, 1);
			});
			// Right after Level returns, the elf is already walking at 5 along -x toward the hero.
			Near(new Vector3(-5, 0, 0), elf.rigidbody.velocity);
			// No acid at 1.8 seconds, with the elf facing left. By 2.0 seconds there is exactly
			// one acid copy flying at 60 along -x, and the acid sound is the only clip played at a
			// point.
			Host.GameSeconds(1.8f);
			Assert.Empty(Clones("Acid"));
			Near(Vector3.left, elf.transform.forward);
			Host.GameSeconds(0.2f);
			var shot = Clones("Acid").Single();
			Near(new Vector3(-60, 0, 0), shot.rigidbody.velocity);
			Assert.Equal(elf.acidSound, AudioSource.playedAtPoint.Single());
			// Half a second later the shot is destroyed (Unity's bool test on a destroyed object
			// is false). The hero's currentLife reads 2, and its last played clip is the acid's
			// appleHit.
			Host.GameSeconds(0.5f);
			Assert.False(shot);
			Assert.Equal(2, hero.GetComponent<AppleLife>().currentLife);
			Assert.Equal(acid.GetComponent<ElfAcidHit>().appleHit, hero.audio.played.Last());
			// After 1.6 more seconds, about 4.1 seconds in all, the acid sound has been played at
			// a point twice, which means a second shot follows the first.
			Host.GameSeconds(1.6f);
			Assert.Equal(2, AudioSource.playedAtPoint.Count(c => c == elf.acidSound));
		}

		[Fact]
		public void J26_FighterPilotFiresEveryHalfSecondThenRestsAfterTen()
		{
			Make("Hero", g => { g.tag = "Parent"; g.transform.position = new Vector3(0, -20, 0); });
			var bullet = Shot("Bullet");
			var pilot = Enemy("Pilot", Vector3.zero, g =>
			{
				g.rigidbody.isKinematic = true;
				// Its only waypoint is where it sits, so it reaches its last waypoint with the hero in range.
				var p = g.AddComponent<FighterPilotPatrol>(); p.waypoint = new Transform[1]; p.bullet = bullet.transform;
				p.firePoint = g; p.weaponsSounds = new AudioClip();
			});
			var times = new List<float>();
			// The loop records the time of each frame where the number of Bullet copies grows.
			// Bullets are never removed in this test, so each entry marks one shot.
			while (Time.time < 12)
			{
				Host.Frame();
				if (Clones("Bullet").Length > times.Count) times.Add(Time.time);
			}
			// Precision 1 rounds both values to one decimal, so 0.46 counts as 0.5. The first shot
			// comes at half a second.
			Assert.Equal(0.5f, times[0], 1);
			// Eight gaps between the first nine shots are each about 0.5 seconds, so shots 1 to 9
			// fall near 0.5, 1.0, … 4.5 seconds.
			Assert.All(times.Take(9).Zip(times.Skip(1).Take(8), (a, b) => b - a), d => Assert.Equal(0.5f, d, 1));
			// The gap before shot 10 is 5 to 6 seconds, after which firing resumes at the
			// half-second rate.
			Assert.InRange(times[9] - times[8], 5, 6);
			Assert.Equal(0.5f, times[10] - times[9], 1);
			// One weapon sound is played on the pilot's audio per bullet.
			Assert.Equal(times.Count, pilot.audio.played.Count);
			// The first bullet flies straight down at 36, toward the hero placed at (0, -20, 0)
			// directly below, within 0.1.
			Near(Vector3.down * 36, Clones("Bullet")[0].rigidbody.velocity, 0.1f);
		}

		[Fact]
		public void J26_CannonballIsGoneAfterTenSeconds()
		{
			// The cannonball must survive 9.9 seconds and be destroyed by 10.1 seconds, so it
			// lasts 10 seconds.
			var ball = Make("Cannonball", g => g.AddComponent<DestroyCannonball>());
			Host.GameSeconds(9.9f);
			Assert.True(ball);
			Host.GameSeconds(0.2f);
			Assert.False(ball);
		}

		/// <summary>
		/// Creates a named, tagged object at the position with a unit box collider. The collider is
		/// a trigger only when asked.
		/// </summary>
		static GameObject Box(string name, Vector3 position, bool trigger = false, string tag = "Untagged")
		{
			var g = new GameObject(name) { tag = tag };
			g.transform.position = position;
			g.AddComponent<BoxCollider>().isTrigger = trigger;
			return g;
		}

		[Fact]
		public void J28_TwoNumberedBoxesInPlaceRevealTheKey()
		{
			GameObject key = null;
			NumberedBoxTrigger t = null;
			Make("BoxTrigger", g =>
			{
				// The key starts at (0, 10, 0), well away from the trigger.
				key = Box("Key", new Vector3(0, 10, 0), tag: "Key");
				// The trigger sits at the origin with a unit box, so anything whose centre is
				// within 0.5 of it is inside.
				g.AddComponent<BoxCollider>().isTrigger = true; g.AddComponent<AudioSource>();
				t = g.AddComponent<NumberedBoxTrigger>();
				// Both boxes start 5 away on either side and are scaled to 0.2, so they fit inside
				// the trigger once moved in.
				t.boxes = new[] { Box("Box1", new Vector3(5, 0, 0)), Box("Box2", new Vector3(-5, 0, 0)) };
				foreach (var b in t.boxes) b.transform.localScale = Vector3.one * 0.2f;
				t.cam1 = new GameObject("Cam1").AddComponent<Camera>(); t.cam2 = new GameObject("Cam2").AddComponent<Camera>();
				t.explosion = Host.Prefab(new GameObject("Explosion")); t.explosionSound = new AudioClip();
			});
			var boxes = t.boxes;
			// The key is hidden and the second camera off from the start. After a second, the
			// first camera is in use.
			Assert.False(key.activeSelf || t.cam2.enabled);
			Host.GameSeconds(1);
			Assert.True(t.cam1.enabled);
			// Moving the boxes to x = ±0.3 puts both inside the trigger. Within three frames the
			// view switches to the second camera.
			boxes[0].transform.position = new Vector3(0.3f, 0, 0);
			boxes[1].transform.position = new Vector3(-0.3f, 0, 0);
			Host.Frames(3);
			Assert.True(t.cam2.enabled && !t.cam1.enabled);
			// About a second later the trigger's audio holds the explosion sound. Explosion copies
			// stand exactly at the two boxes' x positions, -0.3 and 0.3, and both boxes are
			// destroyed, while the key is still hidden.
			Host.GameSeconds(1.05f);
			Assert.Equal(t.explosionSound, t.audio.clip);
			Assert.Equal(new[] { -0.3f, 0.3f }, Clones("Explosion").Select(e => e.transform.position.x).Distinct().OrderBy(x => x));
			Assert.False(boxes[0] || boxes[1]);
			Assert.False(key.activeSelf);
			// The key appears about half a second after the boxes blow up.
			Host.GameSeconds(0.5f);
			Assert.True(key.activeSelf);
			// A second after that the first camera is back and the trigger script has disabled
			// itself, so the sequence runs only once.
			Host.GameSeconds(1);
			Assert.True(t.cam1.enabled && !t.cam2.enabled && !t.enabled);
		}

		[Fact]
		public void J28_PlanksFlyApartOnceTheMasterPlankIsGone()
		{
			// The master plank has no components. The script only needs the object to exist, and
			// destroying it is what triggers the planks.
			var master = new GameObject("MasterPlank");
			var destroy = Make("Planks", g =>
			{
				var p = g.AddComponent<PlankDestroy>(); p.masterPlank = master;
				// Four planks with gravity-free rigidbodies, so any velocity the script gives them
				// stays unchanged afterwards.
				p.planks = Enumerable.Range(0, 4).Select(i => { var plank = new GameObject("Plank" + i); plank.AddComponent<Rigidbody>().useGravity = false; return plank; }).ToArray();
			}).GetComponent<PlankDestroy>();
			// While the master exists, canDestroy is true and the planks are at rest.
			Host.Frames(3);
			Assert.True(destroy.canDestroy);
			Assert.Equal(Vector3.zero, destroy.planks[0].rigidbody.velocity);
			// Unity's Destroy takes effect at the end of the frame, so the test waits four frames
			// before checking.
			UnityEngine.Object.Destroy(master);
			Host.Frames(4);
			Assert.False(destroy.canDestroy);
			// Each plank gets its own push: plank 0 goes up and to +x, plank 1 up and to -x, plank
			// 2 up and to -z, and plank 3 only up at 0.2.
			Near(new Vector3(0.2f, 0.4f, 0), destroy.planks[0].rigidbody.velocity);
			Near(new Vector3(-0.2f, 0.4f, 0), destroy.planks[1].rigidbody.velocity);
			Near(new Vector3(0, 0.4f, -0.2f), destroy.planks[2].rigidbody.velocity);
			Near(new Vector3(0, 0.2f, 0), destroy.planks[3].rigidbody.velocity);
			// One burst: the planks do not keep speeding up on later frames.
			Host.Frames(20);
			Near(new Vector3(0.2f, 0.4f, 0), destroy.planks[0].rigidbody.velocity);
		}

		[Fact]
		public void J28_ButtonTriggersStartWithCameraTargetOneAndTheMovingPlatformStill()
		{
			ButtonTrigger a = null; ButtonTrigger1 b = null; PlatformMover mover = null;
			// The tagged objects stand for the hero, player, force field and moving platform that
			// the button scripts look up by tag.
			Host.Build(() =>
			{
				new GameObject("Apple") { tag = "Parent" }; new GameObject("Player") { tag = "Player" }; new GameObject("ForceField") { tag = "forceField" };
				mover = new GameObject("Platform") { tag = "movingPlatform" }.AddComponent<PlatformMover>();
				a = new GameObject("Button").AddComponent<ButtonTrigger>(); b = new GameObject("Button1").AddComponent<ButtonTrigger1>();
				// dynamic lets one loop set cameraTarget1 and cameraTarget2 on two script types.
				// Target1 starts inactive and target2 active, so the assertions below can only
				// pass if the scripts flip both.
				foreach (dynamic t in new MonoBehaviour[] { a, b }) { var on = new GameObject("Target1"); on.SetActive(false); t.cameraTarget1 = on; t.cameraTarget2 = new GameObject("Target2"); }
			});
			// After one frame both scripts have shown target1, hidden target2 and disabled the
			// platform mover.
			Host.Frame();
			Assert.True(a.cameraTarget1.activeSelf && b.cameraTarget1.activeSelf);
			Assert.False(a.cameraTarget2.activeSelf || b.cameraTarget2.activeSelf);
			Assert.False(mover.enabled);
		}

		[Fact]
		public void J41_PlatformMoverSwingsBetweenItsTargetsOnACosine()
		{
			// targetA is at (0, 10, 0) and targetB at (20, 0, 0), with speed 0.25 cycles per
			// second, so one full swing takes 4 seconds.
			var mover = Make("Platform", g => { var m = g.AddComponent<PlatformMover>(); m.targetA = At(0, 10).gameObject; m.targetB = At(20, 0).gameObject; m.speed = 0.25f; });
			foreach (float t in new[] { 1f, 1.5f, 1f })
			{
				Host.GameSeconds(t);
				// k = cos(2π · 0.25 · t) · 0.5 + 0.5 runs from 1 (at targetA) to 0 (at targetB).
				// At t = 1, cos(π/2) = 0, so k = 0.5 and the platform is at the midpoint (10, 5,
				// 0). At t = 2.5, k ≈ 0.146, giving about (17.07, 1.46, 0). At t = 3.5, k ≈ 0.854,
				// giving about (2.93, 8.54, 0).
				float k = Mathf.Cos(Time.time * 0.25f * 2 * Mathf.PI) * 0.5f + 0.5f;
				Near(new Vector3(0, 10, 0) * k + new Vector3(20, 0, 0) * (1 - k), mover.transform.position, 0.05f);
			}
		}

		[Theory, InlineData(true), InlineData(false)]
		public void J41_MovingTargetOscillatesOnTheZeroPlane(bool vertical)
		{
			// The target starts at (3, 4, 5). Its z of 5 must be flattened to 0 on every frame.
			var target = Make("Target", g => { g.transform.position = new Vector3(3, 4, 5); g.AddComponent<MovingTarget>().isVertical = vertical; }).GetComponent<MovingTarget>();
			var seen = new List<Vector3>();
			while (Time.time < 12) { Host.Frame(); seen.Add(target.transform.position); }
			// After 12 seconds the script must have put the object on layer 16 and chosen a move
			// speed between 0.11 and 0.3.
			Assert.Equal(16, target.gameObject.layer);
			Assert.InRange(target.platformMoveSpeed, 0.11f, 0.3f);
			Assert.All(seen, p => Assert.Equal(0, p.z));
			// The vertical target swings y by 8 around 4, from -4 to 12, with x held at 3. The
			// horizontal one swings x by 4 around 3, from -1 to 7, with y held at 4. Precision 0
			// rounds the extremes to whole numbers.
			float range = vertical ? 8 : 4, mid = vertical ? 4 : 3;
			Assert.Equal(mid + range, seen.Max(p => vertical ? p.y : p.x), 0);
			Assert.Equal(mid - range, seen.Min(p => vertical ? p.y : p.x), 0);
			Assert.All(seen, p => Assert.Equal(vertical ? 3 : 4, vertical ? p.x : p.y, 4));
		}

		[Fact]
		public void J42_FootStepPlaysTheSurfaceEffectAndSound()
		{
			// The Dust prefab carries a particle emitter and StopEmittingAfterDelay, so the copy
			// spawned by a footstep can be checked for emitting and then stopping.
			var effect = Host.Prefab(new GameObject("Dust"));
			effect.AddComponent<ParticleEmitter>(); effect.AddComponent<StopEmittingAfterDelay>();
			var clip = new AudioClip();
			Make("Ground", g =>
			{
				// The ground's box is 10 × 1 × 10 centred at y = -1, so its top face is at y =
				// -0.5.
				g.transform.position = new Vector3(0, -1, 0);
				g.AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
				g.AddComponent<CollisionParticleEffect>().effect = effect;
				// volumeModifier 0.5 combines with the foot's baseFootAudioVolume of 0.8 to give
				// the expected 0.4.
				var s = g.AddComponent<CollisionSoundEffect>(); s.audioClip = clip; s.volumeModifier = 0.5f;
			});
			var foot = Make("Foot", g =>
			{
				// At y = 1 the foot is clear of the ground, so no dust is spawned in the first two
				// frames.
				g.transform.position = new Vector3(1, 1, 0);
				g.AddComponent<Foot>().baseFootAudioVolume = 0.8f;
				// The foot is kinematic and its collider a trigger, so moving it into the ground
				// reports an overlap instead of being pushed out.
				g.rigidbody.isKinematic = true; g.collider.isTrigger = true;
			});
			Host.Frames(2);
			Assert.Empty(Clones("Dust"));
			// At y = -0.2 the foot reaches into the ground. On the next frame exactly one Dust
			// copy appears at the foot's position, and the ground's clip plays on the foot at 0.5
			// × 0.8 = 0.4 volume, with the pitch within ±0.05 of 1.
			foot.transform.position = new Vector3(1, -0.2f, 0);
			Host.Frame();
			var dust = Clones("Dust").Single();
			Assert.Equal(foot.transform.position, dust.transform.position);
			Assert.True(foot.audio.isPlaying);
			Assert.Equal(clip, foot.audio.clip);
			Assert.Equal(0.4f, foot.audio.volume, 4);
			Assert.InRange(foot.audio.pitch, 0.95f, 1.05f);
			Assert.True(dust.particleEmitter.emit);
			// The spawned dust emits at first and has stopped by 0.15 seconds later.
			Host.GameSeconds(0.15f);
			Assert.False(dust.particleEmitter.emit);
		}

		[Theory, InlineData(typeof(LightningHorizontal), 0), InlineData(typeof(LightningVertical), 1)]
		public void J43_LightningHumsWhileTheHeroIsNear(Type type, int axis)
		{
			var hero = Make("Apple", g => g.tag = "Parent");
			var bolt = Make("Lightning", g => { g.AddComponent<AudioSource>().clip = new AudioClip(); g.AddComponent(type); });
			var far = Vector3.zero;
			// The horizontal bolt has a reach of 30 along x, and the vertical bolt 20 along y. far
			// holds that reach on the tested axis.
			far[axis] = axis == 0 ? 30 : 20;
			// The hero goes just inside, exactly at, just inside on the opposite side, and exactly
			// at the opposite bound. For the horizontal bolt these are x = 29.7, 30, -29.7 and
			// -30. The hum must play only at the two inside points, so the bound itself counts as
			// out of range.
			foreach (var at in new[] { far * 0.99f, far, -far * 0.99f, -far })
			{
				hero.transform.position = at;
				Host.Frame();
				Assert.Equal(at != far && at != -far, bolt.audio.isPlaying);
			}
			// Two plays show the hum is started again each time the hero comes back into range,
			// rather than once.
			Assert.Equal(2, bolt.audio.played.Count);
		}

		[Fact]
		public void J43_LeafStopsSwayingWhileTheHeroStandsInIt()
		{
			// The hero starts at (5, 0, 0), outside the bush's unit trigger at the origin, and has
			// a CharacterController.
			var hero = Make("Apple", g => { g.tag = "Parent"; g.transform.position = new Vector3(5, 0, 0); g.AddComponent<CharacterController>(); });
			var leaf = new GameObject("Leaf").AddComponent<Animation>();
			leaf.clip = new AnimationClip { name = "Sway" };
			Make("Bush", g => { g.AddComponent<BoxCollider>().isTrigger = true; g.AddComponent<LeafSway>().leaf = leaf.gameObject; });
			// The leaf is already playing before the first frame, and the script must have set its
			// wrap mode to loop.
			leaf.Play();
			Host.Frame();
			Assert.Equal(WrapMode.Loop, leaf.wrapMode);
			// Standing the hero in the bush stops the leaf within two frames, and moving it back
			// out restarts the sway on the next frame.
			hero.transform.position = Vector3.zero;
			Host.Frames(2);
			Assert.False(leaf.isPlaying);
			hero.transform.position = new Vector3(5, 0, 0);
			Host.Frame();
			Assert.True(leaf.isPlaying);
		}

		[Fact]
		public void J50_GizmoMarkersDoNothingAtRunTime()
		{
			// Four marker scripts are added to one object, which holds five components once the
			// Transform is counted.
			var marker = Make("Marker", g => { g.AddComponent<AutoWayPoint>(); g.AddComponent<PlatformTarget>(); g.AddComponent<SpawnPoint>(); g.AddComponent<W2Boss_TntSpawnPoint>(); });
			marker.transform.position = new Vector3(1, 2, 3);
			// Ten frames later the marker has not moved, has no added components, no other object
			// exists in the scene, and nothing has been logged.
			Host.Frames(10);
			Assert.Equal(new Vector3(1, 2, 3), marker.transform.position);
			Assert.Equal(5, marker.GetComponents<Component>().Length);
			Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(GameObject)));
			Assert.Empty(Host.Log);
		}

		/// <summary>A camo missile prefab: a small solid box flying without gravity.</summary>
		static GameObject Missile()
		{
			var m = Shot("Missile");
			// The missile's collider is a 0.2 box, small enough to fly through the fire point's
			// surroundings and hit only what it is aimed at.
			m.tag = "camoMissile";
			m.AddComponent<BoxCollider>().size = Vector3.one * 0.2f;
			return m;
		}
		/// <summary>
		/// Holds the mouse button down at the screen point for exactly one frame and then releases
		/// it, so a script that fires on a press sees one press.
		/// </summary>
		static void Click(Vector3 screen) { Host.Mouse(screen, true); Host.Frame(); Host.Mouse(screen, false); }

		[Fact]
		public void J29_MissileOnTheTargetRaisesThePlatformsForAWhile()
		{
			var main = Camera().GetComponent<Camera>();
			var cam2 = new GameObject("Camera2").AddComponent<Camera>();
			// The main camera sits at z = -20 looking toward the scene, with the fire point at
			// (-10, 0, -0.5) and the target box at the origin.
			main.transform.position = new Vector3(0, 0, -20);
			var missile = Missile();
			var firePoint = At(-10, 0, -0.5f);
			CamoShoot_UI gun = null;
			TargetTriggerW5 target = null;
			Host.Build(() =>
			{
				gun = new GameObject("Apple").AddComponent<CamoShoot_UI>();
				gun.gameObject.AddComponent<AudioSource>();
				gun.camera1 = main; gun.camera2 = cam2; gun.missilePrefab = missile.transform; gun.firePoint = firePoint.gameObject; gun.character = gun.transform; gun.weaponSound = new AudioClip();
				target = Box("Target", Vector3.zero).AddComponent<TargetTriggerW5>();
				target.mainCamera = main; target.camera2 = cam2; target.cameraStartPoint = At(0, 5); target.cameraEndPoint = At(40, 5);
				// Nine platforms. Index 0 is left out of every check below, so only platforms 1 to
				// 8 are tested.
				target.platform = Enumerable.Range(0, 9).Select(i => new GameObject("Platform" + i)).ToArray();
			});
			Host.Frame();
			Assert.All(target.platform.Skip(1), p => Assert.False(p.activeSelf));
			// One click at (512, 384) fires one missile at 20 along +x. missilesLeft counts shots
			// fired, so it reads 1, and the weapon sound is the only clip played on the gun.
			Click(new Vector3(512, 384, 0));
			var shot = Clones("Missile").Single();
			Near(new Vector3(20, 0, 0), shot.rigidbody.velocity);
			Assert.Equal(1, gun.missilesLeft);
			Assert.Equal(gun.weaponSound, gun.audio.played.Single());
			while (!cam2.enabled && Time.time < 1) Host.Frame();
			Assert.False(main.enabled);
			// At the hit only platform 1 is raised. About 0.31 seconds later platform 2 follows,
			// so the platforms appear one by one roughly 0.3 seconds apart.
			Assert.True(target.platform[1].activeSelf && !target.platform[2].activeSelf);
			float hit = Time.time;
			Host.GameSeconds(0.31f);
			Assert.True(target.platform[2].activeSelf && !target.platform[3].activeSelf);
			// About 3.7 seconds after the hit all eight are up, the view is back on the main
			// camera, and the second camera has travelled past x = 30 toward its end point at x =
			// 40.
			Host.GameSeconds(3.4f);
			Assert.True(target.platform[8].activeSelf && main.enabled && !cam2.enabled);
			Assert.True(cam2.transform.position.x > 30);
			// At 8.71 seconds after the hit platform 1 is down again while platform 2 is still up,
			// so the platforms go down in the order they came up. Within 3.6 more seconds all of
			// them are down.
			Host.GameSeconds(hit + 8.71f - Time.time);
			Assert.False(target.platform[1].activeSelf);
			Assert.True(target.platform[2].activeSelf);
			Host.GameSeconds(3.6f);
			Assert.All(target.platform.Skip(1), p => Assert.False(p.activeSelf));
		}

		/// <summary>HeroTests' level of the hero family, with more objects (and hero scripts) built into the same scene.</summary>
		static GameObject Level(string family, Action<GameObject> more)
		{
			GameObject hero = null;
			Host.Build(() => { hero = HeroTests.Scene(family); more(hero); });
			// Five frames let the scene's startup scripts run. The loop then waits until
			// Time.timeScale is back to 1, so each test begins in normal time.
			Host.Frames(5);
			while (Time.timeScale != 1) Host.Frame();
			return hero;
		}
		/// <summary>
		/// Returns the first MonoBehaviour on the object whose type name contains the fragment, or
		/// null if none matches or it is not a T. This lets one call reach the family-specific
		/// variant of a script, such as a …Controller or …EnemyDestroyPlayer class.
		/// </summary>
		static T Script<T>(GameObject hero, string name) where T : class { return hero.GetComponents<MonoBehaviour>().FirstOrDefault(m => m.GetType().Name.Contains(name)) as T; }

		/// <summary>Wires a script's unset scene references: objects to the given one, the player or target to the hero, a prefab, a path ahead, named clips.</summary>
		static void Wire(Component c, GameObject to, Transform hero, Transform prefab)
		{
			// Only public fields that are still null or hold an empty array are filled, so
			// anything the test set by hand is kept. Fields of other types are left alone.
			foreach (var f in c.GetType().GetFields().Where(f => f.GetValue(c) == null || (f.GetValue(c) as Array)?.Length == 0))
			{
				Type t = f.FieldType;
				// A Transform field named player or target gets the hero and any other Transform
				// gets the prefab. A Transform[] gets a two-point path from the script's own
				// position to the same x and y at z = 100. Each AudioClip field gets a new clip
				// named after the field, which is how later checks can find clips such as
				// "enemyPop" by name.
				if (t == typeof(GameObject)) f.SetValue(c, to);
				else if (t == typeof(Transform)) f.SetValue(c, f.Name == "player" || f.Name == "target" ? hero : prefab);
				else if (t == typeof(Transform[])) f.SetValue(c, new[] { c.transform, At(c.transform.position.x, c.transform.position.y, 100) });
				else if (t == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
			}
		}

		/// <summary>
		/// Each row gives the death trigger, the hero family, the death animation the enemy should
		/// show (null for none), the patrol script to add (null for none), the seconds before the
		/// enemy goes, and how far above the enemy the stars appear. For bats, "batWingFlap" means
		/// the flap must stop rather than start.
		/// </summary>
		[Theory]
		[InlineData(typeof(BatDeathTrigger_Camo), "Camo", "batWingFlap", typeof(BatPatrol), 0f)]
		[InlineData(typeof(BatDeathTrigger_DashVampire), "DashVampire", "batWingFlap", typeof(BatPatrol), 0f)]
		[InlineData(typeof(BatDeathTrigger_Vampire), "Vampire", "batWingFlap", typeof(BatPatrol), 0f)]
		[InlineData(typeof(ChainSawDeathTrigger_Blue), "Blue", "ChainSawDeath", typeof(ChainsawPatrol), 1f, 0f)]
		[InlineData(typeof(ChainSawDeathTrigger_Camo), "Camo", "ChainSawDeath", typeof(ChainsawPatrol), 1f, 0f)]
		[InlineData(typeof(ChainSawDeathTrigger_Pink), "Pink", "ChainSawDeath", typeof(ChainsawPatrol), 1f, 0f)]
		[InlineData(typeof(ChainsawDeathTrigger_Yellow), "Yellow", "ChainSawDeath", typeof(ChainsawPatrol), 1f, 0f)]
		[InlineData(typeof(ChefWormDeathTrigger), "Red", "chef_die", null)]
		[InlineData(typeof(ChefWormDeathTrigger_Blue), "Blue", "chef_die", null)]
		[InlineData(typeof(ChefWormDeathTrigger_Camo), "Camo", "chef_die", null)]
		[InlineData(typeof(ChefWormDeathTrigger_DashVampire), "DashVampire", "chef_die", null)]
		[InlineData(typeof(ChefWormDeathTrigger_Pink), "Pink", "chef_die", null)]
		[InlineData(typeof(ChefWormDeathTrigger_Stone), "Stone", "chef_die", null)]
		[InlineData(typeof(ChefWormDeathTrigger_Vampire), "Vampire", "chef_die", null)]
		[InlineData(typeof(Chef_Worm_Death_Trigger_Platformer), "Yellow", "chef_die", null)]
		[InlineData(typeof(Dash_WormDeathTrigger), "Dash", "wormdie", typeof(WormPatrol))]
		[InlineData(typeof(ElfWormDeathTrigger), "Red", null, typeof(ElfPatrol), 0f)]
		[InlineData(typeof(FighterPilotDeathTrigger_Blue), "Blue", "PlaneDeath", typeof(FighterPilotPatrol))]
		[InlineData(typeof(FighterPilotDeathTrigger_Camo), "Camo", "PlaneDeath", typeof(FighterPilotPatrol))]
		[InlineData(typeof(FighterPilotDeathTrigger_Stone), "Stone", "PlaneDeath", typeof(FighterPilotPatrol))]
		[InlineData(typeof(FlyingWormDeathTrigger), "Red", "BookDeath", null)]
		[InlineData(typeof(FlyingWormDeathTrigger_Blue), "Blue", "BookDeath", null)]
		[InlineData(typeof(FlyingWormDeathTrigger_Camo), "Camo", "BookDeath", null)]
		[InlineData(typeof(FlyingWormDeathTrigger_Pink), "Pink", "BookDeath", null)]
		[InlineData(typeof(FlyingWormDeathTrigger_Platformer), "Yellow", "BookDeath", null)]
		[InlineData(typeof(FlyingWormDeathTrigger_Stone), "Stone", "BookDeath", null)]
		[InlineData(typeof(HandDeathTrigger_Blue), "Blue", "HandDeath", typeof(HandPatrol), 1f, 0f)]
		[InlineData(typeof(HandDeathTrigger_Camo), "Camo", "HandDeath", typeof(HandPatrol), 1f, 0f)]
		[InlineData(typeof(HandDeathTrigger_Pink), "Pink", "HandDeath", typeof(HandPatrol), 1f, 0f)]
		[InlineData(typeof(HandDeathTrigger_Vampire), "Vampire", "HandDeath", typeof(HandPatrol), 1f, 0f)]
		[InlineData(typeof(IceWormDeathTrigger), "Red", "wormdie", typeof(IceWormPatrol))]
		[InlineData(typeof(IceWormDeathTrigger_Blue), "Blue", "wormdie", typeof(IceWormPatrol))]
		[InlineData(typeof(IceWormDeathTrigger_Camo), "Camo", "wormdie", typeof(IceWormPatrol))]
		[InlineData(typeof(PirateDeathTrigger_Blue), "Blue", "PirateDeath", typeof(PirateWormPatrol), 0.7f)]
		[InlineData(typeof(PirateWormDeathTrigger), "Red", "PirateDeath", typeof(PirateWormPatrol), 0.7f)]
		[InlineData(typeof(PirateWormDeathTrigger_Camo), "Camo", "PirateDeath", typeof(PirateWormPatrol), 0.7f)]
		[InlineData(typeof(PirateWormDeathTrigger_Platformer), "Yellow", "PirateDeath", typeof(PirateWormPatrol), 0.7f)]
		[InlineData(typeof(PirateWormDeathTrigger_Stone), "Stone", "PirateDeath", typeof(PirateWormPatrol))]
		[InlineData(typeof(PumpkinDeathTrigger_Vampire), "Vampire", "PumpkinJump", typeof(PumpkinPatrol), 2f, 0f)]
		[InlineData(typeof(RedWormDeathTrigger), "Red", "wormdie", typeof(RedWormPatrol))]
		[InlineData(typeof(RedWormDeathTrigger_Blue), "Blue", "wormdie", typeof(RedWormPatrol))]
		[InlineData(typeof(RedWormDeathTrigger_Camo), "Camo", "wormdie", typeof(RedWormPatrol))]
		[InlineData(typeof(RedWormDeathTrigger_Dash), "DashVampire", "wormdie", typeof(RedWormPatrol))]
		[InlineData(typeof(RedWormDeathTrigger_Platformer), "Yellow", "wormdie", typeof(RedWormPatrol))]
		[InlineData(typeof(RedWormDeathTrigger_Stone), "Stone", "wormdie", typeof(RedWormPatrol))]
		[InlineData(typeof(RedWormDeathTrigger_Vampire), "Vampire", "wormdie", typeof(RedWormPatrol))]
		[InlineData(typeof(SpiderDeathTrigger), "Red", "spiderDeath", typeof(turretIA), 1f, 0f)]
		[InlineData(typeof(WormDeathTrigger), "Red", "wormdie", typeof(WormPatrol))]
		[InlineData(typeof(WormDeathTrigger_Blue), "Blue", "wormdie", typeof(WormPatrol))]
		[InlineData(typeof(WormDeathTrigger_Camo), "Camo", "wormdie", typeof(WormPatrol))]
		[InlineData(typeof(WormDeathTrigger_DashVampire), "DashVampire", "wormdie", typeof(WormPatrol))]
		[InlineData(typeof(WormDeathTrigger_Pink), "Pink", "wormdie", typeof(WormPatrol))]
		[InlineData(typeof(WormDeathTrigger_Stone), "Stone", "wormdie", typeof(WormPatrol))]
		[InlineData(typeof(WormDeathTrigger_Vampire), "Vampire", "wormdie", typeof(WormPatrol))]
		public void J23_StompKillsTheEnemyAndBouncesTheHero(Type type, string family, string death, Type patrol, float wait = 1, float starsUp = 2)
		{
			var hero = Level(family, h => { });
			// These scripts are found by name fragment because each family has its own class.
			// score stays null for families without a DashScore script.
			dynamic controller = Script<MonoBehaviour>(hero, "Controller");
			var hurt = Script<Behaviour>(hero, "EnemyDestroyPlayer");
			dynamic score = Script<MonoBehaviour>(hero, "DashScore");
			var stars = Host.Prefab(new GameObject("Stars"));
			var shot = Shot("Shot");
			GameObject enemy = null;
			Behaviour guard = null;
			Host.Build(() =>
			{
				// Only the spider trigger gets an enemy tagged "spider". Every other enemy is
				// untagged.
				enemy = new GameObject("Enemy") { tag = type == typeof(SpiderDeathTrigger) ? "spider" : "Untagged" };
				enemy.transform.position = new Vector3(5, 1, 0);
				enemy.AddComponent<Rigidbody>().isKinematic = true; enemy.AddComponent<Animation>(); enemy.AddComponent<AudioSource>();
				// RedWormPatrol rows also get a CharacterController on the enemy.
				if (patrol == typeof(RedWormPatrol)) enemy.AddComponent<CharacterController>();
				if (patrol != null)
				{
					// The patrol's GameObject fields are wired to a child Body that has its own
					// animation and renderer, so the patrol works on the body while the death
					// trigger works on the enemy.
					var body = new GameObject("Body");
					body.AddComponent<Animation>(); body.AddComponent<Renderer>();
					body.transform.parent = enemy.transform;
					Wire(guard = (Behaviour)enemy.AddComponent(patrol), body, hero.transform, shot.transform);
				}
				var trigger = new GameObject("DeathTrigger");
				trigger.transform.parent = enemy.transform;
				// The trigger is centred 1.5 above the enemy and measures 2 × 1 × 2, so it covers
				// x from 4 to 6 and y from 2 to 3 in world space.
				trigger.transform.localPosition = new Vector3(0, 1.5f, 0);
				var box = trigger.AddComponent<BoxCollider>();
				box.isTrigger = true; box.size = new Vector3(2, 1, 2);
				Wire(trigger.AddComponent(type), enemy, hero.transform, stars.transform);
				// A separate trigger box overlaps the death trigger at y = 2.5.
				Box("Rock", new Vector3(5, 2.5f, 0), true);
			});
			var anim = enemy.animation;
			// The enemy flaps before any stomp. Each row then checks that it is still active and
			// flapping after two frames, so neither script kills it before it is stomped.
			anim["batWingFlap"].wrapMode = WrapMode.Loop;
			anim.Play("batWingFlap");
			Host.Frames(2);
			Assert.True(enemy.activeSelf && anim.IsPlaying("batWingFlap"));
			// The hero is dropped from 4.05. The loop waits up to 50 frames for the first frame
			// whose vertical speed turns upward, which is the bounce.
			hero.transform.position = new Vector3(5, 4.05f, 0);
			for (int i = 0; i < 50 && controller.movement.verticalSpeed <= 0; i++) Host.Frame();
			// launch = √(2 · 5 · gravity) is the speed that lifts the hero 5 units (from v² =
			// 2gh). With gravity 20 that is √200 ≈ 14.14. The range allows up to 0.05 seconds of
			// gravity to have been taken off already, so the lower bound is about 13.14.
			float launch = Mathf.Sqrt(2 * 5 * (float)controller.movement.gravity);
			Assert.InRange((float)controller.movement.verticalSpeed, launch - 0.05f * (float)controller.movement.gravity, launch);
			// The patrol is stopped by the stomp: the pumpkin through a speed of 0, and every
			// other patrol by being disabled.
			if (guard != null) Assert.True(guard is PumpkinPatrol ? ((PumpkinPatrol)guard).speed == 0 : !guard.enabled);
			if (death == "batWingFlap") Assert.False(anim.IsPlaying(death));
			else if (death != null) Assert.Equal(death, anim.current);
			// These clip names come from Wire naming each AudioClip after its field, so a pop is
			// any enemyPop or pumpkinExplode clip played at a point.
			Func<bool> popped = () => AudioSource.playedAtPoint.Any(c => c.name == "enemyPop" || c.name == "pumpkinExplode");
			// For rows that wait, the hero's hurt script stays off until the enemy is gone. At
			// 0.05 seconds before the wait ends there is still no pop and no stars. The loop then
			// runs until the enemy is destroyed or deactivated.
			if (wait > 0)
			{
				Assert.False(hurt.enabled);
				Host.GameSeconds(wait - 0.05f);
				Assert.True(enemy.activeSelf);
				Assert.False(popped() || hurt.enabled);
				Assert.Empty(Clones("Stars"));
				while (enemy && enemy.activeSelf) Host.Frame();
			}
			// Only the Dash and IceWorm triggers leave the enemy object in place. Every other
			// trigger destroys it, which Unity's bool test reads as false.
			Assert.Equal(type.Name.Contains("Dash") || type.Name.StartsWith("IceWorm"), (bool)enemy);
			// Exactly one Stars copy appears within 0.5 of (5, 1 + starsUp, 0). The hurt script is
			// back on, and every trigger except the elf's has played a pop.
			Near(new Vector3(5, 1 + starsUp, 0), Clones("Stars").Single().transform.position, 0.5f);
			Assert.True(hurt.enabled);
			Assert.True(popped() || type == typeof(ElfWormDeathTrigger));
			// Only the three dash-worm triggers let the score count a kill, and this is checked
			// only when the family has a DashScore script.
			if (score != null) Assert.Equal(type == typeof(Dash_WormDeathTrigger) || type == typeof(RedWormDeathTrigger_Dash) || type == typeof(WormDeathTrigger_DashVampire), score.canAddKill);
		}

		/// <summary>An enemy with its death trigger 1.5 above it, both wired as in J23; the hero stomps it when put 3 above.</summary>
		static GameObject Stompable(string name, Vector3 at, Type patrol, Type trigger, GameObject hero, string tag = "Untagged")
		{
			var enemy = Enemy(name, at, g =>
			{
				// The patrol is wired to the enemy itself, with a fresh Shot prefab. The trigger
				// sits 1.5 above the enemy in world space before being made a child, and Wire
				// gives it a fresh Stars prefab.
				g.tag = tag;
				g.rigidbody.isKinematic = true; g.AddComponent<Renderer>();
				Wire(g.AddComponent(patrol), g, hero.transform, Shot("Shot").transform);
				var t = Box(name + "Trigger", at + new Vector3(0, 1.5f, 0), true);
				t.GetComponent<BoxCollider>().size = new Vector3(2, 1, 2);
				t.transform.parent = g.transform;
				Wire(t.AddComponent(trigger), g, hero.transform, Host.Prefab(new GameObject("Stars")).transform);
			});
			// The flap animation is set to loop here, because the stomp tests read the animation
			// after the enemy has been built.
			enemy.animation["batWingFlap"].wrapMode = WrapMode.Loop;
			return enemy;
		}

		[Fact]
		public void J23_PumpkinStompedWhileItsChargeRunsOutStillGivesTheHeroBack()
		{
			var hero = Level("Vampire", h => { });
			// The pumpkin is at (4, 1, 0) with its Vampire-family death trigger.
			var pumpkin = Stompable("Pumpkin", new Vector3(4, 1, 0), typeof(PumpkinPatrol), typeof(PumpkinDeathTrigger_Vampire), hero);
			Host.GameSeconds(3.5f); // awake from its first frame, so its first charge blows up at 5 s
			// The hero is dropped onto the pumpkin 3.5 seconds in. By about 6.1 seconds the
			// pumpkin is gone and the hero's hurt script is back on, even though the stomp
			// overlaps the charge's own end.
			hero.transform.position = new Vector3(4, 4.05f, 0);
			Host.GameSeconds(2.6f);
			Assert.False(pumpkin);
			Assert.True(hero.GetComponent<EnemyDestroyPlayer_Vampire>().enabled);
		}

		[Fact]
		public void J23_OnlyTheStompedSpiderPlaysItsDeath()
		{
			var hero = Level("Red", h => { });
			// Two spiders with the same trigger type stand 25 apart, and only the one at x = 5 is
			// stomped.
			var other = Stompable("OtherSpider", new Vector3(-20, 1, 0), typeof(turretIA), typeof(SpiderDeathTrigger), hero, "spider");
			var spider = Stompable("Spider", new Vector3(5, 1, 0), typeof(turretIA), typeof(SpiderDeathTrigger), hero, "spider");
			hero.transform.position = new Vector3(5, 4.05f, 0);
			Host.GameSeconds(0.3f);
			// Only the stomped spider plays spiderDeath, so the trigger affects just its own enemy
			// and not every object tagged "spider".
			Assert.Equal("spiderDeath", spider.animation.current);
			Assert.NotEqual("spiderDeath", other.animation.current);
		}

		[Fact]
		public void J23_DashVampireWormDiesUnderAParentWithoutTheController()
		{
			var hero = Level("DashVampire", h => { });
			// DestroyImmediate removes the controller before any further frame, so the trigger has
			// to handle a hero without it.
			UnityEngine.Object.DestroyImmediate(hero.GetComponent<DashVampireController>());
			var worm = Stompable("Worm", new Vector3(5, 1, 0), typeof(WormPatrol), typeof(WormDeathTrigger_DashVampire), hero);
			// At y = 2.5 the hero starts inside the worm's trigger (y from 2 to 3) instead of
			// dropping onto it.
			hero.transform.position = new Vector3(5, 2.5f, 0);
			// Within 1.1 seconds the worm is inactive, the hurt script is back on, and the score
			// label reads "100".
			Host.GameSeconds(1.1f);
			Assert.False(worm.activeSelf);
			Assert.True(hero.GetComponent<Dash_EnemyDestroyPlayer_Vampire>().enabled);
			Assert.Equal("100", hero.GetComponent<DashScore_Privalin>().scoreLabel.GetComponent<UILabel>().text);
		}

		[Fact]
		public void J23_RedWormPatrolTestSearchesOnAtItsLastPoint()
		{
			// A single null path point leaves the worm at its last point. With searchPlayer on and
			// the player at (3, 0, 0), it must move toward +x within three frames.
			var worm = Enemy("RedWorm", Vector3.zero, g => { var p = g.AddComponent<RedWormPatrolTest>(); p.pathpoint = new Transform[1]; p.player = At(3, 0); p.searchPlayer = true; });
			Host.Frames(3);
			Assert.True(worm.transform.position.x > 0);
		}

		[Theory, InlineData("Red"), InlineData("Blue"), InlineData("Camo"), InlineData("Pink"), InlineData("Vampire"), InlineData("Stone"), InlineData("Yellow")]
		public void J27_KeyOpensTheCageOnTheWayToTheFinish(string family)
		{
			GameObject key = null, cage = null, finish = null;
			dynamic keyCage = null;
			var hero = Level(family, h =>
			{
				// The cage is looked up by its tag in the hero scene. Only its child collider at x
				// = 6 opens it. A second, untagged-cage collider at x = -3 does not belong to the
				// cage.
				cage = GameObject.FindWithTag("Cage");
				Box("CageCollider", new Vector3(6, 1, 0), tag: "cageCollider").transform.parent = cage.transform;
				key = Box("Key", new Vector3(3, 1, 0), tag: "Key");
				finish = Box("Finish", new Vector3(9, 1, 0), tag: "Finish");
				Box("OtherCage", new Vector3(-3, 1, 0), tag: "cageCollider");
				keyCage = Script<MonoBehaviour>(h, "KeyCage");
				// Families whose hero has no KeyCage script get one added and wired: its
				// GameObject fields point at a new KeySpin object with an animation, and its
				// prefab Transform at a point at z = -10.
				if (keyCage == null) Wire(keyCage = h.AddComponent<KeyCage>(), new GameObject("KeySpin", typeof(Animation)), h.transform, At(0, 0, -10));
			});
			var controller = Script<Behaviour>(hero, "Controller");
			var player = GameObject.FindWithTag("Player");
			var ring = GameObject.FindWithTag("keyRing");
			Assert.True(((GameObject)keyCage.animatedKey).animation.IsPlaying("KeySpin"));
			// Walking left for 1.5 seconds does not get the hero past x = -2.1, leaves the cage
			// active and plays nothing at a point, so the box at x = -3 opens nothing.
			Host.Press(KeyCode.LeftArrow);
			Host.Seconds(1.5f);
			Host.Release(KeyCode.LeftArrow);
			Assert.True(cage.activeSelf && hero.transform.position.x > -2.1f);
			Assert.Empty(AudioSource.playedAtPoint);
			Host.Press(KeyCode.RightArrow);
			// Walking right, up to 200 frames, until the key becomes a child of the hero. The key
			// then sits 3 from the Player object. The key ring is hidden, the controller and
			// animation scripts are off, and KeyCollect is playing.
			for (int i = 0; i < 200 && key.transform.parent == null; i++) Host.Frame();
			Assert.Equal(hero.transform, key.transform.parent);
			Assert.Equal(3, (key.transform.position - player.transform.position).magnitude, 3);
			Assert.False(ring.activeSelf || controller.enabled || Script<Behaviour>(hero, "Animation").enabled);
			Assert.Equal("KeyCollect", player.animation.current);
			// keySound may be played either at a point or on the hero, so both lists are searched.
			// "bashka" must be the last clip played on the hero.
			Assert.Contains("keySound", AudioSource.playedAtPoint.Concat(hero.audio.played).Select(c => c.name));
			Assert.Equal("bashka", hero.audio.played.Last().name);
			// The spin stops within 0.05 seconds. The key stays visible until about 1.95 seconds
			// and is gone by 2.05 seconds, when the controller comes back on.
			Host.GameSeconds(0.05f);
			Assert.False(((GameObject)keyCage.animatedKey).animation.IsPlaying("KeySpin"));
			Host.GameSeconds(1.9f);
			Assert.True(key.activeSelf);
			Host.GameSeconds(0.1f);
			Assert.False(key.activeSelf);
			Assert.True(controller.enabled);
			// The hero keeps walking right until it reaches the cage collider at x = 6, which
			// deactivates the cage and plays cageOpen last at a point. 0.3 seconds later a cheer
			// is played.
			for (int i = 0; i < 200 && cage.activeSelf; i++) Host.Frame();
			Assert.False(cage.activeSelf);
			Assert.Equal("cageOpen", AudioSource.playedAtPoint.Last().name);
			Host.GameSeconds(0.3f);
			Assert.Contains(AudioSource.playedAtPoint.Last().name, new[] { "hoorah", "greenWoohoo" });
			var hurt = Script<Behaviour>(hero, "EnemyDestroyPlayer");
			// The hurt script turns off within 300 frames, by which time the hero has passed x = 7
			// toward the finish at x = 9.
			for (int i = 0; i < 300 && hurt.enabled; i++) Host.Frame();
			Assert.False(hurt.enabled);
			Assert.True(hero.transform.position.x > 7);
		}

		/// <summary>Where the world point shows through the main camera, for a mouse click on it.</summary>
		static Vector3 OnScreen(Vector3 world)
		{
			var cam = UnityEngine.Camera.main;
			// The point is taken into camera space, where the camera looks along +z, so it must be
			// in front of the camera (z > 0). t is the tangent of half the vertical field of view.
			Vector3 p = cam.transform.InverseTransformPoint(world);
			float t = Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
			// x/z/t gives -1 to 1 across the visible height. Multiplying by height/width applies
			// the aspect ratio to the horizontal axis, and the result is mapped to pixels. For
			// example, a point on the camera's axis lands at (width/2, height/2), and a point with
			// y/z equal to t lands on the top edge.
			return new Vector3((p.x / p.z / t * Screen.height / Screen.width + 1) * Screen.width / 2, (p.y / p.z / t + 1) * Screen.height / 2, 0);
		}

		[Fact]
		public void J29_CamoHeroShootsTheBridgeWithItsMouseAimedMissiles()
		{
			GameObject bridge = null, crate = null;
			GameObject[] spans = null;
			CamoShoot shoot = null;
			TNTDestroy tnt = null;
			var hero = Level("Camo", h =>
			{
				// The bridge box is at (6, 3, 0) and holds three spans. A crate trigger tagged
				// tntcrate sits at (5, 0.5, 0).
				bridge = Box("TntBridge", new Vector3(6, 3, 0));
				spans = new[] { new GameObject("Bridge0"), new GameObject("Bridge1"), new GameObject("Bridge2") };
				bridge.AddComponent<TNTDestroyBridge>().bridges = spans;
				crate = Box("Crate", new Vector3(5, 0.5f, 0), true, "tntcrate");
				shoot = h.GetComponent<CamoShoot>();
				// The missile prefab carries TNTDestroy with its own explosion prefab and sound,
				// and it is fired from one unit right of and one unit above the hero.
				tnt = Missile().AddComponent<TNTDestroy>();
				tnt.explosion = Host.Prefab(new GameObject("Explosion")).transform; tnt.explodeSound = new AudioClip();
				shoot.missilePrefab = tnt.transform;
				shoot.firePoint = new GameObject("FirePoint");
				shoot.firePoint.transform.parent = h.transform;
				shoot.firePoint.transform.localPosition = new Vector3(1, 1, 0);
			});
			var label = shoot.missileLabel.GetComponent<UILabel>();
			// Three clicks are refused in turn. The first comes with camo off. The second comes
			// with the second camera active. The third comes with camo on but canCount still
			// false. Each must leave no missile in the scene.
			Click(OnScreen(bridge.transform.position));
			Assert.Empty(Clones("Missile"));
			shoot.camera1.enabled = false; shoot.camera2.enabled = true;
			Click(OnScreen(bridge.transform.position));
			Assert.Empty(Clones("Missile"));
			shoot.camera1.enabled = true; shoot.camera2.enabled = false;
			shoot.camo = true;
			Click(OnScreen(bridge.transform.position));
			Assert.Empty(Clones("Missile"));
			// With canCount set and 5.1 seconds waited, the fourth click fires.
			shoot.canCount = true;
			Host.GameSeconds(5.1f);
			Click(OnScreen(bridge.transform.position));
			var missile = Clones("Missile").Single();
			// The missile flies at 20, within 1° of the line to (6, 3, -0.5). missilesLeft counts
			// shots fired, so it reads 1, and the label shows 5 minus that, "4 / 5", from the next
			// frame.
			Assert.Equal(20, missile.rigidbody.velocity.magnitude, 3);
			Assert.True(Vector3.Angle(missile.rigidbody.velocity, new Vector3(6, 3, -0.5f) - missile.transform.position) < 1);
			Assert.Equal(shoot.weaponSound, hero.audio.played.Last());
			Assert.Equal(1, shoot.missilesLeft);
			Host.Frame();
			Assert.Equal("4 / 5", label.text);
			// Within half a second the bridge box and the first two spans are destroyed, while the
			// third span and the crate remain.
			Host.GameSeconds(0.5f);
			Assert.False(bridge || spans[0] || spans[1]);
			Assert.True(spans[2] && crate);
			// A click straight after the last shot does nothing, so the gun has a cooldown.
			Click(OnScreen(new Vector3(6, 0, 0)));
			Assert.Equal(1, shoot.missilesLeft);
			// Four more shots, 3.1 seconds apart, bring the count to 5 and the label to "0 / 5". A
			// sixth click after another 3.1 seconds fires nothing, so five is the limit.
			for (int i = 0; i < 4; i++) { Host.GameSeconds(3.1f); Click(OnScreen(new Vector3(6, 0, 0))); }
			Host.Frame();
			Assert.Equal(5, shoot.missilesLeft);
			Assert.Equal("0 / 5", label.text);
			Host.GameSeconds(3.1f);
			Click(OnScreen(new Vector3(6, 0, 0)));
			Assert.Equal(5, shoot.missilesLeft);
			// Half a second later the crate is destroyed. There is a single Explosion copy between
			// x = 4.2 and 5, and the TNT sound is the only clip played at a point.
			Host.GameSeconds(0.5f);
			Assert.False(crate);
			Assert.InRange(Clones("Explosion").Single().transform.position.x, 4.2f, 5);
			Assert.Equal(tnt.explodeSound, AudioSource.playedAtPoint.Single());
		}

		[Fact]
		public void J29_ShootUIFiresNoMoreThanFiveMissilesWhileTheHeroStandsOnTheGround()
		{
			var missile = Missile();
			CamoShoot_UI gun = null;
			Level("Red", h =>
			{
				gun = h.AddComponent<CamoShoot_UI>();
				gun.camera1 = new GameObject("Camera1").AddComponent<Camera>(); gun.camera2 = new GameObject("Camera2").AddComponent<Camera>();
				gun.missilePrefab = missile.transform; gun.firePoint = h; gun.character = h.transform; gun.weaponSound = new AudioClip();
			});
			// Six clicks 3.1 seconds apart. With the waits above the cooldown, only the cap of
			// five can stop the sixth.
			for (int i = 0; i < 6; i++) { Click(OnScreen(new Vector3(6, 0, 0))); Host.GameSeconds(3.1f); }
			Assert.Equal(5, gun.missilesLeft);
		}

		[Fact]
		public void J31_TenSeedsFillTheCounterAndEarnTheGoldenSeed()
		{
			SeedManager manager = null;
			GameObject[] seeds = null;
			GameObject finish = null;
			UILabel label = null;
			var pop = Host.Prefab(new GameObject("SeedPop"));
			var hero = Level("Red", h =>
			{
				// The counter label is found by its "Label" tag. The golden-seed particle object
				// starts with emitting off.
				label = new GameObject("SeedLabel") { tag = "Label" }.AddComponent<UILabel>();
				finish = new GameObject("GoldenSeedParticle");
				finish.AddComponent<ParticleEmitter>().emit = false;
				// Ten trigger seeds one unit apart from x = 2 to x = 11, each with its own pop
				// prefab and "pick" clip.
				seeds = Enumerable.Range(0, 10).Select(i => Box("Seed" + i, new Vector3(2 + i, 1, 0), true, "seed")).ToArray();
				foreach (var seed in seeds) { var d = seed.AddComponent<SeedDestroy>(); d.seedParticle = pop; d.seedSound = new AudioClip { name = "pick" }; }
				h.AddComponent<ApplePickup>();
				manager = h.AddComponent<SeedManager>();
				manager.seedParticle = finish; manager.seedSound = new AudioClip { name = "allSeeds" };
			});
			Assert.False(finish.activeSelf);
			Assert.Equal("0 / 10", label.text);
			Host.Press(KeyCode.RightArrow);
			while (seeds[0].activeSelf && Time.time < 10) Host.Frame();
			Assert.Equal(1, manager.seedCount);
			Assert.Equal(seeds[0].transform.position, Clones("SeedPop").Single().transform.position);
			Assert.Equal("pick", hero.audio.played.Last().name);
			// The label catches up one frame after the pickup, and gotAllSeeds stays false with
			// only one seed.
			Host.Frame();
			Assert.Equal("1 / 10", label.text);
			Assert.False(hero.GetComponent<ApplePickup>().gotAllSeeds);
			while (seeds[9].activeSelf && Time.time < 20) Host.Frame();
			Host.Frames(3);
			Assert.Equal(10, manager.seedCount);
			Assert.Equal("10 / 10", label.text);
			Assert.True(finish.activeSelf && finish.particleEmitter.emit);
			Assert.True(hero.GetComponent<ApplePickup>().gotAllSeeds);
			Assert.Equal(1, hero.audio.played.Count(c => c.name == "allSeeds"));
			Assert.Equal(10, hero.audio.played.Count(c => c.name == "pick"));
		}

		[Fact]
		public void J28_SixFireRingsRevealTheKeyInSlowMotion()
		{
			FireRingProgressionLvl5_6 rings = null;
			GameObject key = null;
			GameObject[] points = null;
			var hero = Level("Red", h =>
			{
				key = new GameObject("KeyParent") { tag = "Key" };
				// Six trigger points tagged firePoint, one unit apart from x = 2 to x = 7.
				points = Enumerable.Range(0, 6).Select(i => Box("FirePoint" + i, new Vector3(2 + i, 1, 0), true, "firePoint")).ToArray();
				rings = h.AddComponent<FireRingProgressionLvl5_6>();
				rings.camera1 = new GameObject("Camera1").AddComponent<Camera>(); rings.camera2 = new GameObject("Camera2").AddComponent<Camera>();
				rings.key = new GameObject("Key"); rings.key.AddComponent<Animation>();
				rings.ding = new AudioClip { name = "ding" }; rings.keyDing = new AudioClip { name = "keyDing" };
			});
			Assert.False(key.activeSelf || rings.camera2.enabled);
			Host.Press(KeyCode.RightArrow);
			while (points[5].activeSelf && Time.time < 10) Host.Frame();
			Assert.All(points, p => Assert.False(p.activeSelf));
			Assert.Equal(6, rings.fireCount);
			Assert.Equal(new[] { "ding", "ding", "ding", "ding", "ding", "keyDing" }, hero.audio.played.Where(c => c.name.Contains("ing")).Select(c => c.name));
			Host.Frame();
			// One frame after the sixth ring, time is slowed to 0.0001 and the view switches to
			// the second camera.
			Assert.Equal(0.0001f, Time.timeScale);
			Assert.True(rings.camera2.enabled && !rings.camera1.enabled);
			// The slowed stretch is measured with Host.Seconds rather than GameSeconds. KeySpin's
			// speed of 10000 is 1 / 0.0001, so the key spins at its normal visible rate despite
			// the slowdown.
			Host.Seconds(0.6f);
			Assert.True(key.activeSelf);
			Assert.Equal(10000, rings.key.animation["KeySpin"].speed, 0);
			// Time is still slowed about 2.4 seconds in and back to 1 by 2.7 seconds, with the
			// first camera restored and canSpawn cleared so the reveal runs once.
			Host.Seconds(1.8f);
			Assert.Equal(0.0001f, Time.timeScale);
			Host.Seconds(0.3f);
			Assert.Equal(1, Time.timeScale);
			Assert.True(rings.camera1.enabled && !rings.camera2.enabled && !rings.canSpawn);
		}

		[Fact]
		public void J41_LavaPlatformsDropOnceTheHeroTouchesThem()
		{
			LavaPlatformShake lava = null;
			var hero = Level("Red", h =>
			{
				lava = h.AddComponent<LavaPlatformShake>();
				// Seven kinematic platforms two units apart from x = 3, each with an IceShake.
				lava.platform = Enumerable.Range(0, 7).Select(i => Box("Platform" + i, new Vector3(3 + 2 * i, 0.5f, 0))).ToArray();
				foreach (var p in lava.platform) { p.AddComponent<Rigidbody>().isKinematic = true; p.AddComponent<IceShake>(); }
			});
			// Without canMove the platforms stay kinematic. One frame after it is set, all seven
			// are released and the first starts shaking.
			Host.Frames(3);
			Assert.All(lava.platform, p => Assert.True(p.rigidbody.isKinematic));
			lava.canMove = true;
			Host.Frame();
			Assert.All(lava.platform, p => Assert.False(p.rigidbody.isKinematic));
			Assert.True(lava.platform[0].GetComponent<IceShake>().enabled);
			// Walk right, capped at 5 seconds, until the first platform's shake stops. The shake
			// has then passed to the second platform, and the first is moving along +x.
			Host.Press(KeyCode.RightArrow);
			while (lava.platform[0].GetComponent<IceShake>().enabled && Time.time < 5) Host.Frame();
			Assert.False(lava.platform[0].GetComponent<IceShake>().enabled);
			Assert.True(lava.platform[1].GetComponent<IceShake>().enabled);
			Assert.True(lava.platform[0].rigidbody.velocity.x > 0);
		}

		[Theory, InlineData("Red", typeof(CratePushSound)), InlineData("Blue", typeof(CratePushSound_Blue))]
		public void J43_CrateScrapesWhileTheHeroPushesThroughIt(string family, Type type)
		{
			GameObject crate = null;
			// The crate is a trigger scaled to 2, so it spans x from 2 to 4.
			var hero = Level(family, h => { crate = Box("Crate", new Vector3(3, 1, 0), true); crate.transform.localScale = Vector3.one * 2; crate.AddComponent<AudioSource>().clip = new AudioClip(); crate.AddComponent(type); });
			Host.Frames(5);
			Assert.False(crate.audio.isPlaying);
			Host.Press(KeyCode.RightArrow);
			while (hero.transform.position.x < 2.5f && Time.time < 5) Host.Frame();
			Assert.True(crate.audio.isPlaying);
			while (hero.transform.position.x < 4.6f && Time.time < 10) Host.Frame();
			Host.Frame();
			Assert.False(crate.audio.isPlaying);
		}

		/// <summary>Jump, double jump, release and press again: the stone form's air smash.</summary>
		static void AirSmash() { Host.Tap(KeyCode.Space); Host.Frames(5); Host.Tap(KeyCode.Space); Host.Frames(5); Host.Tap(KeyCode.Space); Host.Frames(5); }

		[Fact]
		public void J30_StoneHeroSmashesCratesUpToTheJumpPad()
		{
			BonusCrateSmash bonus = null;
			GameObject[] crates = null;
			var hero = Level("Stone", h =>
			{
				// Two stacked crates tagged "shake", at y = 1.5 and y = 0.5, with the spawn point
				// moved to (0, 3, 0) above them.
				crates = new[] { Box("Crate1", new Vector3(0, 1.5f, 0), tag: "shake"), Box("Crate2", new Vector3(0, 0.5f, 0), tag: "shake") };
				h.GetComponent<StoneController>().spawnPoint.position = new Vector3(0, 3, 0);
				bonus = h.AddComponent<BonusCrateSmash>();
				bonus.jumpPad = new GameObject("JumpPad");
				bonus.counterText = new GameObject("Counter");
				bonus.counterText.AddComponent<UILabel>();
				bonus.cam1 = new GameObject("Cam1").AddComponent<Camera>(); bonus.cam2 = new GameObject("Cam2").AddComponent<Camera>();
				bonus.audioDing = new AudioClip { name = "ding" };
			});
			// The child named Player2 is switched on and Player switched off before any smash.
			hero.transform.Find("Player2").gameObject.SetActive(true);
			hero.transform.Find("Player").gameObject.SetActive(false);
			Assert.True(hero.GetComponent<StoneController>().bonusCrateSmash);
			Assert.False(bonus.jumpPad.activeSelf);
			Assert.Equal("", bonus.counterTextVar.text);
			// One air smash destroys the top crate. The counter shows "1/25" and clears 1.1
			// seconds later.
			AirSmash();
			Assert.False(crates[0]);
			Assert.Equal(1, bonus.counter);
			Assert.Equal("1/25", bonus.counterTextVar.text);
			Host.GameSeconds(1.1f);
			Assert.Equal("", bonus.counterTextVar.text);
			Host.GameSeconds(1);
			// Setting the counter to 24 by hand makes the next smash the 25th without 24 more
			// crates.
			bonus.counter = 24;
			AirSmash();
			Assert.False(crates[1]);
			// At "25/25" the view switches to the second camera, but the jump pad appears only a
			// second later, with a single ding. After another second the first camera is back and
			// canSpawnJumpPad is cleared.
			Assert.Equal("25/25", bonus.counterTextVar.text);
			Assert.True(bonus.cam2.enabled && !bonus.cam1.enabled && !bonus.jumpPad.activeSelf);
			Host.GameSeconds(1);
			Assert.True(bonus.jumpPad.activeSelf);
			Assert.Equal(1, hero.audio.played.Count(c => c == bonus.audioDing));
			Host.GameSeconds(1);
			Assert.True(bonus.cam1.enabled && !bonus.cam2.enabled && !bonus.canSpawnJumpPad);
		}

		/// <summary>Holds the arrow towards x until the hero gets there, or the game stops it (controller off or time frozen).</summary>
		static void WalkTo(GameObject hero, float x)
		{
			// Mathf.Sign returns 1 for 0, so when the hero already stands at x the right arrow is
			// pressed and released with no frame run.
			float sign = Mathf.Sign(x - hero.transform.position.x);
			var key = sign > 0 ? KeyCode.RightArrow : KeyCode.LeftArrow;
			var controller = Script<Behaviour>(hero, "Controller");
			Host.Press(key);
			// The walk stops at or past x, after 500 frames, when the controller is disabled, or
			// when time is slowed. This lets tests walk into a trigger that freezes time and then
			// check the result.
			for (int i = 0; i < 500 && (x - hero.transform.position.x) * sign > 0 && controller.enabled && Time.timeScale == 1; i++) Host.Frame();
			Host.Release(key);
		}

		[Fact]
		public void J32_AcornsDeliveredToTheWizardOpenTheWay()
		{
			AcornCollect quest = null;
			var hero = Level("Yellow", h =>
			{
				quest = h.AddComponent<AcornCollect>();
				// Every GameObject field of the quest gets a new object named after the field, and
				// every AudioClip field a clip with the field's name.
				foreach (var f in typeof(AcornCollect).GetFields())
					if (f.FieldType == typeof(GameObject)) f.SetValue(quest, new GameObject(f.Name));
					else if (f.FieldType == typeof(AudioClip)) f.SetValue(quest, new AudioClip { name = f.Name });
				// The labels, button and sprite are made children of wizardUI.
				foreach (var part in new[] { quest.wizardLabel1, quest.wizardLabel2, quest.wizardLabel3, quest.wizardLabel4, quest.wizardLabel5, quest.wizardUIButton, quest.sprite })
					part.transform.parent = quest.wizardUI.transform;
				// Three acorn triggers at x = 3, 4 and 5. The wizard zone is at x = -3, on the
				// other side of the hero.
				quest.acorns = Enumerable.Range(0, 3).Select(i => Box("Acorn" + i, new Vector3(3 + i, 1, 0), true)).ToArray();
				quest.wizardZone = Box("WizardZone", new Vector3(-3, 1, 0), true);
				quest.jumpPads = Enumerable.Range(0, 3).Select(i => new GameObject("JumpPad" + i)).ToArray();
				quest.powerTree = new[] { new GameObject("PowerTree0"), new GameObject("PowerTree1") };
				quest.acornParticle = Host.Prefab(new GameObject("AcornSparkle"));
				quest.explosion = Host.Prefab(new GameObject("Explosion"));
				quest.introCameraStartPoint = At(0, 5, -20); quest.introCameraEndPoint = At(30, 5, -20);
				quest.cameraIntro = new GameObject("IntroCamera").AddComponent<Camera>();
				quest.wizardApple.AddComponent<Animation>();
				// The wizard's rigidbody has no gravity and is fully frozen. Later the test still
				// expects its upward speed to exceed 100.
				quest.wizardParent.AddComponent<Rigidbody>().useGravity = false;
				quest.wizardParent.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			});
			var controller = hero.GetComponent<PlatformerController>();
			// During the intro the controller is off and the UI, thunderball and jump pads are
			// hidden.
			Assert.False(controller.enabled || quest.wizardUI.activeSelf || quest.thunderball.activeSelf || quest.jumpPads[0].activeSelf);
			// By 9.1 seconds the intro camera has reached its end point at (30, 5, -20), the main
			// camera is back and the hero can move.
			Host.GameSeconds(9.1f);
			Assert.True(controller.enabled && UnityEngine.Camera.main.enabled && !quest.cameraIntro.enabled);
			Near(new Vector3(30, 5, -20), quest.cameraIntro.transform.position);
			// Reaching the wizard zone freezes time at 0.0001 and shows the UI with its first
			// label, which stops WalkTo.
			WalkTo(hero, -2.5f);
			Assert.Equal(0.0001f, Time.timeScale);
			Assert.True(quest.wizardUI.activeSelf && quest.wizardLabel1.activeSelf && !quest.wizardLabel2.activeSelf);
			// For each acorn, time is reset to 1 because WalkTo stops whenever time is slowed. The
			// hero then walks to the acorn and back to the wizard. Only the first pickup freezes
			// time and shows label 5.
			for (int k = 0; k < 3; k++)
			{
				Time.timeScale = 1;
				WalkTo(hero, 3 + k);
				Assert.False(quest.acorns[k].activeSelf);
				if (k == 0) Assert.True(Time.timeScale == 0.0001f && quest.wizardLabel5.activeSelf && !quest.wizardLabel1.activeSelf);
				Time.timeScale = 1;
				WalkTo(hero, -2.5f);
				// The first two deliveries play the wizard's first or second sound and show label
				// 3 or 4. They hold the controller off for 4 or 3 seconds, after which the UI
				// hides.
				if (k < 2)
				{
					Assert.Equal(k == 0 ? quest.wizardSound1 : quest.wizardSound2, hero.audio.played.Last());
					Assert.False(controller.enabled);
					Assert.True((k == 0 ? quest.wizardLabel3 : quest.wizardLabel4).activeSelf && !quest.wizardLabel1.activeSelf);
					Host.GameSeconds(k == 0 ? 3.9f : 2.9f);
					Assert.False(controller.enabled);
					Host.GameSeconds(0.2f);
					Assert.True(controller.enabled && !quest.wizardUI.activeSelf);
				}
			}
			// The third delivery freezes time and shows label 2. Three AcornSparkle copies were
			// spawned, one per acorn.
			Assert.Equal(0.0001f, Time.timeScale);
			Assert.True(quest.wizardUI.activeSelf && quest.wizardLabel2.activeSelf && !quest.wizardLabel1.activeSelf);
			Assert.Equal(3, Clones("AcornSparkle").Length);
			Time.timeScale = 1;
			// SendMessage calls the quest's CanSpawnAcornJump directly. The thunderball shows and
			// the controller goes off.
			quest.SendMessage("CanSpawnAcornJump");
			Assert.True(quest.thunderball.activeSelf && !controller.enabled);
			// About 5 seconds later the thunderball is hidden and an Explosion copy exists. The
			// wizard is flung upward, and the hero is free again with trees and jump pads shown.
			// Two seconds later the wizard is deactivated.
			Host.GameSeconds(5.05f);
			Assert.False(quest.thunderball.activeSelf);
			Assert.NotNull(GameObject.Find("Explosion(Clone)"));
			Assert.True(quest.wizardParent.rigidbody.velocity.y > 100);
			Assert.True(controller.enabled && quest.powerTree.All(t => t.activeSelf) && quest.jumpPads.All(p => p.activeSelf));
			Host.GameSeconds(2);
			Assert.False(quest.wizardParent.activeSelf);
		}

		[Fact]
		public void J23_RedWormChasesOnlyWhenItsRayMeetsSomething()
		{
			var hero = Make("Apple", g => { g.tag = "Parent"; g.transform.position = new Vector3(10, 1, 0); });
			var worm = Make("RedWorm", g => { g.transform.position = new Vector3(0, 1, 0); g.AddComponent<CharacterController>(); g.AddComponent<RedWormPatrol>(); });
			// With the hero lacking a collider, the worm has not moved from x = 0 after five
			// frames. Once the hero gets a BoxCollider, the worm moves toward +x.
			Host.Frames(5);
			Assert.Equal(0f, worm.transform.position.x);
			hero.AddComponent<BoxCollider>();
			Host.Frames(5);
			Assert.True(worm.transform.position.x > 0);
		}

		[Fact]
		public void J23_TheOtherScriptsOfTheHazardFilesReactToTheHero()
		{
			GameObject reindeer = null, block = null, worm = null, redWorm = null, bg = null;
			RingSequence rings = null;
			var hero = Level("Red", h =>
			{
				// A sand trigger at x = 10 and an ice-camera trigger at x = 20, both beside the
				// hero's path.
				Box("Sand", new Vector3(10, 1, 0), true).AddComponent<SandDeathTrigger>();
				Box("IceZone", new Vector3(20, 1, 0), true).AddComponent<IceBlockCameraSwitch>();
				reindeer = Box("Reindeer", new Vector3(-5, 1, 0));
				reindeer.AddComponent<ReindeerDeathTrigger>();
				// The ice block, tagged Danger, hangs gravity-free at (2, 1.5, 0) with its shake
				// disabled.
				block = Box("IceBlock", new Vector3(2, 1.5f, 0), tag: "Danger");
				block.AddComponent<Rigidbody>().useGravity = false;
				block.AddComponent<IceShake>().enabled = false;
				h.AddComponent<IceDropManager>(); h.AddComponent<wormcollision>();
				worm = new GameObject("Worm") { tag = "worm" };
				redWorm = new GameObject("RedWorm");
				redWorm.transform.position = new Vector3(-20, 1, 0);
				redWorm.AddComponent<CharacterController>(); redWorm.AddComponent<RedWormPatrol>();
				bg = new GameObject("Background");
				bg.AddComponent<Renderer>(); bg.AddComponent<BGScroller>(); bg.AddComponent<RotateDashBG>();
				rings = h.AddComponent<RingSequence>();
				rings.mainCam = new GameObject("Cam1").AddComponent<Camera>(); rings.cam2 = new GameObject("Cam2").AddComponent<Camera>();
				rings.cameraStartPoint = At(30, 5, -10); rings.cameraEndPoint = At(50, 5, -10);
				rings.key = new GameObject("RingKey"); rings.cloud = new GameObject("Cloud");
				rings.key.AddComponent<Renderer>(); rings.cloud.AddComponent<Renderer>();
				rings.lightSource = Host.Prefab(new GameObject("Light"));
				// Six trigger rings tagged Finish, three units apart from x = 30 to x = 45.
				for (int i = 0; i < 6; i++) Box("Ring" + i, new Vector3(30 + 3 * i, 1, 0), true, "Finish");
			});
			// The reindeer starts as a trigger. When moved to x = -1.5, within a frame it turns
			// solid.
			Assert.True(reindeer.collider.isTrigger);
			reindeer.transform.position = new Vector3(-1.5f, 1, 0);
			Host.Frame();
			Assert.False(reindeer.collider.isTrigger);
			// In the scene's startup frames the red worm has already moved from x = -20. The
			// background's texture offset scrolls at (0, -0.5 · t), and its rotation has changed.
			Assert.True(redWorm.transform.position.x > -19.9f);
			Near(new Vector3(0, -Time.time * 0.5f, 0), bg.renderer.material.mainTextureOffset, 0.02f);
			Assert.NotEqual(Quaternion.identity, bg.transform.rotation);
			// Walking to x = 2 runs into the Danger block. currentLife reads 2, the worm-tagged
			// object is destroyed, and the block starts shaking.
			WalkTo(hero, 2);
			Assert.Equal(2, hero.GetComponent<AppleLife>().currentLife);
			Assert.False(worm);
			Assert.True(block.GetComponent<IceShake>().enabled);
			Host.GameSeconds(0.1f);
			var beside = hero.transform.position;
			// Standing the hero on top of the block for 0.95 seconds turns on its gravity and
			// stops its shake. Half a second later it has dropped more than 0.5.
			hero.transform.position = new Vector3(2, 3.2f, 0);
			Host.GameSeconds(0.95f);
			Assert.True(block.rigidbody.useGravity && !block.GetComponent<IceShake>().enabled);
			float top = block.transform.position.y;
			Host.GameSeconds(0.5f);
			Assert.True(block.transform.position.y < top - 0.5f);
			// About 9.5 seconds after the hero steps off, the fallen block is deactivated.
			hero.transform.position = beside;
			Host.GameSeconds(9.5f);
			Assert.False(block.activeSelf);
			// The ice zone sets the camera's distance to 30. The sand at x = 10 sets it to 15,
			// takes currentLife to 1 and returns the hero to within 0.5 of x = 0.
			hero.transform.position = new Vector3(20, 1, 0);
			Host.Frames(2);
			Assert.Equal(30, UnityEngine.Camera.main.GetComponent<CameraScrolling>().distance);
			hero.transform.position = new Vector3(10, 1, 0);
			Host.Frames(2);
			Assert.Equal(15, UnityEngine.Camera.main.GetComponent<CameraScrolling>().distance);
			Assert.Equal(1, hero.GetComponent<AppleLife>().currentLife);
			Assert.InRange(hero.transform.position.x, -0.5f, 0.5f);
			Assert.False(rings.key.renderer.enabled || rings.cloud.renderer.enabled);
			// The hero is placed on each ring in turn for two frames. One frame later the view
			// switches to the second camera.
			for (int i = 0; i < 6; i++) { hero.transform.position = new Vector3(30 + 3 * i, 1, 0); Host.Frames(2); }
			Host.Frame();
			Assert.True(rings.cam2.enabled && !rings.mainCam.enabled);
			// After about 5 seconds the key and cloud renderers are on and one Light copy exists.
			// Two seconds later the main camera is back.
			Host.GameSeconds(5.05f);
			Assert.True(rings.key.renderer.enabled && rings.cloud.renderer.enabled && Clones("Light").Length == 1);
			Host.GameSeconds(2);
			Assert.True(rings.mainCam.enabled && !rings.cam2.enabled);
		}
	}
}
