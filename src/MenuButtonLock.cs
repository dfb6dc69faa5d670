/*
 * Keeps a level-select menu in step with progress saved in PlayerPrefs, re-checking it every
 * frame. Update first runs SaveLevelProgress, which reads the per-level unlock keys and, for
 * whichever world panel is active, toggles the shared leaf, baby-green and button objects and the
 * world-select locks. It then runs SaveSeedProgress, which counts saved Seed keys into seedCount
 * and lights the matching seed icons. Update uses that count and the GameBeat key to decide
 * whether the bonus world entry is offered. State carried between frames lives in seedCount, the
 * two bonus flags and the per-seed guards that stop a seed being counted twice.
 */
using UnityEngine;

public class MenuButtonLock : MonoBehaviour {
	
	/// <summary>
	/// Nine per-slot objects shared by all five worlds and the hidden world: slot k belongs to the
	/// (k+2)th level of whichever world panel is active. A slot's leaf is shown while its unlock
	/// key is absent and hidden once the key exists. Needs at least nine entries, or every frame
	/// throws an index exception.
	/// </summary>
	public GameObject[] leafs;
	/// <summary>
	/// Level buttons for every world in one flat array, indexed 9 × world + slot, so world 2 uses
	/// 18..26 and world 4 uses 36..44. The hidden world uses 45..48, so the array needs at least 49
	/// entries.
	/// </summary>
	public GameObject[] buttons;
	/// <summary>
	/// The five world panels, indexed 0..4. A panel's active flag is the gate that decides which
	/// block of SaveLevelProgress and SaveSeedProgress drives the shared slot objects this frame.
	/// </summary>
	public GameObject[] worlds;
	/// <summary>
	/// Padlocks drawn over worldSelect entries 0..3. Index i is shown while the key opening the
	/// next world (Level11, 21, 31 or 41) is absent.
	/// </summary>
	public GameObject[] locks;
	/// <summary>
	/// Entries 0..3 are turned on or off by the same keys that drive the locks. Entry 4 is driven
	/// only by canPlayBonus in Update, so at least five entries are required.
	/// </summary>
	public GameObject[] worldSelect;
	/// <summary>
	/// Slots 0..8 mirror leafs, shown once a level's key exists. Slot 9 is a per-world end marker,
	/// driven by the key that opens the next world or by GameBeat in world 4. In the hidden world,
	/// slots 0..4 are used instead, so ten entries are needed.
	/// </summary>
	public GameObject[] babyGreens;
	/// <summary>
	/// Nine seed icons reused by every world. Seed n in the five main worlds lands on slot (n-1) %
	/// 9, and the hidden world's five seeds use slots 0..4.
	/// </summary>
	public GameObject[] yellowSeeds;
	/// <summary>
	/// Gate for the world-select screen. Every frame reads its active flag, so it must be assigned.
	/// </summary>
	public GameObject worldSelectUI;
	public GameObject storeUI;
	/// <summary>
	/// The bonus panel kept outside the worlds array. Its active flag gates the Bonus and
	/// Seed46..50 blocks, and it is read every frame, so it must be assigned.
	/// </summary>
	public GameObject hiddenWorld;

	/// <summary>
	/// Running total of Seed keys found in PlayerPrefs, counted once per key for the life of this
	/// component. Nothing here lowers it, and because the field is public and serialized, counting
	/// starts from whatever value the inspector holds.
	/// </summary>
	public int seedCount = 0;
	/// <summary>
	/// Set true in Update once 45 seeds, the GameBeat key and an active world-select screen
	/// coincide. This class never sets it back to false, so once earned it keeps worldSelect[4]
	/// available whenever that screen is open.
	/// </summary>
	public bool canPlayBonus = false;
	/// <summary>
	/// Set true once seedCount reaches 45. This class never clears it.
	/// </summary>
	public bool seedBonus = false;

	/// <summary>
	/// One guard per Seed key, all starting true. The first frame that finds SeedN in PlayerPrefs
	/// adds one to seedCount and clears guard N, so later frames, which run the same check again,
	/// do not count that seed twice.
	/// </summary>
	private bool canAddSeed1 = true;
	private bool canAddSeed2 = true;
	private bool canAddSeed3 = true;
	private bool canAddSeed4 = true;
	private bool canAddSeed5 = true;
	private bool canAddSeed6 = true;
	private bool canAddSeed7 = true;
	private bool canAddSeed8 = true;
	private bool canAddSeed9 = true;
	private bool canAddSeed10 = true;
	private bool canAddSeed11 = true;
/// <summary>
/// These guards have no access modifier, which in C# makes them private like the ones above. They
/// play the same role for Seed12 through Seed50.
/// </summary>
bool canAddSeed12 = true;
		bool canAddSeed13 = true;
		bool canAddSeed14 = true;
		bool canAddSeed15 = true;
		bool canAddSeed16 = true;
		bool canAddSeed17 = true;
		bool canAddSeed18 = true;
		bool canAddSeed19 = true;
		bool canAddSeed20 = true;
		bool canAddSeed21 = true;
		bool canAddSeed22 = true;
		bool canAddSeed23 = true;
		bool canAddSeed24 = true;
		bool canAddSeed25 = true;
		bool canAddSeed26 = true;
		bool canAddSeed27 = true;
		bool canAddSeed28 = true;
		bool canAddSeed29 = true;
		bool canAddSeed30 = true;
		bool canAddSeed31 = true;
		bool canAddSeed32 = true;
		bool canAddSeed33 = true;
		bool canAddSeed34 = true;
		bool canAddSeed35 = true;
		bool canAddSeed36 = true;
		bool canAddSeed37 = true;
		bool canAddSeed38 = true;
		bool canAddSeed39 = true;
		bool canAddSeed40 = true;
		bool canAddSeed41 = true;
		bool canAddSeed42 = true;
		bool canAddSeed43 = true;
		bool canAddSeed44 = true;
		bool canAddSeed45 = true;
		bool canAddSeed46 = true;
		bool canAddSeed47 = true;
		bool canAddSeed48 = true;
		bool canAddSeed49 = true;
		bool canAddSeed50 = true;
		

	/// <summary>
	/// Runs once per frame. It first refreshes the menu and the seed total, then evaluates the
	/// bonus rules against the count just computed.
	/// </summary>
	public void Update ()
	{
		// The order matters: SaveSeedProgress must run before the threshold checks below.
		// Otherwise, on the first frame seedCount would still hold its starting value, and the
		// bonus would appear one frame late.
		SaveLevelProgress ();
		SaveSeedProgress ();

		// All three conditions must hold in the same frame. For example, a player with 45 seeds
		// and a saved GameBeat key who is not on the world-select screen earns nothing until that
		// screen becomes active.
		if (seedCount >= 45 && PlayerPrefs.HasKey ("GameBeat") && worldSelectUI.active) 
		{
			canPlayBonus = true;
		}

		// This is re-evaluated every frame. The bonus entry is hidden whenever the world-select
		// screen is closed, even after canPlayBonus has become true.
		if (canPlayBonus && worldSelectUI.active) 
		{
			NGUITools.SetActive (worldSelect [4], true);
		}else
		{
			NGUITools.SetActive (worldSelect [4], false);
		}

		// This flag does not depend on GameBeat or on which screen is open. Only the seed total
		// decides it.
		if (seedCount >= 45) 
		{
			seedBonus = true;
		}
	}

	/// <summary>
	/// Refreshes the lock state of every level. Each world i (0..4) owns levels 10i+2 through
	/// 10i+10. The key "LevelNUnlocked" for level N maps to slot k = N − 10i − 2, driving leafs[k],
	/// babyGreens[k] and buttons[9i + k]; for example, Level23 is world 2, slot 1, so it drives
	/// buttons[19]. Blocks run only while their world's panel is active. Because the slot arrays
	/// are shared, if two world panels were active at once, the later world's blocks would
	/// overwrite the earlier one's in the same frame.
	/// </summary>
	public void SaveLevelProgress ()
	{
		// Each slot uses a pair of independent ifs on the same key with opposite tests, so exactly
		// one branch fires while the world is active. When the key is absent, the leaf is shown
		// and the button is hidden; once it exists, the reverse.
		if (!PlayerPrefs.HasKey ("Level2Unlocked") && worlds [0].active) 
		{
			NGUITools.SetActive (leafs [0], true);
			NGUITools.SetActive (babyGreens [0], false);
			NGUITools.SetActive (buttons [0], false);
		} if (PlayerPrefs.HasKey ("Level2Unlocked") && worlds [0].active)
		{
			NGUITools.SetActive (leafs [0], false);
			NGUITools.SetActive (babyGreens [0], true);
			NGUITools.SetActive (buttons [0], true);
		}

		// Level3Unlocked maps to slot 1, so buttons[1] is used while world 0 is active.
		if (!PlayerPrefs.HasKey ("Level3Unlocked") && worlds [0].active) 
		{
			NGUITools.SetActive (leafs [1], true);
			NGUITools.SetActive (babyGreens [1], false);
			NGUITools.SetActive (buttons [1], false);
		} if (PlayerPrefs.HasKey ("Level3Unlocked") && worlds [0].active)
		{
			NGUITools.SetActive (leafs [1], false);
			NGUITools.SetActive (babyGreens [1], true);
			NGUITools.SetActive (buttons [1], true);
		}

		if (!PlayerPrefs.HasKey ("Level4Unlocked") && worlds [0].active) 
		{
			NGUITools.SetActive (leafs [2], true);
			NGUITools.SetActive (babyGreens [2], false);
			NGUITools.SetActive (buttons [2], false);
		} if (PlayerPrefs.HasKey ("Level4Unlocked") && worlds [0].active)
		{
			NGUITools.SetActive (leafs [2], false);
			NGUITools.SetActive (babyGreens [2], true);
			NGUITools.SetActive (buttons [2], true);
		}

		if (!PlayerPrefs.HasKey ("Level5Unlocked") && worlds [0].active) 
		{
			NGUITools.SetActive (leafs [3], true);
			NGUITools.SetActive (babyGreens [3], false);
			NGUITools.SetActive (buttons [3], false);
		} if (PlayerPrefs.HasKey ("Level5Unlocked") && worlds [0].active)
		{
			NGUITools.SetActive (leafs [3], false);
			NGUITools.SetActive (babyGreens [3], true);
			NGUITools.SetActive (buttons [3], true);
		}

		if (!PlayerPrefs.HasKey ("Level6Unlocked") && worlds [0].active) 
		{
			NGUITools.SetActive (leafs [4], true);
			NGUITools.SetActive (babyGreens [4], false);
			NGUITools.SetActive (buttons [4], false);
		} if (PlayerPrefs.HasKey ("Level6Unlocked") && worlds [0].active)
		{
			NGUITools.SetActive (leafs [4], false);
			NGUITools.SetActive (babyGreens [4], true);
			NGUITools.SetActive (buttons [4], true);
		}

		if (!PlayerPrefs.HasKey ("Level7Unlocked") && worlds [0].active) 
		{
			NGUITools.SetActive (leafs [5], true);
			NGUITools.SetActive (babyGreens [5], false);
			NGUITools.SetActive (buttons [5], false);
		} if (PlayerPrefs.HasKey ("Level7Unlocked") && worlds [0].active)
		{
			NGUITools.SetActive (leafs [5], false);
			NGUITools.SetActive (babyGreens [5], true);
			NGUITools.SetActive (buttons [5], true);
		}

		if (!PlayerPrefs.HasKey ("Level8Unlocked") && worlds [0].active) 
		{
			NGUITools.SetActive (leafs [6], true);
			NGUITools.SetActive (babyGreens [6], false);
			NGUITools.SetActive (buttons [6], false);
		} if (PlayerPrefs.HasKey ("Level8Unlocked") && worlds [0].active)
		{
			NGUITools.SetActive (leafs [6], false);
			NGUITools.SetActive (babyGreens [6], true);
			NGUITools.SetActive (buttons [6], true);
		}

		if (!PlayerPrefs.HasKey ("Level9Unlocked") && worlds [0].active) 
		{
			NGUITools.SetActive (leafs [7], true);
			NGUITools.SetActive (babyGreens [7], false);
			NGUITools.SetActive (buttons [7], false);
		} if (PlayerPrefs.HasKey ("Level9Unlocked") && worlds [0].active)
		{
			NGUITools.SetActive (leafs [7], false);
			NGUITools.SetActive (babyGreens [7], true);
			NGUITools.SetActive (buttons [7], true);
		}

		// Level10Unlocked maps to slot 8, the last ordinary slot of world 0.
		if (!PlayerPrefs.HasKey ("Level10Unlocked") && worlds [0].active) 
		{
			NGUITools.SetActive (leafs [8], true);
			NGUITools.SetActive (babyGreens [8], false);
			NGUITools.SetActive (buttons [8], false);
		} if (PlayerPrefs.HasKey ("Level10Unlocked") && worlds [0].active)
		{
			NGUITools.SetActive (leafs [8], false);
			NGUITools.SetActive (babyGreens [8], true);
			NGUITools.SetActive (buttons [8], true);
		}

		// Level11Unlocked, the first level of world 1, is tested without a world gate. It controls
		// world 1's entry on the select screen (worldSelect[0] with locks[0]) and world 0's end
		// marker babyGreens[9], each only while its own screen is active.
		if (!PlayerPrefs.HasKey ("Level11Unlocked")) 
		{
			if (worldSelectUI.active) 
			{
				// This sets the active flag directly rather than through NGUITools.SetActive,
				// unlike the surrounding toggles.
				worldSelect [0].active = false;
				NGUITools.SetActive (locks [0], true);	
			}

			// World 0's end marker shares babyGreens[9] with the other worlds' markers, so only
			// the active world's key decides it.
			if (worlds [0].active) 
			{
				NGUITools.SetActive (babyGreens [9], false);	
			}
		} if (PlayerPrefs.HasKey ("Level11Unlocked"))
		{
			if (worldSelectUI.active) 
			{
				worldSelect [0].active = true;
				NGUITools.SetActive (locks [0], false);	
			}

			if (worlds [0].active) 
			{
				NGUITools.SetActive (babyGreens [9], true);	
			}
		}


		// In world 1 the same leafs and babyGreens slots 0..8 are reused, while buttons move up by
		// 9. Level12 is slot 0, so it drives buttons[9], and Level20 drives buttons[17].
		if (!PlayerPrefs.HasKey ("Level12Unlocked") && worlds [1].active) 
		{
			NGUITools.SetActive (leafs [0], true);
			NGUITools.SetActive (babyGreens [0], false);
			NGUITools.SetActive (buttons [9], false);
		} if (PlayerPrefs.HasKey ("Level12Unlocked") && worlds [1].active)
		{
			NGUITools.SetActive (leafs [0], false);
			NGUITools.SetActive (babyGreens [0], true);
			NGUITools.SetActive (buttons [9], true);
		}

		if (!PlayerPrefs.HasKey ("Level13Unlocked") && worlds [1].active) 
		{
			NGUITools.SetActive (leafs [1], true);
			NGUITools.SetActive (babyGreens [1], false);
			NGUITools.SetActive (buttons [10], false);
		} if (PlayerPrefs.HasKey ("Level13Unlocked") && worlds [1].active)
		{
			NGUITools.SetActive (leafs [1], false);
			NGUITools.SetActive (babyGreens [1], true);
			NGUITools.SetActive (buttons [10], true);
		}

		if (!PlayerPrefs.HasKey ("Level14Unlocked") && worlds [1].active) 
		{
			NGUITools.SetActive (leafs [2], true);
			NGUITools.SetActive (babyGreens [2], false);
			NGUITools.SetActive (buttons [11], false);
		} if (PlayerPrefs.HasKey ("Level14Unlocked") && worlds [1].active)
		{
			NGUITools.SetActive (leafs [2], false);
			NGUITools.SetActive (babyGreens [2], true);
			NGUITools.SetActive (buttons [11], true);
		}

		if (!PlayerPrefs.HasKey ("Level15Unlocked") && worlds [1].active) 
		{
			NGUITools.SetActive (leafs [3], true);
			NGUITools.SetActive (babyGreens [3], false);
			NGUITools.SetActive (buttons [12], false);
		} if (PlayerPrefs.HasKey ("Level15Unlocked") && worlds [1].active)
		{
			NGUITools.SetActive (leafs [3], false);
			NGUITools.SetActive (babyGreens [3], true);
			NGUITools.SetActive (buttons [12], true);
		}

		if (!PlayerPrefs.HasKey ("Level16Unlocked") && worlds [1].active) 
		{
			NGUITools.SetActive (leafs [4], true);
			NGUITools.SetActive (babyGreens [4], false);
			NGUITools.SetActive (buttons [13], false);
		} if (PlayerPrefs.HasKey ("Level16Unlocked") && worlds [1].active)
		{
			NGUITools.SetActive (leafs [4], false);
			NGUITools.SetActive (babyGreens [4], true);
			NGUITools.SetActive (buttons [13], true);
		}

		if (!PlayerPrefs.HasKey ("Level17Unlocked") && worlds [1].active) 
		{
			NGUITools.SetActive (leafs [5], true);
			NGUITools.SetActive (babyGreens [5], false);
			NGUITools.SetActive (buttons [14], false);
		} if (PlayerPrefs.HasKey ("Level17Unlocked") && worlds [1].active)
		{
			NGUITools.SetActive (leafs [5], false);
			NGUITools.SetActive (babyGreens [5], true);
			NGUITools.SetActive (buttons [14], true);
		}

		if (!PlayerPrefs.HasKey ("Level18Unlocked") && worlds [1].active) 
		{
			NGUITools.SetActive (leafs [6], true);
			NGUITools.SetActive (babyGreens [6], false);
			NGUITools.SetActive (buttons [15], false);
		} if (PlayerPrefs.HasKey ("Level18Unlocked") && worlds [1].active)
		{
			NGUITools.SetActive (leafs [6], false);
			NGUITools.SetActive (babyGreens [6], true);
			NGUITools.SetActive (buttons [15], true);
		}

		if (!PlayerPrefs.HasKey ("Level19Unlocked") && worlds [1].active) 
		{
			NGUITools.SetActive (leafs [7], true);
			NGUITools.SetActive (babyGreens [7], false);
			NGUITools.SetActive (buttons [16], false);
		} if (PlayerPrefs.HasKey ("Level19Unlocked") && worlds [1].active)
		{
			NGUITools.SetActive (leafs [7], false);
			NGUITools.SetActive (babyGreens [7], true);
			NGUITools.SetActive (buttons [16], true);
		}

		if (!PlayerPrefs.HasKey ("Level20Unlocked") && worlds [1].active) 
		{
			NGUITools.SetActive (leafs [8], true);
			NGUITools.SetActive (babyGreens [8], false);
			NGUITools.SetActive (buttons [17], false);
		} if (PlayerPrefs.HasKey ("Level20Unlocked") && worlds [1].active)
		{
			NGUITools.SetActive (leafs [8], false);
			NGUITools.SetActive (babyGreens [8], true);
			NGUITools.SetActive (buttons [17], true);
		}

		// Level21Unlocked opens world 2. It drives worldSelect[1] and locks[1] on the select
		// screen, and world 1's end marker babyGreens[9].
		if (!PlayerPrefs.HasKey ("Level21Unlocked")) 
		{
			if (worldSelectUI.active) 
			{
				worldSelect [1].active = false;
				NGUITools.SetActive (locks [1], true);	
			}

			if (worlds [1].active) 
			{
				NGUITools.SetActive (babyGreens [9], false);	
			}
		} if (PlayerPrefs.HasKey ("Level21Unlocked"))
		{
			if (worldSelectUI.active) 
			{
				worldSelect [1].active = true;
				NGUITools.SetActive (locks [1], false);	
			}

			if (worlds [1].active) 
			{
				NGUITools.SetActive (babyGreens [9], true);	
			}
		}


		// For world 2, buttons are offset by 18, giving buttons[18] through buttons[26] for
		// Level22 through Level30.
		if (!PlayerPrefs.HasKey ("Level22Unlocked") && worlds [2].active) 
		{
			NGUITools.SetActive (leafs [0], true);
			NGUITools.SetActive (babyGreens [0], false);
			NGUITools.SetActive (buttons [18], false);
		} if (PlayerPrefs.HasKey ("Level22Unlocked") && worlds [2].active)
		{
			NGUITools.SetActive (leafs [0], false);
			NGUITools.SetActive (babyGreens [0], true);
			NGUITools.SetActive (buttons [18], true);
		}

		if (!PlayerPrefs.HasKey ("Level23Unlocked") && worlds [2].active) 
		{
			NGUITools.SetActive (leafs [1], true);
			NGUITools.SetActive (babyGreens [1], false);
			NGUITools.SetActive (buttons [19], false);
		} if (PlayerPrefs.HasKey ("Level23Unlocked") && worlds [2].active)
		{
			NGUITools.SetActive (leafs [1], false);
			NGUITools.SetActive (babyGreens [1], true);
			NGUITools.SetActive (buttons [19], true);
		}

		if (!PlayerPrefs.HasKey ("Level24Unlocked") && worlds [2].active) 
		{
			NGUITools.SetActive (leafs [2], true);
			NGUITools.SetActive (babyGreens [2], false);
			NGUITools.SetActive (buttons [20], false);
		} if (PlayerPrefs.HasKey ("Level24Unlocked") && worlds [2].active)
		{
			NGUITools.SetActive (leafs [2], false);
			NGUITools.SetActive (babyGreens [2], true);
			NGUITools.SetActive (buttons [20], true);
		}

		if (!PlayerPrefs.HasKey ("Level25Unlocked") && worlds [2].active) 
		{
			NGUITools.SetActive (leafs [3], true);
			NGUITools.SetActive (babyGreens [3], false);
			NGUITools.SetActive (buttons [21], false);
		} if (PlayerPrefs.HasKey ("Level25Unlocked") && worlds [2].active)
		{
			NGUITools.SetActive (leafs [3], false);
			NGUITools.SetActive (babyGreens [3], true);
			NGUITools.SetActive (buttons [21], true);
		}

		if (!PlayerPrefs.HasKey ("Level26Unlocked") && worlds [2].active) 
		{
			NGUITools.SetActive (leafs [4], true);
			NGUITools.SetActive (babyGreens [4], false);
			NGUITools.SetActive (buttons [22], false);
		} if (PlayerPrefs.HasKey ("Level26Unlocked") && worlds [2].active)
		{
			NGUITools.SetActive (leafs [4], false);
			NGUITools.SetActive (babyGreens [4], true);
			NGUITools.SetActive (buttons [22], true);
		}

		if (!PlayerPrefs.HasKey ("Level27Unlocked") && worlds [2].active) 
		{
			NGUITools.SetActive (leafs [5], true);
			NGUITools.SetActive (babyGreens [5], false);
			NGUITools.SetActive (buttons [23], false);
		} if (PlayerPrefs.HasKey ("Level27Unlocked") && worlds [2].active)
		{
			NGUITools.SetActive (leafs [5], false);
			NGUITools.SetActive (babyGreens [5], true);
			NGUITools.SetActive (buttons [23], true);
		}

		if (!PlayerPrefs.HasKey ("Level28Unlocked") && worlds [2].active) 
		{
			NGUITools.SetActive (leafs [6], true);
			NGUITools.SetActive (babyGreens [6], false);
			NGUITools.SetActive (buttons [24], false);
		} if (PlayerPrefs.HasKey ("Level28Unlocked") && worlds [2].active)
		{
			NGUITools.SetActive (leafs [6], false);
			NGUITools.SetActive (babyGreens [6], true);
			NGUITools.SetActive (buttons [24], true);
		}

		if (!PlayerPrefs.HasKey ("Level29Unlocked") && worlds [2].active) 
		{
			NGUITools.SetActive (leafs [7], true);
			NGUITools.SetActive (babyGreens [7], false);
			NGUITools.SetActive (buttons [25], false);
		} if (PlayerPrefs.HasKey ("Level29Unlocked") && worlds [2].active)
		{
			NGUITools.SetActive (leafs [7], false);
			NGUITools.SetActive (babyGreens [7], true);
			NGUITools.SetActive (buttons [25], true);
		}

		if (!PlayerPrefs.HasKey ("Level30Unlocked") && worlds [2].active) 
		{
			NGUITools.SetActive (leafs [8], true);
			NGUITools.SetActive (babyGreens [8], false);
			NGUITools.SetActive (buttons [26], false);
		} if (PlayerPrefs.HasKey ("Level30Unlocked") && worlds [2].active)
		{
			NGUITools.SetActive (leafs [8], false);
			NGUITools.SetActive (babyGreens [8], true);
			NGUITools.SetActive (buttons [26], true);
		}

		// Level31Unlocked opens world 3. It drives worldSelect[2] and locks[2], and world 2's end
		// marker.
		if (!PlayerPrefs.HasKey ("Level31Unlocked")) 
		{
			if (worldSelectUI.active) 
			{
				worldSelect [2].active = false;
				NGUITools.SetActive (locks [2], true);	
			}

			if (worlds [2].active) 
			{
				NGUITools.SetActive (babyGreens [9], false);	
			}
		} if (PlayerPrefs.HasKey ("Level31Unlocked"))
		{
			if (worldSelectUI.active) 
			{
				worldSelect [2].active = true;
				NGUITools.SetActive (locks [2], false);	
			}

			if (worlds [2].active) 
			{
				NGUITools.SetActive (babyGreens [9], true);	
			}
		}


		// For world 3, buttons are offset by 27, giving buttons[27] through buttons[35] for
		// Level32 through Level40.
		if (!PlayerPrefs.HasKey ("Level32Unlocked") && worlds [3].active) 
		{
			NGUITools.SetActive (leafs [0], true);
			NGUITools.SetActive (babyGreens [0], false);
			NGUITools.SetActive (buttons [27], false);
		} if (PlayerPrefs.HasKey ("Level32Unlocked") && worlds [3].active)
		{
			NGUITools.SetActive (leafs [0], false);
			NGUITools.SetActive (babyGreens [0], true);
			NGUITools.SetActive (buttons [27], true);
		}

		if (!PlayerPrefs.HasKey ("Level33Unlocked") && worlds [3].active) 
		{
			NGUITools.SetActive (leafs [1], true);
			NGUITools.SetActive (babyGreens [1], false);
			NGUITools.SetActive (buttons [28], false);
		} if (PlayerPrefs.HasKey ("Level33Unlocked") && worlds [3].active)
		{
			NGUITools.SetActive (leafs [1], false);
			NGUITools.SetActive (babyGreens [1], true);
			NGUITools.SetActive (buttons [28], true);
		}

		if (!PlayerPrefs.HasKey ("Level34Unlocked") && worlds [3].active) 
		{
			NGUITools.SetActive (leafs [2], true);
			NGUITools.SetActive (babyGreens [2], false);
			NGUITools.SetActive (buttons [29], false);
		} if (PlayerPrefs.HasKey ("Level34Unlocked") && worlds [3].active)
		{
			NGUITools.SetActive (leafs [2], false);
			NGUITools.SetActive (babyGreens [2], true);
			NGUITools.SetActive (buttons [29], true);
		}

		if (!PlayerPrefs.HasKey ("Level35Unlocked") && worlds [3].active) 
		{
			NGUITools.SetActive (leafs [3], true);
			NGUITools.SetActive (babyGreens [3], false);
			NGUITools.SetActive (buttons [30], false);
		} if (PlayerPrefs.HasKey ("Level35Unlocked") && worlds [3].active)
		{
			NGUITools.SetActive (leafs [3], false);
			NGUITools.SetActive (babyGreens [3], true);
			NGUITools.SetActive (buttons [30], true);
		}

		if (!PlayerPrefs.HasKey ("Level36Unlocked") && worlds [3].active) 
		{
			NGUITools.SetActive (leafs [4], true);
			NGUITools.SetActive (babyGreens [4], false);
			NGUITools.SetActive (buttons [31], false);
		} if (PlayerPrefs.HasKey ("Level36Unlocked") && worlds [3].active)
		{
			NGUITools.SetActive (leafs [4], false);
			NGUITools.SetActive (babyGreens [4], true);
			NGUITools.SetActive (buttons [31], true);
		}

		if (!PlayerPrefs.HasKey ("Level37Unlocked") && worlds [3].active) 
		{
			NGUITools.SetActive (leafs [5], true);
			NGUITools.SetActive (babyGreens [5], false);
			NGUITools.SetActive (buttons [32], false);
		} if (PlayerPrefs.HasKey ("Level37Unlocked") && worlds [3].active)
		{
			NGUITools.SetActive (leafs [5], false);
			NGUITools.SetActive (babyGreens [5], true);
			NGUITools.SetActive (buttons [32], true);
		}

		if (!PlayerPrefs.HasKey ("Level38Unlocked") && worlds [3].active) 
		{
			NGUITools.SetActive (leafs [6], true);
			NGUITools.SetActive (babyGreens [6], false);
			NGUITools.SetActive (buttons [33], false);
		} if (PlayerPrefs.HasKey ("Level38Unlocked") && worlds [3].active)
		{
			NGUITools.SetActive (leafs [6], false);
			NGUITools.SetActive (babyGreens [6], true);
			NGUITools.SetActive (buttons [33], true);
		}

		if (!PlayerPrefs.HasKey ("Level39Unlocked") && worlds [3].active) 
		{
			NGUITools.SetActive (leafs [7], true);
			NGUITools.SetActive (babyGreens [7], false);
			NGUITools.SetActive (buttons [34], false);
		} if (PlayerPrefs.HasKey ("Level39Unlocked") && worlds [3].active)
		{
			NGUITools.SetActive (leafs [7], false);
			NGUITools.SetActive (babyGreens [7], true);
			NGUITools.SetActive (buttons [34], true);
		}

		if (!PlayerPrefs.HasKey ("Level40Unlocked") && worlds [3].active) 
		{
			NGUITools.SetActive (leafs [8], true);
			NGUITools.SetActive (babyGreens [8], false);
			NGUITools.SetActive (buttons [35], false);
		} if (PlayerPrefs.HasKey ("Level40Unlocked") && worlds [3].active)
		{
			NGUITools.SetActive (leafs [8], false);
			NGUITools.SetActive (babyGreens [8], true);
			NGUITools.SetActive (buttons [35], true);
		}

		// Level41Unlocked opens world 4. It drives worldSelect[3] and locks[3], and world 3's end
		// marker. The bonus entry, worldSelect[4], is handled in Update rather than here.
		if (!PlayerPrefs.HasKey ("Level41Unlocked")) 
		{
			if (worldSelectUI.active) 
			{
				worldSelect [3].active = false;
				NGUITools.SetActive (locks [3], true);	
			}

			if (worlds [3].active) 
			{
				NGUITools.SetActive (babyGreens [9], false);	
			}
		} if (PlayerPrefs.HasKey ("Level41Unlocked"))
		{
			if (worldSelectUI.active) 
			{
				worldSelect [3].active = true;
				NGUITools.SetActive (locks [3], false);	
			}

			if (worlds [3].active) 
			{
				NGUITools.SetActive (babyGreens [9], true);	
			}
		}


		// For world 4, buttons are offset by 36, giving buttons[36] through buttons[44] for
		// Level42 through Level50.
		if (!PlayerPrefs.HasKey ("Level42Unlocked") && worlds [4].active) 
		{
			NGUITools.SetActive (leafs [0], true);
			NGUITools.SetActive (babyGreens [0], false);
			NGUITools.SetActive (buttons [36], false);
		} if (PlayerPrefs.HasKey ("Level42Unlocked") && worlds [4].active)
		{
			NGUITools.SetActive (leafs [0], false);
			NGUITools.SetActive (babyGreens [0], true);
			NGUITools.SetActive (buttons [36], true);
		}

		if (!PlayerPrefs.HasKey ("Level43Unlocked") && worlds [4].active) 
		{
			NGUITools.SetActive (leafs [1], true);
			NGUITools.SetActive (babyGreens [1], false);
			NGUITools.SetActive (buttons [37], false);
		} if (PlayerPrefs.HasKey ("Level43Unlocked") && worlds [4].active)
		{
			NGUITools.SetActive (leafs [1], false);
			NGUITools.SetActive (babyGreens [1], true);
			NGUITools.SetActive (buttons [37], true);
		}

		if (!PlayerPrefs.HasKey ("Level44Unlocked") && worlds [4].active) 
		{
			NGUITools.SetActive (leafs [2], true);
			NGUITools.SetActive (babyGreens [2], false);
			NGUITools.SetActive (buttons [38], false);
		} if (PlayerPrefs.HasKey ("Level44Unlocked") && worlds [4].active)
		{
			NGUITools.SetActive (leafs [2], false);
			NGUITools.SetActive (babyGreens [2], true);
			NGUITools.SetActive (buttons [38], true);
		}

		if (!PlayerPrefs.HasKey ("Level45Unlocked") && worlds [4].active) 
		{
			NGUITools.SetActive (leafs [3], true);
			NGUITools.SetActive (babyGreens [3], false);
			NGUITools.SetActive (buttons [39], false);
		} if (PlayerPrefs.HasKey ("Level45Unlocked") && worlds [4].active)
		{
			NGUITools.SetActive (leafs [3], false);
			NGUITools.SetActive (babyGreens [3], true);
			NGUITools.SetActive (buttons [39], true);
		}

		if (!PlayerPrefs.HasKey ("Level46Unlocked") && worlds [4].active) 
		{
			NGUITools.SetActive (leafs [4], true);
			NGUITools.SetActive (babyGreens [4], false);
			NGUITools.SetActive (buttons [40], false);
		} if (PlayerPrefs.HasKey ("Level46Unlocked") && worlds [4].active)
		{
			NGUITools.SetActive (leafs [4], false);
			NGUITools.SetActive (babyGreens [4], true);
			NGUITools.SetActive (buttons [40], true);
		}

		if (!PlayerPrefs.HasKey ("Level47Unlocked") && worlds [4].active) 
		{
			NGUITools.SetActive (leafs [5], true);
			NGUITools.SetActive (babyGreens [5], false);
			NGUITools.SetActive (buttons [41], false);
		} if (PlayerPrefs.HasKey ("Level47Unlocked") && worlds [4].active)
		{
			NGUITools.SetActive (leafs [5], false);
			NGUITools.SetActive (babyGreens [5], true);
			NGUITools.SetActive (buttons [41], true);
		}

		if (!PlayerPrefs.HasKey ("Level48Unlocked") && worlds [4].active) 
		{
			NGUITools.SetActive (leafs [6], true);
			NGUITools.SetActive (babyGreens [6], false);
			NGUITools.SetActive (buttons [42], false);
		} if (PlayerPrefs.HasKey ("Level48Unlocked") && worlds [4].active)
		{
			NGUITools.SetActive (leafs [6], false);
			NGUITools.SetActive (babyGreens [6], true);
			NGUITools.SetActive (buttons [42], true);
		}

		if (!PlayerPrefs.HasKey ("Level49Unlocked") && worlds [4].active) 
		{
			NGUITools.SetActive (leafs [7], true);
			NGUITools.SetActive (babyGreens [7], false);
			NGUITools.SetActive (buttons [43], false);
		} if (PlayerPrefs.HasKey ("Level49Unlocked") && worlds [4].active)
		{
			NGUITools.SetActive (leafs [7], false);
			NGUITools.SetActive (babyGreens [7], true);
			NGUITools.SetActive (buttons [43], true);
		}

		if (!PlayerPrefs.HasKey ("Level50Unlocked") && worlds [4].active) 
		{
			NGUITools.SetActive (leafs [8], true);
			NGUITools.SetActive (babyGreens [8], false);
			NGUITools.SetActive (buttons [44], false);
		} if (PlayerPrefs.HasKey ("Level50Unlocked") && worlds [4].active)
		{
			NGUITools.SetActive (leafs [8], false);
			NGUITools.SetActive (babyGreens [8], true);
			NGUITools.SetActive (buttons [44], true);
		}

		// World 4 has no following world. Its end marker babyGreens[9] is instead tied to the
		// GameBeat key, the same key Update requires for the bonus.
		if (!PlayerPrefs.HasKey ("GameBeat") && worlds [4].active) 
		{
			NGUITools.SetActive (babyGreens [9], false);	
		}if (PlayerPrefs.HasKey ("GameBeat") && worlds [4].active) 
		{
			NGUITools.SetActive (babyGreens [9], true);	
		}


		//*****Hidden World*****
		if (!PlayerPrefs.HasKey ("Bonus2Unlocked") && hiddenWorld.active) 
		{
		// Hidden-world slots follow the same leaf, baby-green and button pattern under
		// hiddenWorld's active flag. Bonus2Unlocked maps to slot 0 and buttons[45], so
		// Bonus2..Bonus5 cover buttons[45] through buttons[48].
		NGUITools.SetActive (leafs [0], true);
		NGUITools.SetActive (babyGreens [0], false);
		NGUITools.SetActive (buttons [45], false);
	} if (PlayerPrefs.HasKey ("Bonus2Unlocked") && hiddenWorld.active)
	{
		NGUITools.SetActive (leafs [0], false);
		NGUITools.SetActive (babyGreens [0], true);
		NGUITools.SetActive (buttons [45], true);
	}

		if (!PlayerPrefs.HasKey ("Bonus3Unlocked") && hiddenWorld.active) 
		{
		// Bonus3Unlocked maps to slot 1 and buttons[46].
		NGUITools.SetActive (leafs [1], true);
		NGUITools.SetActive (babyGreens [1], false);
		NGUITools.SetActive (buttons [46], false);
	} if (PlayerPrefs.HasKey ("Bonus3Unlocked") && hiddenWorld.active)
	{
		NGUITools.SetActive (leafs [1], false);
		NGUITools.SetActive (babyGreens [1], true);
		NGUITools.SetActive (buttons [46], true);
	}

		if (!PlayerPrefs.HasKey ("Bonus4Unlocked") && hiddenWorld.active) 
		{
		// Bonus4Unlocked maps to slot 2 and buttons[47].
		NGUITools.SetActive (leafs [2], true);
		NGUITools.SetActive (babyGreens [2], false);
		NGUITools.SetActive (buttons [47], false);
	} if (PlayerPrefs.HasKey ("Bonus4Unlocked") && hiddenWorld.active)
	{
		NGUITools.SetActive (leafs [2], false);
		NGUITools.SetActive (babyGreens [2], true);
		NGUITools.SetActive (buttons [47], true);
	}

		if (!PlayerPrefs.HasKey ("Bonus5Unlocked") && hiddenWorld.active) 
		{
		// Bonus5Unlocked maps to slot 3 and buttons[48], the highest button index this class
		// touches.
		NGUITools.SetActive (leafs [3], true);
		NGUITools.SetActive (babyGreens [3], false);
		NGUITools.SetActive (buttons [48], false);
	} if (PlayerPrefs.HasKey ("Bonus5Unlocked") && hiddenWorld.active)
	{
		NGUITools.SetActive (leafs [3], false);
		NGUITools.SetActive (babyGreens [3], true);
		NGUITools.SetActive (buttons [48], true);
	}


		if (!PlayerPrefs.HasKey ("BonusBeat") && hiddenWorld.active) 
		{
			// With only four bonus slots, the hidden world's end marker is babyGreens[4], tied to
			// the BonusBeat key instead of slot 9.
			NGUITools.SetActive (babyGreens [4], false);	
		}if (PlayerPrefs.HasKey ("BonusBeat") && hiddenWorld.active) 
		{
			NGUITools.SetActive (babyGreens [4], true);	
		}

	}

	/// <summary>
	/// Counts and displays the fifty Seed keys. Seed1..Seed45 belong to worlds 0..4, nine each:
	/// seed n is in world (n−1)/9, slot (n−1)%9. For example, Seed29 gives 28/9 = 3 and 28%9 = 1,
	/// so worlds[3] and yellowSeeds[1]. Seed46..Seed50 use hiddenWorld and slots 0..4. Counting
	/// ignores which panel is active, so seedCount covers every saved seed from the first frame.
	/// Icons change only while their own panel is active.
	/// </summary>
	public void SaveSeedProgress()
	{

		// The hide branch is gated on the world panel, but the second if is not. A saved seed is
		// counted even when its world is not on screen.
		if (!PlayerPrefs.HasKey ("Seed1") && worlds[0].active) 
		{
			NGUITools.SetActive (yellowSeeds [0], false);
		}if (PlayerPrefs.HasKey ("Seed1")) 
		{
			// The guard makes the increment happen once per seed per component lifetime, even
			// though this block runs every frame.
			if (canAddSeed1) 
			{
				seedCount++;
				canAddSeed1 = false;	
			}

			// This shows the collected icon only while world 0's panel is active, so another
			// world's seeds never light this slot.
			if (worlds[0].active) 
			{
				NGUITools.SetActive (yellowSeeds [0], true);	
			}

		}

		if (!PlayerPrefs.HasKey ("Seed2") && worlds[0].active) 
		{
			NGUITools.SetActive (yellowSeeds [1], false);
		}if (PlayerPrefs.HasKey ("Seed2")) 
		{
			if (canAddSeed2) 
			{
				seedCount++;
				canAddSeed2 = false;	
			}

			if (worlds[0].active) 
			{
				NGUITools.SetActive (yellowSeeds [1], true);	
			}

		}

		if (!PlayerPrefs.HasKey ("Seed3") && worlds[0].active) 
		{
			NGUITools.SetActive (yellowSeeds [2], false);
		}if (PlayerPrefs.HasKey ("Seed3")) 
		{
			if (canAddSeed3) 
			{
				seedCount++;
				canAddSeed3 = false;	
			}

			if (worlds[0].active) 
			{
				NGUITools.SetActive (yellowSeeds [2], true);	
			}

		}

		if (!PlayerPrefs.HasKey ("Seed4") && worlds[0].active) 
		{
			NGUITools.SetActive (yellowSeeds [3], false);
		}if (PlayerPrefs.HasKey ("Seed4")) 
		{
			if (canAddSeed4) 
			{
				seedCount++;
				canAddSeed4 = false;	
			}

			if (worlds[0].active) 
			{
				NGUITools.SetActive (yellowSeeds [3], true);	
			}

		}

		if (!PlayerPrefs.HasKey ("Seed5") && worlds[0].active) 
		{
			NGUITools.SetActive (yellowSeeds [4], false);
		}if (PlayerPrefs.HasKey ("Seed5")) 
		{
			if (canAddSeed5) 
			{
				seedCount++;
				canAddSeed5 = false;	
			}

			if (worlds[0].active) 
			{
				NGUITools.SetActive (yellowSeeds [4], true);	
			}

		}

		if (!PlayerPrefs.HasKey ("Seed6") && worlds[0].active) 
		{
			NGUITools.SetActive (yellowSeeds [5], false);
		}if (PlayerPrefs.HasKey ("Seed6")) 
		{
			if (canAddSeed6) 
			{
				seedCount++;
				canAddSeed6 = false;	
			}

			if (worlds[0].active) 
			{
				NGUITools.SetActive (yellowSeeds [5], true);	
			}

		}

		if (!PlayerPrefs.HasKey ("Seed7") && worlds[0].active) 
		{
			NGUITools.SetActive (yellowSeeds [6], false);
		}if (PlayerPrefs.HasKey ("Seed7")) 
		{
			if (canAddSeed7) 
			{
				seedCount++;
				canAddSeed7 = false;	
			}

			if (worlds[0].active) 
			{
				NGUITools.SetActive (yellowSeeds [6], true);	
			}

		}

		if (!PlayerPrefs.HasKey ("Seed8") && worlds[0].active) 
		{
			NGUITools.SetActive (yellowSeeds [7], false);
		}if (PlayerPrefs.HasKey ("Seed8")) 
		{
			if (canAddSeed8) 
			{
				seedCount++;
				canAddSeed8 = false;	
			}

			if (worlds[0].active) 
			{
				NGUITools.SetActive (yellowSeeds [7], true);	
			}

		}

		if (!PlayerPrefs.HasKey ("Seed9") && worlds[0].active) 
		{
			NGUITools.SetActive (yellowSeeds [8], false);
		}if (PlayerPrefs.HasKey ("Seed9")) 
		{
			if (canAddSeed9) 
			{
				seedCount++;
				canAddSeed9 = false;	
			}

			if (worlds[0].active) 
			{
				NGUITools.SetActive (yellowSeeds [8], true);	
			}

		}

//*********************************WORLD2***************************************

		if (!PlayerPrefs.HasKey ("Seed10") && worlds[1].active) 
		{
			// Seed10..Seed18 reuse icon slots 0..8 for world 1. Seed10 maps to (10−1)%9 = 0.
			NGUITools.SetActive (yellowSeeds [0], false);
		}if (PlayerPrefs.HasKey ("Seed10")) 
		{
			// Each world's seeds have their own guard fields, so Seed10 is counted separately from
			// Seed1 even though both use yellowSeeds[0].
			if (canAddSeed10) 
			{
				seedCount++;
				canAddSeed10 = false;	
			}

			if (worlds[1].active) 
			{
				NGUITools.SetActive (yellowSeeds [0], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed11") && worlds[1].active) 
		{
			NGUITools.SetActive (yellowSeeds [1], false);
		}if (PlayerPrefs.HasKey ("Seed11")) 
		{
			if (canAddSeed11) 
			{
				seedCount++;
				canAddSeed11 = false;	
			}

			if (worlds[1].active) 
			{
				NGUITools.SetActive (yellowSeeds [1], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed12") && worlds[1].active) 
		{
			NGUITools.SetActive (yellowSeeds [2], false);
		}if (PlayerPrefs.HasKey ("Seed12")) 
		{
			if (canAddSeed12) 
			{
				seedCount++;
				canAddSeed12 = false;	
			}

			if (worlds[1].active) 
			{
				NGUITools.SetActive (yellowSeeds [2], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed13") && worlds[1].active) 
		{
			NGUITools.SetActive (yellowSeeds [3], false);
		}if (PlayerPrefs.HasKey ("Seed13")) 
		{
			if (canAddSeed13) 
			{
				seedCount++;
				canAddSeed13 = false;	
			}

			if (worlds[1].active) 
			{
				NGUITools.SetActive (yellowSeeds [3], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed14") && worlds[1].active) 
		{
			NGUITools.SetActive (yellowSeeds [4], false);
		}if (PlayerPrefs.HasKey ("Seed14")) 
		{
			if (canAddSeed14) 
			{
				seedCount++;
				canAddSeed14 = false;	
			}

			if (worlds[1].active) 
			{
				NGUITools.SetActive (yellowSeeds [4], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed15") && worlds[1].active) 
		{
			NGUITools.SetActive (yellowSeeds [5], false);
		}if (PlayerPrefs.HasKey ("Seed15")) 
		{
			if (canAddSeed15) 
			{
				seedCount++;
				canAddSeed15 = false;	
			}

			if (worlds[1].active) 
			{
				NGUITools.SetActive (yellowSeeds [5], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed16") && worlds[1].active) 
		{
			NGUITools.SetActive (yellowSeeds [6], false);
		}if (PlayerPrefs.HasKey ("Seed16")) 
		{
			if (canAddSeed16) 
			{
				seedCount++;
				canAddSeed16 = false;	
			}

			if (worlds[1].active) 
			{
				NGUITools.SetActive (yellowSeeds [6], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed17") && worlds[1].active) 
		{
			NGUITools.SetActive (yellowSeeds [7], false);
		}if (PlayerPrefs.HasKey ("Seed17")) 
		{
			if (canAddSeed17) 
			{
				seedCount++;
				canAddSeed17 = false;	
			}

			if (worlds[1].active) 
			{
				NGUITools.SetActive (yellowSeeds [7], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed18") && worlds[1].active) 
		{
			NGUITools.SetActive (yellowSeeds [8], false);
		}if (PlayerPrefs.HasKey ("Seed18")) 
		{
			if (canAddSeed18) 
			{
				seedCount++;
				canAddSeed18 = false;	
			}

			if (worlds[1].active) 
			{
				NGUITools.SetActive (yellowSeeds [8], true);	
			}
		}

//*************************WORLD3**************************

		if (!PlayerPrefs.HasKey ("Seed19") && worlds[2].active) 
		{
			// Seed19..Seed27 drive slots 0..8 while worlds[2] is active. Seed19 maps to (19−1)/9 =
			// 2 and slot 0.
			NGUITools.SetActive (yellowSeeds [0], false);
		}if (PlayerPrefs.HasKey ("Seed19")) 
		{
			if (canAddSeed19) 
			{
				seedCount++;
				canAddSeed19 = false;	
			}

			if (worlds[2].active) 
			{
				NGUITools.SetActive (yellowSeeds [0], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed20") && worlds[2].active) 
		{
			NGUITools.SetActive (yellowSeeds [1], false);
		}if (PlayerPrefs.HasKey ("Seed20")) 
		{
			if (canAddSeed20) 
			{
				seedCount++;
				canAddSeed20 = false;	
			}

			if (worlds[2].active) 
			{
				NGUITools.SetActive (yellowSeeds [1], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed21") && worlds[2].active) 
		{
			NGUITools.SetActive (yellowSeeds [2], false);
		}if (PlayerPrefs.HasKey ("Seed21")) 
		{
			if (canAddSeed21) 
			{
				seedCount++;
				canAddSeed21 = false;	
			}

			if (worlds[2].active) 
			{
				NGUITools.SetActive (yellowSeeds [2], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed22") && worlds[2].active) 
		{
			NGUITools.SetActive (yellowSeeds [3], false);
		}if (PlayerPrefs.HasKey ("Seed22")) 
		{
			if (canAddSeed22) 
			{
				seedCount++;
				canAddSeed22 = false;	
			}

			if (worlds[2].active) 
			{
				NGUITools.SetActive (yellowSeeds [3], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed23") && worlds[2].active) 
		{
			NGUITools.SetActive (yellowSeeds [4], false);
		}if (PlayerPrefs.HasKey ("Seed23")) 
		{
			if (canAddSeed23) 
			{
				seedCount++;
				canAddSeed23 = false;	
			}

			if (worlds[2].active) 
			{
				NGUITools.SetActive (yellowSeeds [4], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed24") && worlds[2].active) 
		{
			NGUITools.SetActive (yellowSeeds [5], false);
		}if (PlayerPrefs.HasKey ("Seed24")) 
		{
			if (canAddSeed24) 
			{
				seedCount++;
				canAddSeed24 = false;	
			}

			if (worlds[2].active) 
			{
				NGUITools.SetActive (yellowSeeds [5], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed25") && worlds[2].active) 
		{
			NGUITools.SetActive (yellowSeeds [6], false);
		}if (PlayerPrefs.HasKey ("Seed25")) 
		{
			if (canAddSeed25) 
			{
				seedCount++;
				canAddSeed25 = false;	
			}

			if (worlds[2].active) 
			{
				NGUITools.SetActive (yellowSeeds [6], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed26") && worlds[2].active) 
		{
			NGUITools.SetActive (yellowSeeds [7], false);
		}if (PlayerPrefs.HasKey ("Seed26")) 
		{
			if (canAddSeed26) 
			{
				seedCount++;
				canAddSeed26 = false;	
			}

			if (worlds[2].active) 
			{
				NGUITools.SetActive (yellowSeeds [7], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed27") && worlds[2].active) 
		{
			NGUITools.SetActive (yellowSeeds [8], false);
		}if (PlayerPrefs.HasKey ("Seed27")) 
		{
			if (canAddSeed27) 
			{
				seedCount++;
				canAddSeed27 = false;	
			}

			if (worlds[2].active) 
			{
				NGUITools.SetActive (yellowSeeds [8], true);	
			}
		}


		//********************************WORLD4***********************************

		if (!PlayerPrefs.HasKey ("Seed28") && worlds[3].active) 
		{
			// Seed28..Seed36 drive slots 0..8 while worlds[3] is active. Seed28 maps to 27/9 = 3
			// and slot 0.
			NGUITools.SetActive (yellowSeeds [0], false);
		}if (PlayerPrefs.HasKey ("Seed28")) 
		{
			if (canAddSeed28) 
			{
				seedCount++;
				canAddSeed28 = false;	
			}

			if (worlds[3].active) 
			{
				NGUITools.SetActive (yellowSeeds [0], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed29") && worlds[3].active) 
		{
			NGUITools.SetActive (yellowSeeds [1], false);
		}if (PlayerPrefs.HasKey ("Seed29")) 
		{
			if (canAddSeed29) 
			{
				seedCount++;
				canAddSeed29 = false;	
			}

			if (worlds[3].active) 
			{
				NGUITools.SetActive (yellowSeeds [1], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed30") && worlds[3].active) 
		{
			NGUITools.SetActive (yellowSeeds [2], false);
		}if (PlayerPrefs.HasKey ("Seed30")) 
		{
			if (canAddSeed30) 
			{
				seedCount++;
				canAddSeed30 = false;	
			}

			if (worlds[3].active) 
			{
				NGUITools.SetActive (yellowSeeds [2], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed31") && worlds[3].active) 
		{
			NGUITools.SetActive (yellowSeeds [3], false);
		}if (PlayerPrefs.HasKey ("Seed31")) 
		{
			if (canAddSeed31) 
			{
				seedCount++;
				canAddSeed31 = false;	
			}

			if (worlds[3].active) 
			{
				NGUITools.SetActive (yellowSeeds [3], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed32") && worlds[3].active) 
		{
			NGUITools.SetActive (yellowSeeds [4], false);
		}if (PlayerPrefs.HasKey ("Seed32")) 
		{
			if (canAddSeed32) 
			{
				seedCount++;
				canAddSeed32 = false;	
			}

			if (worlds[3].active) 
			{
				NGUITools.SetActive (yellowSeeds [4], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed33") && worlds[3].active) 
		{
			NGUITools.SetActive (yellowSeeds [5], false);
		}if (PlayerPrefs.HasKey ("Seed33")) 
		{
			if (canAddSeed33) 
			{
				seedCount++;
				canAddSeed33 = false;	
			}

			if (worlds[3].active) 
			{
				NGUITools.SetActive (yellowSeeds [5], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed34") && worlds[3].active) 
		{
			NGUITools.SetActive (yellowSeeds [6], false);
		}if (PlayerPrefs.HasKey ("Seed34")) 
		{
			if (canAddSeed34) 
			{
				seedCount++;
				canAddSeed34 = false;	
			}

			if (worlds[3].active) 
			{
				NGUITools.SetActive (yellowSeeds [6], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed35") && worlds[3].active) 
		{
			NGUITools.SetActive (yellowSeeds [7], false);
		}if (PlayerPrefs.HasKey ("Seed35")) 
		{
			if (canAddSeed35) 
			{
				seedCount++;
				canAddSeed35 = false;	
			}

			if (worlds[3].active) 
			{
				NGUITools.SetActive (yellowSeeds [7], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed36") && worlds[3].active) 
		{
			NGUITools.SetActive (yellowSeeds [8], false);
		}if (PlayerPrefs.HasKey ("Seed36")) 
		{
			if (canAddSeed36) 
			{
				seedCount++;
				canAddSeed36 = false;	
			}

			if (worlds[3].active) 
			{
				NGUITools.SetActive (yellowSeeds [8], true);	
			}
		}

		//***************************WORLD5**************************


		if (!PlayerPrefs.HasKey ("Seed37") && worlds[4].active) 
		{
			// Seed37..Seed45 drive slots 0..8 while worlds[4] is active. Seed37 maps to 36/9 = 4
			// and slot 0.
			NGUITools.SetActive (yellowSeeds [0], false);
		}if (PlayerPrefs.HasKey ("Seed37")) 
		{
			if (canAddSeed37) 
			{
				seedCount++;
				canAddSeed37 = false;	
			}

			if (worlds[4].active) 
			{
				NGUITools.SetActive (yellowSeeds [0], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed38") && worlds[4].active) 
		{
			NGUITools.SetActive (yellowSeeds [1], false);
		}if (PlayerPrefs.HasKey ("Seed38")) 
		{
			if (canAddSeed38) 
			{
				seedCount++;
				canAddSeed38 = false;	
			}

			if (worlds[4].active) 
			{
				NGUITools.SetActive (yellowSeeds [1], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed39") && worlds[4].active) 
		{
			NGUITools.SetActive (yellowSeeds [2], false);
		}if (PlayerPrefs.HasKey ("Seed39")) 
		{
			if (canAddSeed39) 
			{
				seedCount++;
				canAddSeed39 = false;	
			}

			if (worlds[4].active) 
			{
				NGUITools.SetActive (yellowSeeds [2], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed40") && worlds[4].active) 
		{
			NGUITools.SetActive (yellowSeeds [3], false);
		}if (PlayerPrefs.HasKey ("Seed40")) 
		{
			if (canAddSeed40) 
			{
				seedCount++;
				canAddSeed40 = false;	
			}

			if (worlds[4].active) 
			{
				NGUITools.SetActive (yellowSeeds [3], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed41") && worlds[4].active) 
		{
			NGUITools.SetActive (yellowSeeds [4], false);
		}if (PlayerPrefs.HasKey ("Seed41")) 
		{
			if (canAddSeed41) 
			{
				seedCount++;
				canAddSeed41 = false;	
			}

			if (worlds[4].active) 
			{
				NGUITools.SetActive (yellowSeeds [4], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed42") && worlds[4].active) 
		{
			NGUITools.SetActive (yellowSeeds [5], false);
		}if (PlayerPrefs.HasKey ("Seed42")) 
		{
			if (canAddSeed42) 
			{
				seedCount++;
				canAddSeed42 = false;	
			}

			if (worlds[4].active) 
			{
				NGUITools.SetActive (yellowSeeds [5], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed43") && worlds[4].active) 
		{
			NGUITools.SetActive (yellowSeeds [6], false);
		}if (PlayerPrefs.HasKey ("Seed43")) 
		{
			if (canAddSeed43) 
			{
				seedCount++;
				canAddSeed43 = false;	
			}

			if (worlds[4].active) 
			{
				NGUITools.SetActive (yellowSeeds [6], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed44") && worlds[4].active) 
		{
			NGUITools.SetActive (yellowSeeds [7], false);
		}if (PlayerPrefs.HasKey ("Seed44")) 
		{
			if (canAddSeed44) 
			{
				seedCount++;
				canAddSeed44 = false;	
			}

			if (worlds[4].active) 
			{
				NGUITools.SetActive (yellowSeeds [7], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed45") && worlds[4].active) 
		{
			// Seed45 is the last main-world seed. Collecting all forty-five reaches the 45 that
			// Update needs, though any mix, such as forty main-world seeds plus five hidden ones,
			// reaches it too.
			NGUITools.SetActive (yellowSeeds [8], false);
		}if (PlayerPrefs.HasKey ("Seed45")) 
		{
			if (canAddSeed45) 
			{
				seedCount++;
				canAddSeed45 = false;	
			}

			if (worlds[4].active) 
			{
				NGUITools.SetActive (yellowSeeds [8], true);	
			}
		}

		//*********************************HiddenWorld**************************

		if (!PlayerPrefs.HasKey ("Seed46") && hiddenWorld.active) 
		{
			// The hidden world's Seed46..Seed50 use slots 0..4 under hiddenWorld's active flag.
			// They still add to seedCount, which can therefore reach 50 above its starting value.
			NGUITools.SetActive (yellowSeeds [0], false);
		}if (PlayerPrefs.HasKey ("Seed46")) 
		{
			if (canAddSeed46) 
			{
				seedCount++;
				canAddSeed46 = false;	
			}

			if (hiddenWorld.active) 
			{
				NGUITools.SetActive (yellowSeeds [0], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed47") && hiddenWorld.active) 
		{
			NGUITools.SetActive (yellowSeeds [1], false);
		}if (PlayerPrefs.HasKey ("Seed47")) 
		{
			if (canAddSeed47) 
			{
				seedCount++;
				canAddSeed47 = false;	
			}

			if (hiddenWorld.active) 
			{
				NGUITools.SetActive (yellowSeeds [1], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed48") && hiddenWorld.active) 
		{
			NGUITools.SetActive (yellowSeeds [2], false);
		}if (PlayerPrefs.HasKey ("Seed48")) 
		{
			if (canAddSeed48) 
			{
				seedCount++;
				canAddSeed48 = false;	
			}

			if (hiddenWorld.active) 
			{
				NGUITools.SetActive (yellowSeeds [2], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed49") && hiddenWorld.active) 
		{
			NGUITools.SetActive (yellowSeeds [3], false);
		}if (PlayerPrefs.HasKey ("Seed49")) 
		{
			if (canAddSeed49) 
			{
				seedCount++;
				canAddSeed49 = false;	
			}

			if (hiddenWorld.active) 
			{
				NGUITools.SetActive (yellowSeeds [3], true);	
			}
		}

		if (!PlayerPrefs.HasKey ("Seed50") && hiddenWorld.active) 
		{
			// Seed50 is the last guard and maps to slot 4. After every key has been counted once,
			// this method only updates icons.
			NGUITools.SetActive (yellowSeeds [4], false);
		}if (PlayerPrefs.HasKey ("Seed50")) 
		{
			if (canAddSeed50) 
			{
				seedCount++;
				canAddSeed50 = false;	
			}

			if (hiddenWorld.active) 
			{
				NGUITools.SetActive (yellowSeeds [4], true);	
			}
		}
	}
}
