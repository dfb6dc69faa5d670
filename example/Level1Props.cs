// The first level's enemy and level objects (scene 3), laid out on the path of the held keys HeroExample plays.
using System;
using UnityEngine;

static class Level1Props
{
	static GameObject Box(string name, string tag, float x, float y, Vector3 size, bool trigger = false)
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, y, 0);
		var box = go.AddComponent<BoxCollider>();
		box.size = size; box.isTrigger = trigger;
		return go;
	}

	/// <summary>
	/// Builds into the level: a seed on the walk; an elf worm with its death trigger on its back that crawls at
	/// the hero and is under it when it comes down from its jump; and, over that spot and above the jump, the key,
	/// the cage and the finish, which the stomp's bounce reaches one after another. The hero gets the scripts
	/// these need (KeyCage, SeedManager, ApplePickup) and a watcher that says what happens.
	/// </summary>
	public static void Build(GameObject hero, Action<string> say)
	{
		var seed = Box("Seed", "seed", 1, 1, Vector3.one * 0.5f, true);
		var pickup = seed.AddComponent<SeedDestroy>();
		pickup.seedParticle = Host.Prefab(new GameObject("SeedSparkle")); pickup.seedSound = new AudioClip { name = "seed" };
		new GameObject("SeedLabel") { tag = "Label" }.AddComponent<UILabel>();
		var seeds = hero.AddComponent<SeedManager>();
		seeds.seedParticle = new GameObject("GoldenSeedGlow");
		seeds.seedParticle.AddComponent<ParticleEmitter>();
		hero.AddComponent<ApplePickup>();

		var elf = new GameObject("ElfWorm");
		elf.transform.position = new Vector3(14.5f, 0.5f, 0);
		elf.AddComponent<Rigidbody>().useGravity = false;
		elf.AddComponent<Animation>();
		var acid = Host.Prefab(new GameObject("Acid"));
		acid.AddComponent<Rigidbody>().useGravity = false;
		var patrol = elf.AddComponent<ElfPatrol>();
		patrol.elf = patrol.firePoint = elf; patrol.acid = acid.transform; patrol.acidSound = new AudioClip();
		var back = Box("ElfWormDeathTrigger", "Untagged", 14.5f, 1.75f, new Vector3(1.2f, 0.5f, 1), true);
		back.transform.parent = elf.transform;
		var death = back.AddComponent<ElfWormDeathTrigger>();
		death.worm = death.wormParent = elf; death.wormStarParticles = Host.Prefab(new GameObject("Stars")).transform; death.wormHit = new AudioClip();

		var key = Box("Key", "Key", 2.06f, 7.8f, new Vector3(0.5f, 0.4f, 0.5f));
		var keyCage = hero.AddComponent<KeyCage>();
		keyCage.animatedKey = new GameObject("KeyMesh");
		keyCage.animatedKey.AddComponent<Animation>();
		keyCage.animatedKey.transform.parent = key.transform;
		keyCage.cam = GameObject.FindWithTag("MainCamera").transform;
		keyCage.keySound = new AudioClip(); keyCage.bashka = new AudioClip(); keyCage.cageOpen = new AudioClip(); keyCage.hoorah = new AudioClip();
		var cage = new GameObject("Cage") { tag = "Cage" };
		Box("CageBars", "cageCollider", 2.06f, 8.35f, new Vector3(3, 0.5f, 1)).transform.parent = cage.transform;
		Box("Finish", "Finish", 2.06f, 8.85f, new Vector3(3, 0.5f, 1));

		var watch = hero.AddComponent<Watch>();
		watch.say = say; watch.elf = elf; watch.key = key; watch.cage = cage; watch.seeds = seeds;
	}

	/// <summary>Says when the seed count, the elf worm, the key and the cage change, and when the hero reaches the finish.</summary>
	class Watch : MonoBehaviour
	{
		public Action<string> say;
		public GameObject elf, key, cage;
		public SeedManager seeds;
		int count;
		bool stomped, held, opened, finished;

		void LateUpdate()
		{
			if (seeds.seedCount != count)
			{
				count = seeds.seedCount;
				say("seed collected: " + count + " of 10, sound " + audio.played[audio.played.Count - 1].name);
			}
			if (!stomped && !elf)
			{
				stomped = true;
				say("elf worm stomped: hero bounced at " + GetComponent<RedController>().movement.verticalSpeed.ToString("0.00") + ", the worm popped with stars "
					+ GameObject.Find("Stars(Clone)").transform.position.y.ToString("0.00") + " high");
			}
			if (!held && key.transform.parent == transform)
			{
				held = true;
				say("key collected: carried over the hero, controller on " + GetComponent<RedController>().enabled + " for 2 s, animation " + transform.Find("Player").animation.current);
			}
			if (!opened && !cage.activeSelf)
			{
				opened = true;
				say("cage opened");
			}
		}

		void OnControllerColliderHit(ControllerColliderHit hit)
		{
			if (finished || hit.gameObject.tag != "Finish") return;
			finished = true;
			say("finish reached: enemy damage on " + GetComponent<EnemyDestroyPlayer>().enabled + "; the controller stops 2 s later");
		}
	}
}
