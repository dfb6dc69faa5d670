// The first level's hero (scene 3): built into the level as the scene holds it, then played with held keys.
using System;
using System.Linq;
using UnityEngine;

static class HeroExample
{
	/// <summary>
	/// Builds the first level's hero into the level being built: the red apple tagged Parent (RedController,
	/// AppleLife, EnemyDestroyPlayer, RedAnimation) with its Player child, standing on a floor, its three life
	/// hearts, and what those scripts find in the scene (main camera with the game manager, pause button,
	/// flash object, music, level bounds). Returns the hero.
	/// </summary>
	public static GameObject Build()
	{
		var floor = new GameObject("Floor");
		floor.transform.position = new Vector3(0, -0.5f, 0);
		floor.AddComponent<BoxCollider>().size = new Vector3(200, 1, 10);
		var spawn = new GameObject("SpawnPoint").transform;
		spawn.position = new Vector3(0, 1, 0);
		var music = new GameObject("GameMusic");
		music.AddComponent<AudioSource>();
		new GameObject("Pause") { tag = "GameController" }.AddComponent<ApplePauseButton>();
		new GameObject("ColorFlash") { tag = "ColorFlash" }.AddComponent<Renderer>();

		var hero = new GameObject("Apple") { tag = "Parent", layer = 9 };
		hero.AddComponent<CharacterController>();
		hero.AddComponent<AudioSource>();
		hero.AddComponent<CameraTargetAttributes>();
		var player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<Animation>();
		player.transform.parent = hero.transform;

		var controller = hero.AddComponent<RedController>();
		controller.spawnPoint = spawn;
		controller.gameMusic = music;
		controller.levelBounds = new GameObject("LevelBounds");
		controller.jumpSound = new AudioClip { name = "jump" };
		var life = hero.AddComponent<AppleLife>();
		life.gameMusic = music;
		life.healthParent = Enumerable.Range(0, 3).Select(i => new GameObject("Heart" + i)).ToArray();
		life.healthHeart = life.healthParent.Select(holder =>
		{
			var heart = new GameObject(holder.name + "Mesh");
			heart.AddComponent<Animation>();
			heart.AddComponent<Renderer>();
			heart.transform.parent = holder.transform;
			return heart;
		}).ToArray();
		var hurt = hero.AddComponent<EnemyDestroyPlayer>();
		hurt.colors = new[] { new Color(1, 0, 0), Color.white };
		hurt.audioHit = new AudioClip { name = "hit" };
		hero.AddComponent<RedAnimation>();

		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.AddComponent<AppleGameManager>();
		camera.AddComponent<CameraScrolling>().target = hero.transform;
		return hero;
	}

	/// <summary>Plays a few seconds of held keys: walk right, jump, then walk into a worm; prints what changed.</summary>
	public static void Play(GameObject hero, Action<string> say)
	{
		var c = hero.GetComponent<RedController>();
		var life = hero.GetComponent<AppleLife>();
		var hurt = hero.GetComponent<EnemyDestroyPlayer>();
		var player = hero.transform.Find("Player").gameObject;
		Func<string> where = () => string.Format("hero at ({0:0.00}, {1:0.00})", hero.transform.position.x, hero.transform.position.y);
		say("hero built: " + where() + ", " + life.currentLife + " lives, animation " + player.animation.current);

		Host.Press(KeyCode.RightArrow);
		Host.Seconds(1);
		say("RightArrow held 1 s: " + where() + ", moving " + c.IsMoving() + ", speed " + c.GetSpeed().ToString("0.00") + ", animation " + player.animation.current);
		Host.Release(KeyCode.RightArrow);
		Host.Seconds(0.5f);
		say("released: moving " + c.IsMoving() + ", animation " + player.animation.current);

		Host.Tap(KeyCode.Space);
		say("Space: jumping " + c.IsJumping() + ", launch speed " + c.movement.verticalSpeed.ToString("0.00") + ", jump sound played " + hero.audio.played.Contains(c.jumpSound));
		float top = hero.transform.position.y;
		for (int i = 0; i < 75; i++) { Host.Frame(); top = Mathf.Max(top, hero.transform.position.y); }
		say("1.5 s later: " + where() + ", rose " + (top - 1).ToString("0.00") + " (jump height " + c.jump.height + "), jumping " + c.IsJumping());

		var worm = new GameObject("Worm") { tag = "EnemyWorm", layer = 10 };
		worm.transform.position = hero.transform.position + new Vector3(1, 0, 0);
		worm.AddComponent<BoxCollider>();
		Host.Press(KeyCode.RightArrow);
		Host.Frame();
		Host.Release(KeyCode.RightArrow);
		say("worm touched: " + life.currentLife + " lives, hits " + hurt.hitCount + ", timeScale " + Time.timeScale + ", flash " + GameObject.FindWithTag("ColorFlash").renderer.material.color
			+ ", hero passes worms " + Physics.GetIgnoreLayerCollision(9, 10) + ", can be hit " + hurt.canHit);
		Host.Seconds(1.1f);
		say("1 real s later: timeScale " + Time.timeScale + ", first heart " + life.healthHeart[0].renderer.material.color);
		Host.Seconds(2);
		say("2 s later: flash " + GameObject.FindWithTag("ColorFlash").renderer.material.color + ", hero passes worms " + Physics.GetIgnoreLayerCollision(9, 10) + ", can be hit " + hurt.canHit);
		Host.Seconds(1);
		say("1 s later: can be hit " + hurt.canHit);
	}
}
