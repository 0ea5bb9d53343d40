/*
 * Chooses, for each level, the spawn weights, spacing and counts, pickup weights and weapon
 * durations, and publishes them as public static fields for other code to read. Init turns the
 * component on and applies the stage's start level. LevelUp does the work: Reset zeroes every
 * tuned field, one hard-coded preset is chosen from StageHandler's mode, boss flag and level (some
 * choices random), and LoopHandler's invincibility and megabomb button flags may be raised. The
 * values are static, so every reader sees one shared configuration, and it stays in force until
 * the next LevelUp call.
 */
using UnityEngine;

/// <summary>
/// Unity does not serialize static fields, so none of the values below show in the Inspector or are
/// saved with a scene; they hold only what the code assigns at run time.
/// </summary>
[System.Serializable]
public class LevelsConfigurator : MonoBehaviour
{
	/// <summary>
	/// Three box weights. Reset zeroes them and each preset in LevelUp writes a value from 0 to
	/// 100; beginner entry 14, for example, puts box 01 at 100 and the other two at 0.
	/// </summary>
	public static int BOX_01_PROB;
	public static int BOX_02_PROB;
	public static int BOX_03_PROB;
	
	/// <summary>
	/// Four barrier weights, set next to the box weights. Many presets leave all four at 0, and the
	/// obstacle-only presets (beginner entries 27, 28, 36, 37 and 45) keep box 02 as their only
	/// box.
	/// </summary>
	public static int BARRIER_01_PROB;
	public static int BARRIER_02_PROB;
	public static int BARRIER_03_PROB;
	public static int BARRIER_04_PROB;
	
	/// <summary>
	/// Spacing and count for obstacle generation. Beginner boss area 1 sets both to 0 to have no
	/// obstacles, while a small spacing with a large count, such as 6 and 5 in beginner entry 45 or
	/// 5 and 5 in advanced case 1, gives the densest presets.
	/// </summary>
	public static float OBSTACLES_GEN_DIST;
	public static int OBSTACLE_COUNT;
	
	/// <summary>
	/// Twelve alien weights: four alien numbers, each in green, red and blue. Presets without
	/// enemies set all twelve to 0.
	/// </summary>
	public static int ALIEN_01_GREEN_PROB;
	public static int ALIEN_01_RED_PROB;
	public static int ALIEN_01_BLUE_PROB;
	public static int ALIEN_02_GREEN_PROB;
	public static int ALIEN_02_RED_PROB;
	public static int ALIEN_02_BLUE_PROB;
	public static int ALIEN_03_GREEN_PROB;
	public static int ALIEN_03_RED_PROB;
	public static int ALIEN_03_BLUE_PROB;
	public static int ALIEN_04_GREEN_PROB;
	public static int ALIEN_04_RED_PROB;
	public static int ALIEN_04_BLUE_PROB;
	
	/// <summary>
	/// Spacing and count for enemy generation, paired like the obstacle values. In the presets
	/// below both drop to 0 where all twelve alien weights are 0, as in every beginner boss area
	/// and entries 8, 9, 18 and 19.
	/// </summary>
	public static float ENEMIES_GEN_DIST;
	public static int ENEMY_COUNT;
	/// <summary>
	/// Bonus weights. The presets below set the star to 80. The magnet is 0 in beginner boss area 1
	/// and beginner entries 0 to 7, and 70 in the remaining presets.
	/// </summary>
	public static int BONUS_STAR_PROB;
	public static int BONUS_MAGNET_PROB;
	
	/// <summary>
	/// Gun weight, kept apart from the RND_ group. Presets use values from 20 (beginner entries 8,
	/// 9, 18 and 19) up to 100.
	/// </summary>
	public static int WPN_GUN_PROB;
	
	/// <summary>
	/// Weights for what a random pickup yields: nothing, a coin, or one of five weapons. A preset
	/// that wants no pickups at all sets RND_NONE_PROB to 100 and the other six to 0, as beginner
	/// entries 27 and 28 do.
	/// </summary>
	public static int RND_NONE_PROB;
	public static int RND_COIN_PROB;
	public static int RND_WPN_GUN_PROB;
	public static int RND_WPN_MACHINEGUN_PROB;
	public static int RND_WPN_PLASMAGUN_PROB;
	public static int RND_WPN_BAZOOKA_PROB;
	public static int RND_WPN_FLAMETHROWER_PROB;
	/// <summary>
	/// Duration for each randomly granted weapon. The presets below pair a weapon weight of 0 with
	/// a TTL of 0, and otherwise use values from 5 to 20.
	/// </summary>
	public static float RND_WPN_GUN_TTL;
	public static float RND_WPN_MACHINEGUN_TTL;
	public static float RND_WPN_PLASMAGUN_TTL;
	public static float RND_WPN_BAZOOKA_TTL;
	public static float RND_WPN_FLAMETHROWER_TTL;

	/// <summary>
	/// Robot mode weight. Besides being published, this is the only tuning field LevelUp reads back
	/// itself: the roll at its end compares a number from 0 to 100 against it.
	/// </summary>
	public static int ROBOT_MODE_PROB;

	/// <summary>
	/// Public static counter that Init sets back to 0; no other code in this class changes it, and
	/// Reset leaves it alone.
	/// </summary>
	public static int BOSS_LEVELS_COUNTER = 0;
	/// <summary>
	/// Last stage level that beginner mode maps onto the table by subtraction; higher levels draw a
	/// random entry from BEGINNER_MAX_LEVEL-6 to BEGINNER_MAX_LEVEL, so 39 to 45 by default. The
	/// table itself ends at entry 45: raised to 50, the draw would give 44 to 50, and results 46 to
	/// 50 would match no entry and keep Reset's zeros.
	/// </summary>
	public static int BEGINNER_MAX_LEVEL = 45;
	public static int ADVANCED_MAX_LEVEL = 14;

	/// <summary>
	/// Starts configuration for a stage. Because the fields are filled here, they already hold the
	/// start level's preset as soon as Init returns.
	/// </summary>
	public virtual void Init ()
	{
		// Turns the component back on, the reverse of Clear.
		enabled = true;
		// Applies the preset for the level the stage begins on, taken from
		// StageHandler.stageStartLevel.
		LevelUp (StageHandler.stageStartLevel);
		// Cleared after LevelUp has run. LevelUp never reads this counter, so swapping these two
		// lines would not change the values written.
		BOSS_LEVELS_COUNTER = 0;
	}
	
	/// <summary>
	/// Rebuilds the whole configuration for one level. currentLevel is a value parameter, so the
	/// beginner remap below only changes which preset is picked, not the caller's variable. The
	/// first matching branch wins, tested by stageMode, then envBossMode, then envBossLevel or the
	/// level; any combination no branch covers keeps Reset's zeros. The button roll at the end runs
	/// in every case, matched or not.
	/// </summary>
	public virtual void LevelUp (int currentLevel)
	{
		// Zeroes every tuned field first. A branch then only has to write its own values, and a
		// level that matches no branch, such as a negative beginner level, ends with all zeros
		// instead of keeping the previous level's settings.
		Reset ();

		// Only BEGINNER_MODE and ADVANCED_MODE have presets. Any other stageMode goes straight to
		// the button roll with every field at 0, including ROBOT_MODE_PROB.
		if(StageHandler.stageMode == StageHandler.BEGINNER_MODE)
		{
			// Beginner boss stages choose their preset from StageHandler.envBossLevel and ignore
			// currentLevel. Boss levels 1 to 8 are grouped in pairs into four areas, and level 9
			// alone forms the fifth.
			if(StageHandler.envBossMode)
			{
				//Area 1
				if(StageHandler.envBossLevel == 1 || StageHandler.envBossLevel == 2)
				{
					// Area 1, for boss levels 1 and 2: no obstacles, no enemies and no magnet,
					// with gun weight 100. Pickups are only nothing (30) or coins (70), so every
					// weapon weight and TTL is 0.
					BOX_01_PROB = 0;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 0;
					OBSTACLE_COUNT = 0;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 0;
					ENEMY_COUNT = 0;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 0;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 70;
					RND_WPN_GUN_PROB = 0;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 0;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 0;
				}
				//Area 2
				else if(StageHandler.envBossLevel == 3 || StageHandler.envBossLevel == 4)
				{
					// Area 2, for boss levels 3 and 4: box 01 at 50 with 2 obstacles every 20,
					// magnet on at 70 and gun lowered to 90. Each of the five random weapons gets
					// weight 4 and TTL 15, so the pickup group adds up to 30 + 50 + 5 × 4 = 100.
					BOX_01_PROB = 50;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 20;
					OBSTACLE_COUNT = 2;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 0;
					ENEMY_COUNT = 0;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 90;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 50;
					RND_WPN_GUN_PROB = 4;
					RND_WPN_MACHINEGUN_PROB = 4;
					RND_WPN_PLASMAGUN_PROB = 4;
					RND_WPN_BAZOOKA_PROB = 4;
					RND_WPN_FLAMETHROWER_PROB = 4;
					RND_WPN_GUN_TTL = 15;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 0;
				}
				//Area 3
				else if(StageHandler.envBossLevel == 5 || StageHandler.envBossLevel == 6)
				{
					// Area 3, for boss levels 5 and 6: all three box types at 40/55/5, 3 obstacles
					// every 18 and gun 80. Each weapon weight rises to 5 (30 + 45 + 25 = 100), and
					// robot mode gets its first non-zero boss weight, 10.
					BOX_01_PROB = 40;
					BOX_02_PROB = 55;
					BOX_03_PROB = 5;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 18;
					OBSTACLE_COUNT = 3;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 0;
					ENEMY_COUNT = 0;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 80;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 45;
					RND_WPN_GUN_PROB = 5;
					RND_WPN_MACHINEGUN_PROB = 5;
					RND_WPN_PLASMAGUN_PROB = 5;
					RND_WPN_BAZOOKA_PROB = 5;
					RND_WPN_FLAMETHROWER_PROB = 5;
					RND_WPN_GUN_TTL = 15;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				//Area 4
				else if(StageHandler.envBossLevel == 7 || StageHandler.envBossLevel == 8)
				{
					// Area 4, for boss levels 7 and 8: adds barriers 01 and 03 at 10 each, with 4
					// obstacles every 17 and gun 70. Weapon weights rise to 6 (30 + 40 + 30 =
					// 100).
					BOX_01_PROB = 20;
					BOX_02_PROB = 55;
					BOX_03_PROB = 5;
					
					BARRIER_01_PROB = 10;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 10;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 4;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 0;
					ENEMY_COUNT = 0;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 70;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 40;
					RND_WPN_GUN_PROB = 6;
					RND_WPN_MACHINEGUN_PROB = 6;
					RND_WPN_PLASMAGUN_PROB = 6;
					RND_WPN_BAZOOKA_PROB = 6;
					RND_WPN_FLAMETHROWER_PROB = 6;
					RND_WPN_GUN_TTL = 15;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				//Area 5
				else if(StageHandler.envBossLevel == 9)
				{
					// Area 5, for boss level 9 only. It keeps area 4's boxes, barriers and pickup
					// weights, but uses 3 obstacles every 16, gun 50, weapon TTLs of 20 and a
					// robot weight of 5. A boss level below 1 or above 9 matches no area and keeps
					// Reset's zeros.
					BOX_01_PROB = 20;
					BOX_02_PROB = 55;
					BOX_03_PROB = 5;
					
					BARRIER_01_PROB = 10;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 10;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 16;
					OBSTACLE_COUNT = 3;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 0;
					ENEMY_COUNT = 0;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 50;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 40;
					RND_WPN_GUN_PROB = 6;
					RND_WPN_MACHINEGUN_PROB = 6;
					RND_WPN_PLASMAGUN_PROB = 6;
					RND_WPN_BAZOOKA_PROB = 6;
					RND_WPN_FLAMETHROWER_PROB = 6;
					RND_WPN_GUN_TTL = 20;
					RND_WPN_MACHINEGUN_TTL = 20;
					RND_WPN_PLASMAGUN_TTL = 20;
					RND_WPN_BAZOOKA_TTL = 20;
					RND_WPN_FLAMETHROWER_TTL = 20;
					
					ROBOT_MODE_PROB = 5;
				}
			}
			else
			{
				// Maps the stage level onto a beginner table entry. The first levels fold in
				// pairs: 0 stays 0, 1 and 2 give entry 1, 3 and 4 give entry 2. Five stage levels
				// fill three entries, so from level 5 on the entry trails the level by 2.
				if(currentLevel == 0)
				{
					currentLevel = 0;
				}
				else if(currentLevel == 1 || currentLevel == 2)
				{
					// Levels 1 and 2 share entry 1, so the first enemy preset lasts two levels.
					currentLevel = 1;
				}
				else if(currentLevel == 3 || currentLevel == 4)
				{
					// Levels 3 and 4 share entry 2, where alien 04 green takes all of the alien
					// weight.
					currentLevel = 2;
				}
				//Last Levels
				else if(currentLevel > BEGINNER_MAX_LEVEL)
				{
					// Past the last mapped level, a new entry is drawn on every call. Random.Range
					// with int arguments excludes the upper bound, so with the default 45 the draw
					// gives 39 to 45 inclusive, 7 outcomes with equal chance. Entries 44 and 45
					// are reached only through this draw.
					currentLevel = Random.Range(BEGINNER_MAX_LEVEL-6, BEGINNER_MAX_LEVEL+1);
				}
				else
				{
					// Level 5 gives entry 3, level 20 gives entry 18 (an obstacle-only preset) and
					// level 45 gives entry 43. A negative level also lands here, ends below 0 and
					// matches no entry.
					currentLevel -= 2;
				}
			}
			
			// Tested again instead of being merged into the else above, so the remapped level is
			// final before the table lookup. Boss stages skip the whole table.
			if(!StageHandler.envBossMode)
			{
				if(currentLevel == 0)
				{
					// Entry 0, reached only by stage level 0: one box type at 50 with one obstacle
					// every 15, no enemies, gun 80, and pickups of only nothing (30) or coins
					// (70).
					BOX_01_PROB = 50;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 15;
					OBSTACLE_COUNT = 1;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 0;
					ENEMY_COUNT = 0;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 0;
					
					WPN_GUN_PROB = 80;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 70;
					RND_WPN_GUN_PROB = 0;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 0;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 0;
				}
				else if(currentLevel == 1)
				{
					// Entry 1, for stage levels 1 and 2. The first enemy appears: alien 04 green
					// at 50, one enemy with spacing 22. Pickups add the random gun at 40 with TTL
					// 5, so 30 + 30 + 40 = 100.
					BOX_01_PROB = 50;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 20;
					OBSTACLE_COUNT = 2;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 50;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 22;
					ENEMY_COUNT = 1;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 0;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 30;
					RND_WPN_GUN_PROB = 40;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 0;
				}
				else if(currentLevel == 2)
				{
					// Entry 2, for stage levels 3 and 4: the same as entry 1, except that alien 04
					// green rises to 100.
					BOX_01_PROB = 50;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 20;
					OBSTACLE_COUNT = 2;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 100;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 22;
					ENEMY_COUNT = 1;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 0;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 30;
					RND_WPN_GUN_PROB = 40;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 0;
				}
				else if(currentLevel == 3)
				{
					// Entry 3, for stage level 5. Alien 02 green joins at 50 and the enemy count
					// rises to 2. The machinegun pickup appears at 30 with TTL 5, and coins drop
					// to 20.
					BOX_01_PROB = 50;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 20;
					OBSTACLE_COUNT = 2;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 50;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 50;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 22;
					ENEMY_COUNT = 2;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 0;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 30;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 5;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 0;
				}
				else if(currentLevel == 4)
				{
					// Entry 4, for stage level 6: box 01 at 60 with one obstacle every 19. Alien
					// 01 appears (green 20) beside alien 02 green 30 and alien 04 green 50, and
					// coins go back to 30.
					BOX_01_PROB = 60;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 19;
					OBSTACLE_COUNT = 1;
					
					ALIEN_01_GREEN_PROB = 20;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 30;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 50;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 22;
					ENEMY_COUNT = 2;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 0;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 30;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 30;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 5;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 0;
				}
				else if(currentLevel == 5)
				{
					// Entry 5, for stage level 7: identical to entry 4 except for a third enemy.
					BOX_01_PROB = 60;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 19;
					OBSTACLE_COUNT = 1;
					
					ALIEN_01_GREEN_PROB = 20;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 30;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 50;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 22;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 0;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 30;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 30;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 5;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 0;
				}
				else if(currentLevel == 6)
				{
					// Entry 6, for stage level 8: obstacle spacing 18, enemy spacing 21, and the
					// plasma gun replaces the machinegun at 30 with TTL 5.
					BOX_01_PROB = 60;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 18;
					OBSTACLE_COUNT = 1;
					
					ALIEN_01_GREEN_PROB = 20;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 30;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 50;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 21;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 0;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 30;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 30;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 5;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 0;
				}
				else if(currentLevel == 7)
				{
					// Entry 7, for stage level 9: box 01 rises to 70 with 2 obstacles, alien 01
					// green rises to 30, and alien 04 green drops to 40.
					BOX_01_PROB = 70;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 18;
					OBSTACLE_COUNT = 2;
					
					ALIEN_01_GREEN_PROB = 30;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 30;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 40;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 21;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 0;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 30;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 30;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 5;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 0;
				}
				else if(currentLevel == 8)
				{
					// Entry 8, for stage level 10, an obstacle-only preset: every alien weight and
					// the enemy values are 0. Barriers 01 and 03 sit at 30 each, with 3 obstacles
					// every 16. The gun drops to 20, nothing rises to 40, and the bazooka appears
					// at 30. The magnet's 70 starts here.
					BOX_01_PROB = 20;
					BOX_02_PROB = 20;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 30;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 30;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 16;
					OBSTACLE_COUNT = 3;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 0;
					ENEMY_COUNT = 0;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 20;
					
					RND_NONE_PROB = 40;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 30;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 5;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 0;
				}
				else if(currentLevel == 9)
				{
					// Entry 9, for stage level 11: the same as entry 8 with obstacle spacing
					// tightened to 15.
					BOX_01_PROB = 20;
					BOX_02_PROB = 20;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 30;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 30;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 15;
					OBSTACLE_COUNT = 3;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 0;
					ENEMY_COUNT = 0;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 20;
					
					RND_NONE_PROB = 40;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 30;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 5;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 0;
				}
				else if(currentLevel == 10)
				{
					// Entry 10, for stage level 12: box 01 at 80 and enemies back. Alien 04
					// switches from green to red (40), enemy spacing is 20 and the gun returns to
					// 80.
					BOX_01_PROB = 80;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 2;
					
					ALIEN_01_GREEN_PROB = 30;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 30;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 40;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 80;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 30;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 30;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 5;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 0;
				}
				else if(currentLevel == 11)
				{
					// Entry 11, for stage level 13: box 01 rises to 90, and pickups shift to
					// nothing 40 and coins 20.
					BOX_01_PROB = 90;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 2;
					
					ALIEN_01_GREEN_PROB = 30;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 30;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 40;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 80;
					
					RND_NONE_PROB = 40;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 30;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 5;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 0;
				}
				else if(currentLevel == 12)
				{
					// Entry 12, for stage level 14: alien 03 green (30) replaces alien 02 green,
					// and the bazooka replaces the plasma gun at 30.
					BOX_01_PROB = 90;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 2;
					
					ALIEN_01_GREEN_PROB = 30;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 30;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 40;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 80;
					
					RND_NONE_PROB = 40;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 30;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 5;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 0;
				}
				else if(currentLevel == 13)
				{
					// Entry 13, for stage level 15: 3 obstacles, alien 01 red joins at 20, and
					// robot mode gets 20, its first non-zero weight in the non-boss beginner
					// table.
					BOX_01_PROB = 90;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 3;
					
					ALIEN_01_GREEN_PROB = 20;
					ALIEN_01_RED_PROB = 20;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 20;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 40;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 80;
					
					RND_NONE_PROB = 40;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 30;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 5;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 20;
				}
				else if(currentLevel == 14)
				{
					// Entry 14, for stage level 16: box 01 takes all box weight at 100. Aliens are
					// 03 green 20 and 04 green and red at 40 each, with enemy spacing 15. The
					// flamethrower appears at 30 with TTL 5.
					BOX_01_PROB = 100;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 3;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 20;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 40;
					ALIEN_04_RED_PROB = 40;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 15;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 80;
					
					RND_NONE_PROB = 40;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 30;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 5;
					
					ROBOT_MODE_PROB = 20;
				}
				else if(currentLevel == 15)
				{
					// Entry 15, for stage level 17: enemy spacing 14 with 4 enemies, gun down to
					// 50 and robot weight down to 15.
					BOX_01_PROB = 100;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 3;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 20;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 40;
					ALIEN_04_RED_PROB = 40;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 14;
					ENEMY_COUNT = 4;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 50;
					
					RND_NONE_PROB = 40;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 30;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 5;
					
					ROBOT_MODE_PROB = 15;
				}
				else if(currentLevel == 16)
				{
					// Entry 16, for stage level 18: two obstacles and only alien 04, split green
					// 60 and red 40. Enemy spacing is 13 with 5 enemies.
					BOX_01_PROB = 100;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 2;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 60;
					ALIEN_04_RED_PROB = 40;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 13;
					ENEMY_COUNT = 5;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 50;
					
					RND_NONE_PROB = 40;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 30;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 5;
					
					ROBOT_MODE_PROB = 15;
				}
				else if(currentLevel == 17)
				{
					// Entry 17, for stage level 19: box 03 appears at 30 beside box 01 at 70.
					// Alien 04 is split 50/50, enemy spacing is 12, and the flamethrower TTL
					// doubles to 10.
					BOX_01_PROB = 70;
					BOX_02_PROB = 0;
					BOX_03_PROB = 30;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 2;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 50;
					ALIEN_04_RED_PROB = 50;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 12;
					ENEMY_COUNT = 5;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 50;
					
					RND_NONE_PROB = 40;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 30;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 10;
					
					ROBOT_MODE_PROB = 15;
				}
				else if(currentLevel == 18)
				{
					// Entry 18, for stage level 20, an obstacle-only preset: boxes 10/30, barriers
					// 20/10/30, 4 obstacles every 12, no enemies, gun 20 and robot weight 0.
					BOX_01_PROB = 10;
					BOX_02_PROB = 30;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 20;
					BARRIER_02_PROB = 10;
					BARRIER_03_PROB = 30;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 12;
					OBSTACLE_COUNT = 4;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 0;
					ENEMY_COUNT = 0;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 20;
					
					RND_NONE_PROB = 40;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 30;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 10;
					
					ROBOT_MODE_PROB = 0;
				}
				else if(currentLevel == 19)
				{
					// Entry 19, for stage level 21: the same as entry 18 with obstacle spacing 11.
					BOX_01_PROB = 10;
					BOX_02_PROB = 30;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 20;
					BARRIER_02_PROB = 10;
					BARRIER_03_PROB = 30;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 11;
					OBSTACLE_COUNT = 4;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 0;
					ENEMY_COUNT = 0;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 20;
					
					RND_NONE_PROB = 40;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 30;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 10;
					
					ROBOT_MODE_PROB = 0;
				}
				else if(currentLevel == 20)
				{
					// Entry 20, for stage level 22: boxes 50/20/30 and no barriers. Alien 04 blue
					// appears for the first time (20), with 5 enemies every 10, and the gun
					// returns to 100.
					BOX_01_PROB = 50;
					BOX_02_PROB = 20;
					BOX_03_PROB = 30;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 2;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 30;
					ALIEN_04_RED_PROB = 50;
					ALIEN_04_BLUE_PROB = 20;
					
					ENEMIES_GEN_DIST = 10;
					ENEMY_COUNT = 5;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 40;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 30;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 10;
					
					ROBOT_MODE_PROB = 15;
				}
				else if(currentLevel == 21)
				{
					// Entry 21, for stage level 23: alien 02 green 30 with alien 04 red 50 and
					// blue 20, 4 enemies every 15. Gun, machinegun, plasma and bazooka pickups are
					// 10 each with no flamethrower; TTL is 5 for the gun and 10 for the rest.
					// Robot weight is 20.
					BOX_01_PROB = 50;
					BOX_02_PROB = 30;
					BOX_03_PROB = 20;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 3;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 30;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 50;
					ALIEN_04_BLUE_PROB = 20;
					
					ENEMIES_GEN_DIST = 15;
					ENEMY_COUNT = 4;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 50;
					
					RND_NONE_PROB = 40;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 10;
					RND_WPN_PLASMAGUN_PROB = 10;
					RND_WPN_BAZOOKA_PROB = 10;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 10;
					RND_WPN_PLASMAGUN_TTL = 10;
					RND_WPN_BAZOOKA_TTL = 10;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 20;
				}
				else if(currentLevel == 22)
				{
					// Entry 22, for stage level 24: alien 01 green joins at 20, alien 04 red drops
					// to 30 and enemy spacing returns to 20. The gun TTL is 6 and the other weapon
					// TTLs are 15.
					BOX_01_PROB = 50;
					BOX_02_PROB = 30;
					BOX_03_PROB = 20;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 3;
					
					ALIEN_01_GREEN_PROB = 20;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 30;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 30;
					ALIEN_04_BLUE_PROB = 20;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 4;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 50;
					
					RND_NONE_PROB = 40;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 10;
					RND_WPN_PLASMAGUN_PROB = 10;
					RND_WPN_BAZOOKA_PROB = 10;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 6;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 20;
				}
				else if(currentLevel == 23)
				{
					// Entry 23, for stage level 25: barrier 01 at 20 and red aliens of types 01,
					// 02 and 04. All five weapons appear together, with the gun at 20 and the
					// others at 5. Gun TTL is 7 and robot weight is 10.
					BOX_01_PROB = 40;
					BOX_02_PROB = 30;
					BOX_03_PROB = 10;
					
					BARRIER_01_PROB = 20;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 3;
					
					ALIEN_01_GREEN_PROB = 20;
					ALIEN_01_RED_PROB = 10;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 40;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 10;
					ALIEN_04_BLUE_PROB = 20;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 50;
					
					RND_NONE_PROB = 40;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 20;
					RND_WPN_MACHINEGUN_PROB = 5;
					RND_WPN_PLASMAGUN_PROB = 5;
					RND_WPN_BAZOOKA_PROB = 5;
					RND_WPN_FLAMETHROWER_PROB = 5;
					RND_WPN_GUN_TTL = 7;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				else if(currentLevel == 24)
				{
					// Entry 24, for stage level 26: box 01 and barrier 01 both at 30, and alien 03
					// green at 10. Nothing rises to 50, the gun pickup drops to 10, and its TTL is
					// 8.
					BOX_01_PROB = 30;
					BOX_02_PROB = 30;
					BOX_03_PROB = 10;
					
					BARRIER_01_PROB = 30;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 3;
					
					ALIEN_01_GREEN_PROB = 10;
					ALIEN_01_RED_PROB = 10;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 40;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 10;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 10;
					ALIEN_04_BLUE_PROB = 20;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 50;
					
					RND_NONE_PROB = 50;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 5;
					RND_WPN_PLASMAGUN_PROB = 5;
					RND_WPN_BAZOOKA_PROB = 5;
					RND_WPN_FLAMETHROWER_PROB = 5;
					RND_WPN_GUN_TTL = 8;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				else if(currentLevel == 25)
				{
					// Entry 25, for stage level 27: two obstacles, alien 03 red at 30, and gun TTL
					// 9.
					BOX_01_PROB = 30;
					BOX_02_PROB = 30;
					BOX_03_PROB = 10;
					
					BARRIER_01_PROB = 30;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 2;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 10;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 30;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 10;
					ALIEN_03_RED_PROB = 30;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 20;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 50;
					
					RND_NONE_PROB = 50;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 5;
					RND_WPN_PLASMAGUN_PROB = 5;
					RND_WPN_BAZOOKA_PROB = 5;
					RND_WPN_FLAMETHROWER_PROB = 5;
					RND_WPN_GUN_TTL = 9;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				else if(currentLevel == 26)
				{
					// Entry 26, for stage level 28: alien 04 drops out entirely, alien 03 red
					// rises to 40, and gun TTL reaches 10.
					BOX_01_PROB = 30;
					BOX_02_PROB = 30;
					BOX_03_PROB = 10;
					
					BARRIER_01_PROB = 30;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 2;
					
					ALIEN_01_GREEN_PROB = 10;
					ALIEN_01_RED_PROB = 20;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 20;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 10;
					ALIEN_03_RED_PROB = 40;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 50;
					
					RND_NONE_PROB = 50;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 5;
					RND_WPN_PLASMAGUN_PROB = 5;
					RND_WPN_BAZOOKA_PROB = 5;
					RND_WPN_FLAMETHROWER_PROB = 5;
					RND_WPN_GUN_TTL = 10;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				else if(currentLevel == 27)
				{
					// Entry 27, for stage level 29, an obstacle-only preset: all four barriers
					// plus box 02, 4 obstacles every 9, no enemies, and RND_NONE_PROB 100, so no
					// pickup type has weight.
					BOX_01_PROB = 0;
					BOX_02_PROB = 35;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 20;
					BARRIER_02_PROB = 10;
					BARRIER_03_PROB = 15;
					BARRIER_04_PROB = 10;
					
					OBSTACLES_GEN_DIST = 9;
					OBSTACLE_COUNT = 4;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 0;
					ENEMY_COUNT = 0;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 50;
					
					RND_NONE_PROB = 100;
					RND_COIN_PROB = 0;
					RND_WPN_GUN_PROB = 0;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 0;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 0;
				}
				else if(currentLevel == 28)
				{
					// Entry 28, for stage level 30: like entry 27 with barrier 03 at 20 and
					// spacing 8.
					BOX_01_PROB = 0;
					BOX_02_PROB = 30;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 20;
					BARRIER_02_PROB = 10;
					BARRIER_03_PROB = 20;
					BARRIER_04_PROB = 10;
					
					OBSTACLES_GEN_DIST = 8;
					OBSTACLE_COUNT = 4;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 0;
					ENEMY_COUNT = 0;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 50;
					
					RND_NONE_PROB = 100;
					RND_COIN_PROB = 0;
					RND_WPN_GUN_PROB = 0;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 0;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 0;
				}
				else if(currentLevel == 29)
				{
					// Entry 29, for stage level 31: boxes 02 and 03 with barriers 01 and 02 at 30.
					// Alien 02 blue appears at 20, and the gun returns to 100.
					BOX_01_PROB = 0;
					BOX_02_PROB = 30;
					BOX_03_PROB = 10;
					
					BARRIER_01_PROB = 30;
					BARRIER_02_PROB = 30;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 3;
					
					ALIEN_01_GREEN_PROB = 10;
					ALIEN_01_RED_PROB = 20;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 20;
					ALIEN_02_BLUE_PROB = 20;
					ALIEN_03_GREEN_PROB = 10;
					ALIEN_03_RED_PROB = 20;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 50;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 5;
					RND_WPN_PLASMAGUN_PROB = 5;
					RND_WPN_BAZOOKA_PROB = 5;
					RND_WPN_FLAMETHROWER_PROB = 5;
					RND_WPN_GUN_TTL = 10;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				else if(currentLevel == 30)
				{
					// Entry 30, for stage level 32: box 03 alone at 10, barriers 01 to 03 at 30
					// each and 4 obstacles. Weapon weights run 9/6/5/5/5.
					BOX_01_PROB = 0;
					BOX_02_PROB = 0;
					BOX_03_PROB = 10;
					
					BARRIER_01_PROB = 30;
					BARRIER_02_PROB = 30;
					BARRIER_03_PROB = 30;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 4;
					
					ALIEN_01_GREEN_PROB = 10;
					ALIEN_01_RED_PROB = 20;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 20;
					ALIEN_02_BLUE_PROB = 20;
					ALIEN_03_GREEN_PROB = 10;
					ALIEN_03_RED_PROB = 20;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 50;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 9;
					RND_WPN_MACHINEGUN_PROB = 6;
					RND_WPN_PLASMAGUN_PROB = 5;
					RND_WPN_BAZOOKA_PROB = 5;
					RND_WPN_FLAMETHROWER_PROB = 5;
					RND_WPN_GUN_TTL = 10;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				else if(currentLevel == 31)
				{
					// Entry 31, for stage level 33: no boxes, barrier 04 joins at 10, and weapon
					// weights are 8/6/6/5/5.
					BOX_01_PROB = 0;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 30;
					BARRIER_02_PROB = 30;
					BARRIER_03_PROB = 30;
					BARRIER_04_PROB = 10;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 4;
					
					ALIEN_01_GREEN_PROB = 10;
					ALIEN_01_RED_PROB = 20;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 20;
					ALIEN_02_BLUE_PROB = 20;
					ALIEN_03_GREEN_PROB = 10;
					ALIEN_03_RED_PROB = 20;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 50;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 8;
					RND_WPN_MACHINEGUN_PROB = 6;
					RND_WPN_PLASMAGUN_PROB = 6;
					RND_WPN_BAZOOKA_PROB = 5;
					RND_WPN_FLAMETHROWER_PROB = 5;
					RND_WPN_GUN_TTL = 10;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				else if(currentLevel == 32)
				{
					// Entry 32, for stage level 34: barriers 20/20/30/30 and weapon weights
					// 7/6/6/6/5, with gun TTL 14.
					BOX_01_PROB = 0;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 20;
					BARRIER_02_PROB = 20;
					BARRIER_03_PROB = 30;
					BARRIER_04_PROB = 30;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 4;
					
					ALIEN_01_GREEN_PROB = 10;
					ALIEN_01_RED_PROB = 20;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 20;
					ALIEN_02_BLUE_PROB = 20;
					ALIEN_03_GREEN_PROB = 10;
					ALIEN_03_RED_PROB = 20;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 50;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 7;
					RND_WPN_MACHINEGUN_PROB = 6;
					RND_WPN_PLASMAGUN_PROB = 6;
					RND_WPN_BAZOOKA_PROB = 6;
					RND_WPN_FLAMETHROWER_PROB = 5;
					RND_WPN_GUN_TTL = 14;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				else if(currentLevel == 33)
				{
					// Entry 33, for stage level 35: barrier 04 rises to 40, every weapon weight is
					// 6, and gun TTL is back to 10.
					BOX_01_PROB = 0;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 20;
					BARRIER_02_PROB = 20;
					BARRIER_03_PROB = 20;
					BARRIER_04_PROB = 40;
					
					OBSTACLES_GEN_DIST = 17;
					OBSTACLE_COUNT = 4;
					
					ALIEN_01_GREEN_PROB = 10;
					ALIEN_01_RED_PROB = 20;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 20;
					ALIEN_02_BLUE_PROB = 20;
					ALIEN_03_GREEN_PROB = 10;
					ALIEN_03_RED_PROB = 20;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 50;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 6;
					RND_WPN_MACHINEGUN_PROB = 6;
					RND_WPN_PLASMAGUN_PROB = 6;
					RND_WPN_BAZOOKA_PROB = 6;
					RND_WPN_FLAMETHROWER_PROB = 6;
					RND_WPN_GUN_TTL = 10;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				else if(currentLevel == 34)
				{
					// Entry 34, for stage level 36: boxes return at 30/20/5, barriers are
					// 10/10/10/15 with spacing 16, and alien 01 blue appears at 30.
					BOX_01_PROB = 30;
					BOX_02_PROB = 20;
					BOX_03_PROB = 5;
					
					BARRIER_01_PROB = 10;
					BARRIER_02_PROB = 10;
					BARRIER_03_PROB = 10;
					BARRIER_04_PROB = 15;
					
					OBSTACLES_GEN_DIST = 16;
					OBSTACLE_COUNT = 4;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 10;
					ALIEN_01_BLUE_PROB = 30;
					ALIEN_02_GREEN_PROB = 10;
					ALIEN_02_RED_PROB = 10;
					ALIEN_02_BLUE_PROB = 10;
					ALIEN_03_GREEN_PROB = 10;
					ALIEN_03_RED_PROB = 20;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 50;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 6;
					RND_WPN_MACHINEGUN_PROB = 6;
					RND_WPN_PLASMAGUN_PROB = 6;
					RND_WPN_BAZOOKA_PROB = 6;
					RND_WPN_FLAMETHROWER_PROB = 6;
					RND_WPN_GUN_TTL = 10;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				else if(currentLevel == 35)
				{
					// Entry 35, for stage level 37: every enemy is alien 04 blue (100), with 5
					// enemies every 13.
					BOX_01_PROB = 30;
					BOX_02_PROB = 20;
					BOX_03_PROB = 5;
					
					BARRIER_01_PROB = 10;
					BARRIER_02_PROB = 10;
					BARRIER_03_PROB = 10;
					BARRIER_04_PROB = 15;
					
					OBSTACLES_GEN_DIST = 16;
					OBSTACLE_COUNT = 4;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 100;
					
					ENEMIES_GEN_DIST = 13;
					ENEMY_COUNT = 5;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 50;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 6;
					RND_WPN_MACHINEGUN_PROB = 6;
					RND_WPN_PLASMAGUN_PROB = 6;
					RND_WPN_BAZOOKA_PROB = 6;
					RND_WPN_FLAMETHROWER_PROB = 6;
					RND_WPN_GUN_TTL = 10;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				else if(currentLevel == 36)
				{
					// Entry 36, for stage level 38, an obstacle-only preset: 5 obstacles every 7,
					// no enemies and no pickups.
					BOX_01_PROB = 0;
					BOX_02_PROB = 25;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 10;
					BARRIER_02_PROB = 15;
					BARRIER_03_PROB = 10;
					BARRIER_04_PROB = 20;
					
					OBSTACLES_GEN_DIST = 7;
					OBSTACLE_COUNT = 5;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 0;
					ENEMY_COUNT = 0;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 50;
					
					RND_NONE_PROB = 100;
					RND_COIN_PROB = 0;
					RND_WPN_GUN_PROB = 0;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 0;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 0;
				}
				else if(currentLevel == 37)
				{
					// Entry 37, for stage level 39: like entry 36 with box 02 at 20 and barrier 02
					// at 20.
					BOX_01_PROB = 0;
					BOX_02_PROB = 20;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 10;
					BARRIER_02_PROB = 20;
					BARRIER_03_PROB = 10;
					BARRIER_04_PROB = 20;
					
					OBSTACLES_GEN_DIST = 7;
					OBSTACLE_COUNT = 5;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 0;
					ENEMY_COUNT = 0;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 50;
					
					RND_NONE_PROB = 100;
					RND_COIN_PROB = 0;
					RND_WPN_GUN_PROB = 0;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 0;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 0;
				}
				else if(currentLevel == 38)
				{
					// Entry 38, for stage level 40: box 01 at 50 with barriers 5/15/5/15, and
					// alien 03 blue appears at 30. The gun is 50 and every weapon weight is 6.
					BOX_01_PROB = 50;
					BOX_02_PROB = 5;
					BOX_03_PROB = 5;
					
					BARRIER_01_PROB = 5;
					BARRIER_02_PROB = 15;
					BARRIER_03_PROB = 5;
					BARRIER_04_PROB = 15;
					
					OBSTACLES_GEN_DIST = 16;
					OBSTACLE_COUNT = 4;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 10;
					ALIEN_01_BLUE_PROB = 30;
					ALIEN_02_GREEN_PROB = 10;
					ALIEN_02_RED_PROB = 10;
					ALIEN_02_BLUE_PROB = 10;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 30;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 50;
					
					RND_NONE_PROB = 50;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 6;
					RND_WPN_MACHINEGUN_PROB = 6;
					RND_WPN_PLASMAGUN_PROB = 6;
					RND_WPN_BAZOOKA_PROB = 6;
					RND_WPN_FLAMETHROWER_PROB = 6;
					RND_WPN_GUN_TTL = 10;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				else if(currentLevel == 39)
				{
					// Entry 39, for stage level 41 and also a possible result of the random draw
					// for levels above 45. Nothing drops to 30, every weapon is 10, the gun is
					// 100, and alien 04 blue returns at 5.
					BOX_01_PROB = 50;
					BOX_02_PROB = 5;
					BOX_03_PROB = 5;
					
					BARRIER_01_PROB = 5;
					BARRIER_02_PROB = 15;
					BARRIER_03_PROB = 5;
					BARRIER_04_PROB = 15;
					
					OBSTACLES_GEN_DIST = 16;
					OBSTACLE_COUNT = 4;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 5;
					ALIEN_01_BLUE_PROB = 25;
					ALIEN_02_GREEN_PROB = 10;
					ALIEN_02_RED_PROB = 10;
					ALIEN_02_BLUE_PROB = 10;
					ALIEN_03_GREEN_PROB = 5;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 30;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 5;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 10;
					RND_WPN_PLASMAGUN_PROB = 10;
					RND_WPN_BAZOOKA_PROB = 10;
					RND_WPN_FLAMETHROWER_PROB = 10;
					RND_WPN_GUN_TTL = 10;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				else if(currentLevel == 40)
				{
					// Entry 40, for stage level 42 or the random draw: alien 02 red drops to 5 and
					// alien 03 red appears at 5.
					BOX_01_PROB = 50;
					BOX_02_PROB = 5;
					BOX_03_PROB = 5;
					
					BARRIER_01_PROB = 5;
					BARRIER_02_PROB = 15;
					BARRIER_03_PROB = 5;
					BARRIER_04_PROB = 15;
					
					OBSTACLES_GEN_DIST = 16;
					OBSTACLE_COUNT = 4;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 5;
					ALIEN_01_BLUE_PROB = 25;
					ALIEN_02_GREEN_PROB = 10;
					ALIEN_02_RED_PROB = 5;
					ALIEN_02_BLUE_PROB = 10;
					ALIEN_03_GREEN_PROB = 5;
					ALIEN_03_RED_PROB = 5;
					ALIEN_03_BLUE_PROB = 30;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 5;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 10;
					RND_WPN_PLASMAGUN_PROB = 10;
					RND_WPN_BAZOOKA_PROB = 10;
					RND_WPN_FLAMETHROWER_PROB = 10;
					RND_WPN_GUN_TTL = 10;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				else if(currentLevel == 41)
				{
					// Entry 41, for stage level 43 or the random draw: alien 02 green drops out,
					// and alien 04 red joins at 5.
					BOX_01_PROB = 50;
					BOX_02_PROB = 5;
					BOX_03_PROB = 5;
					
					BARRIER_01_PROB = 5;
					BARRIER_02_PROB = 15;
					BARRIER_03_PROB = 5;
					BARRIER_04_PROB = 15;
					
					OBSTACLES_GEN_DIST = 16;
					OBSTACLE_COUNT = 4;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 5;
					ALIEN_01_BLUE_PROB = 25;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 10;
					ALIEN_02_BLUE_PROB = 10;
					ALIEN_03_GREEN_PROB = 5;
					ALIEN_03_RED_PROB = 5;
					ALIEN_03_BLUE_PROB = 30;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 5;
					ALIEN_04_BLUE_PROB = 5;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 10;
					RND_WPN_PLASMAGUN_PROB = 10;
					RND_WPN_BAZOOKA_PROB = 10;
					RND_WPN_FLAMETHROWER_PROB = 10;
					RND_WPN_GUN_TTL = 10;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				else if(currentLevel == 42)
				{
					// Entry 42, for stage level 44 or the random draw: alien 03 shifts to red 15
					// and blue 25 with no green.
					BOX_01_PROB = 50;
					BOX_02_PROB = 5;
					BOX_03_PROB = 5;
					
					BARRIER_01_PROB = 5;
					BARRIER_02_PROB = 15;
					BARRIER_03_PROB = 5;
					BARRIER_04_PROB = 15;
					
					OBSTACLES_GEN_DIST = 16;
					OBSTACLE_COUNT = 4;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 5;
					ALIEN_01_BLUE_PROB = 25;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 10;
					ALIEN_02_BLUE_PROB = 10;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 15;
					ALIEN_03_BLUE_PROB = 25;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 5;
					ALIEN_04_BLUE_PROB = 5;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 10;
					RND_WPN_PLASMAGUN_PROB = 10;
					RND_WPN_BAZOOKA_PROB = 10;
					RND_WPN_FLAMETHROWER_PROB = 10;
					RND_WPN_GUN_TTL = 10;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				else if(currentLevel == 43)
				{
					// Entry 43, for stage level 45 or the random draw: blue now dominates, with 20
					// each for aliens 01, 02 and 03 and 15 for alien 04.
					BOX_01_PROB = 50;
					BOX_02_PROB = 5;
					BOX_03_PROB = 5;
					
					BARRIER_01_PROB = 5;
					BARRIER_02_PROB = 15;
					BARRIER_03_PROB = 5;
					BARRIER_04_PROB = 15;
					
					OBSTACLES_GEN_DIST = 16;
					OBSTACLE_COUNT = 4;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 20;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 10;
					ALIEN_02_BLUE_PROB = 20;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 15;
					ALIEN_03_BLUE_PROB = 20;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 15;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 10;
					RND_WPN_PLASMAGUN_PROB = 10;
					RND_WPN_BAZOOKA_PROB = 10;
					RND_WPN_FLAMETHROWER_PROB = 10;
					RND_WPN_GUN_TTL = 10;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				else if(currentLevel == 44)
				{
					// Entry 44, reached only by the random draw for levels above 45: identical to
					// entry 43 except for obstacle spacing 15.
					BOX_01_PROB = 50;
					BOX_02_PROB = 5;
					BOX_03_PROB = 5;
					
					BARRIER_01_PROB = 5;
					BARRIER_02_PROB = 15;
					BARRIER_03_PROB = 5;
					BARRIER_04_PROB = 15;
					
					OBSTACLES_GEN_DIST = 15;
					OBSTACLE_COUNT = 4;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 20;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 10;
					ALIEN_02_BLUE_PROB = 20;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 15;
					ALIEN_03_BLUE_PROB = 20;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 15;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 20;
					RND_WPN_GUN_PROB = 10;
					RND_WPN_MACHINEGUN_PROB = 10;
					RND_WPN_PLASMAGUN_PROB = 10;
					RND_WPN_BAZOOKA_PROB = 10;
					RND_WPN_FLAMETHROWER_PROB = 10;
					RND_WPN_GUN_TTL = 10;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				else if(currentLevel == 45)
				{
					// Entry 45, reached only by the random draw: the densest beginner obstacle
					// preset, with 5 obstacles every 6, barrier 04 at 40 and no enemies or
					// pickups.
					BOX_01_PROB = 0;
					BOX_02_PROB = 20;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 10;
					BARRIER_02_PROB = 15;
					BARRIER_03_PROB = 15;
					BARRIER_04_PROB = 40;
					
					OBSTACLES_GEN_DIST = 6;
					OBSTACLE_COUNT = 5;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 0;
					ENEMY_COUNT = 0;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 50;
					
					RND_NONE_PROB = 100;
					RND_COIN_PROB = 0;
					RND_WPN_GUN_PROB = 0;
					RND_WPN_MACHINEGUN_PROB = 0;
					RND_WPN_PLASMAGUN_PROB = 0;
					RND_WPN_BAZOOKA_PROB = 0;
					RND_WPN_FLAMETHROWER_PROB = 0;
					RND_WPN_GUN_TTL = 0;
					RND_WPN_MACHINEGUN_TTL = 0;
					RND_WPN_PLASMAGUN_TTL = 0;
					RND_WPN_BAZOOKA_TTL = 0;
					RND_WPN_FLAMETHROWER_TTL = 0;
					
					ROBOT_MODE_PROB = 0;
				}
			}
		}
		else if(StageHandler.stageMode == StageHandler.ADVANCED_MODE)
		{
			// Advanced mode has no remap. currentLevel is used as passed, and this index is
			// reassigned by a fresh draw before each use.
			int randomEnvironment = 0;
			if(StageHandler.envBossMode)
			{
				// Random.Range(0, 2) with ints gives 0 or 1. Advanced boss stages therefore ignore
				// both envBossLevel and the level, and take one of two presets with equal chance
				// on each call.
				randomEnvironment = Random.Range(0, 2);
				//Area 1
				if(randomEnvironment == 0)
				{
					// Matches beginner boss area 4 except for obstacle spacing 18 instead of 17.
					BOX_01_PROB = 20;
					BOX_02_PROB = 55;
					BOX_03_PROB = 5;
					
					BARRIER_01_PROB = 10;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 10;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 18;
					OBSTACLE_COUNT = 4;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 0;
					ENEMY_COUNT = 0;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 70;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 40;
					RND_WPN_GUN_PROB = 6;
					RND_WPN_MACHINEGUN_PROB = 6;
					RND_WPN_PLASMAGUN_PROB = 6;
					RND_WPN_BAZOOKA_PROB = 6;
					RND_WPN_FLAMETHROWER_PROB = 6;
					RND_WPN_GUN_TTL = 15;
					RND_WPN_MACHINEGUN_TTL = 15;
					RND_WPN_PLASMAGUN_TTL = 15;
					RND_WPN_BAZOOKA_TTL = 15;
					RND_WPN_FLAMETHROWER_TTL = 15;
					
					ROBOT_MODE_PROB = 10;
				}
				//Area 2
				else if(randomEnvironment == 1)
				{
					// Matches beginner boss area 5 except for a robot weight of 10 instead of 5.
					BOX_01_PROB = 20;
					BOX_02_PROB = 55;
					BOX_03_PROB = 5;
					
					BARRIER_01_PROB = 10;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 10;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 16;
					OBSTACLE_COUNT = 3;
					
					ALIEN_01_GREEN_PROB = 0;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 0;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 0;
					ENEMY_COUNT = 0;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 50;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 40;
					RND_WPN_GUN_PROB = 6;
					RND_WPN_MACHINEGUN_PROB = 6;
					RND_WPN_PLASMAGUN_PROB = 6;
					RND_WPN_BAZOOKA_PROB = 6;
					RND_WPN_FLAMETHROWER_PROB = 6;
					RND_WPN_GUN_TTL = 20;
					RND_WPN_MACHINEGUN_TTL = 20;
					RND_WPN_PLASMAGUN_TTL = 20;
					RND_WPN_BAZOOKA_TTL = 20;
					RND_WPN_FLAMETHROWER_TTL = 20;
					
					ROBOT_MODE_PROB = 10;
				}
			} 
			else
			{
				// Levels 0 and 1 share this preset: box 01 at 100, 3 obstacles every 18, and
				// aliens spread over types 01, 03 and 04 with 2 enemies every 21. Every weapon is
				// 12, so 30 + 10 + 5 × 12 = 100, with TTL 5 for the gun and 10 for the rest.
				if(currentLevel == 0 || (currentLevel == 1))
				{
					BOX_01_PROB = 100;
					BOX_02_PROB = 0;
					BOX_03_PROB = 0;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 18;
					OBSTACLE_COUNT = 3;
					
					ALIEN_01_GREEN_PROB = 10;
					ALIEN_01_RED_PROB = 10;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 0;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 20;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 30;
					ALIEN_04_RED_PROB = 30;
					ALIEN_04_BLUE_PROB = 0;
					
					ENEMIES_GEN_DIST = 21;
					ENEMY_COUNT = 2;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 100;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 10;
					RND_WPN_GUN_PROB = 12;
					RND_WPN_MACHINEGUN_PROB = 12;
					RND_WPN_PLASMAGUN_PROB = 12;
					RND_WPN_BAZOOKA_PROB = 12;
					RND_WPN_FLAMETHROWER_PROB = 12;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 10;
					RND_WPN_PLASMAGUN_TTL = 10;
					RND_WPN_BAZOOKA_TTL = 10;
					RND_WPN_FLAMETHROWER_TTL = 10;
					ROBOT_MODE_PROB = 10;
				}
				else if(currentLevel == 2 || (currentLevel == 3))
				{
					// Levels 2 and 3: boxes 50/30/20, no barriers, aliens 01 and 02 green plus 04
					// red and blue, 3 enemies every 20. The gun is 50 and pickups keep the weights
					// of the levels 0 and 1 preset.
					BOX_01_PROB = 50;
					BOX_02_PROB = 30;
					BOX_03_PROB = 20;
					
					BARRIER_01_PROB = 0;
					BARRIER_02_PROB = 0;
					BARRIER_03_PROB = 0;
					BARRIER_04_PROB = 0;
					
					OBSTACLES_GEN_DIST = 18;
					OBSTACLE_COUNT = 2;
					
					ALIEN_01_GREEN_PROB = 20;
					ALIEN_01_RED_PROB = 0;
					ALIEN_01_BLUE_PROB = 0;
					ALIEN_02_GREEN_PROB = 30;
					ALIEN_02_RED_PROB = 0;
					ALIEN_02_BLUE_PROB = 0;
					ALIEN_03_GREEN_PROB = 0;
					ALIEN_03_RED_PROB = 0;
					ALIEN_03_BLUE_PROB = 0;
					ALIEN_04_GREEN_PROB = 0;
					ALIEN_04_RED_PROB = 30;
					ALIEN_04_BLUE_PROB = 20;
					
					ENEMIES_GEN_DIST = 20;
					ENEMY_COUNT = 3;
					BONUS_STAR_PROB = 80;
					BONUS_MAGNET_PROB = 70;
					
					WPN_GUN_PROB = 50;
					
					RND_NONE_PROB = 30;
					RND_COIN_PROB = 10;
					RND_WPN_GUN_PROB = 12;
					RND_WPN_MACHINEGUN_PROB = 12;
					RND_WPN_PLASMAGUN_PROB = 12;
					RND_WPN_BAZOOKA_PROB = 12;
					RND_WPN_FLAMETHROWER_PROB = 12;
					RND_WPN_GUN_TTL = 5;
					RND_WPN_MACHINEGUN_TTL = 10;
					RND_WPN_PLASMAGUN_TTL = 10;
					RND_WPN_BAZOOKA_TTL = 10;
					RND_WPN_FLAMETHROWER_TTL = 10;
					
					ROBOT_MODE_PROB = 10;
				}
				else 
				{
					// Level 4 and up, and any negative level, draw one of five presets on every
					// call, each with chance 1 in 5. Random.Range(0, 5) yields 0 to 4, so every
					// case below is reachable and the switch has nothing else to handle.
					randomEnvironment = Random.Range(0, 5);
					
					switch(randomEnvironment)
					{
						//Normal
						case 0:
						{
							// Its alien weights equal beginner entry 25's, with obstacles at 18.
							// Every weapon pickup is 10, so 30 + 20 + 50 = 100.
							BOX_01_PROB = 40;
							BOX_02_PROB = 20;
							BOX_03_PROB = 10;
							
							BARRIER_01_PROB = 30;
							BARRIER_02_PROB = 0;
							BARRIER_03_PROB = 0;
							BARRIER_04_PROB = 0;
							
							OBSTACLES_GEN_DIST = 18;
							OBSTACLE_COUNT = 2;
							
							ALIEN_01_GREEN_PROB = 0;
							ALIEN_01_RED_PROB = 10;
							ALIEN_01_BLUE_PROB = 0;
							ALIEN_02_GREEN_PROB = 0;
							ALIEN_02_RED_PROB = 30;
							ALIEN_02_BLUE_PROB = 0;
							ALIEN_03_GREEN_PROB = 10;
							ALIEN_03_RED_PROB = 30;
							ALIEN_03_BLUE_PROB = 0;
							ALIEN_04_GREEN_PROB = 0;
							ALIEN_04_RED_PROB = 0;
							ALIEN_04_BLUE_PROB = 20;
							
							ENEMIES_GEN_DIST = 20;
							ENEMY_COUNT = 3;
							BONUS_STAR_PROB = 80;
							BONUS_MAGNET_PROB = 70;
							WPN_GUN_PROB = 100;
							
							RND_NONE_PROB = 30;
							RND_COIN_PROB = 20;
							RND_WPN_GUN_PROB = 10;
							RND_WPN_MACHINEGUN_PROB = 10;
							RND_WPN_PLASMAGUN_PROB = 10;
							RND_WPN_BAZOOKA_PROB = 10;
							RND_WPN_FLAMETHROWER_PROB = 10;
							RND_WPN_GUN_TTL = 10;
							RND_WPN_MACHINEGUN_TTL = 15;
							RND_WPN_PLASMAGUN_TTL = 15;
							RND_WPN_BAZOOKA_TTL = 15;
							RND_WPN_FLAMETHROWER_TTL = 15;
							
							ROBOT_MODE_PROB = 10;
							
							break;
						}
						//Curves
						case 1:
						{
							// The densest obstacle preset in the class: 5 obstacles every 5, no
							// enemies, RND_NONE_PROB 100 and robot weight 0. Boxes and barriers
							// match beginner entry 45, but the gun is 100 instead of 50.
							BOX_01_PROB = 0;
							BOX_02_PROB = 20;
							BOX_03_PROB = 0;
							
							BARRIER_01_PROB = 10;
							BARRIER_02_PROB = 15;
							BARRIER_03_PROB = 15;
							BARRIER_04_PROB = 40;
							
							OBSTACLES_GEN_DIST = 5;
							OBSTACLE_COUNT = 5;
							
							ALIEN_01_GREEN_PROB = 0;
							ALIEN_01_RED_PROB = 0;
							ALIEN_01_BLUE_PROB = 0;
							ALIEN_02_GREEN_PROB = 0;
							ALIEN_02_RED_PROB = 0;
							ALIEN_02_BLUE_PROB = 0;
							ALIEN_03_GREEN_PROB = 0;
							ALIEN_03_RED_PROB = 0;
							ALIEN_03_BLUE_PROB = 0;
							ALIEN_04_GREEN_PROB = 0;
							ALIEN_04_RED_PROB = 0;
							ALIEN_04_BLUE_PROB = 0;
							
							ENEMIES_GEN_DIST = 0;
							ENEMY_COUNT = 0;
							BONUS_STAR_PROB = 80;
							BONUS_MAGNET_PROB = 70;
							WPN_GUN_PROB = 100;
							
							RND_NONE_PROB = 100;
							RND_COIN_PROB = 0;
							RND_WPN_GUN_PROB = 0;
							RND_WPN_MACHINEGUN_PROB = 0;
							RND_WPN_PLASMAGUN_PROB = 0;
							RND_WPN_BAZOOKA_PROB = 0;
							RND_WPN_FLAMETHROWER_PROB = 0;
							RND_WPN_GUN_TTL = 0;
							RND_WPN_MACHINEGUN_TTL = 0;
							RND_WPN_PLASMAGUN_TTL = 0;
							RND_WPN_BAZOOKA_TTL = 0;
							RND_WPN_FLAMETHROWER_TTL = 0;
							ROBOT_MODE_PROB = 0;
							break;
						}
						//Bazooka
						case 2:
						{
							// Box 01 only, no barriers, and aliens 02 and 04 both weighted green
							// 10, red 20, blue 30, with 5 enemies every 13.
							BOX_01_PROB = 50;
							BOX_02_PROB = 0;
							BOX_03_PROB = 0;
							
							BARRIER_01_PROB = 0;
							BARRIER_02_PROB = 0;
							BARRIER_03_PROB = 0;
							BARRIER_04_PROB = 0;
							
							OBSTACLES_GEN_DIST = 18;
							OBSTACLE_COUNT = 2;
							
							ALIEN_01_GREEN_PROB = 0;
							ALIEN_01_RED_PROB = 0;
							ALIEN_01_BLUE_PROB = 0;
							ALIEN_02_GREEN_PROB = 10;
							ALIEN_02_RED_PROB = 20;
							ALIEN_02_BLUE_PROB = 30;
							ALIEN_03_GREEN_PROB = 0;
							ALIEN_03_RED_PROB = 0;
							ALIEN_03_BLUE_PROB = 0;
							ALIEN_04_GREEN_PROB = 10;
							ALIEN_04_RED_PROB = 20;
							ALIEN_04_BLUE_PROB = 30;
							
							ENEMIES_GEN_DIST = 13;
							ENEMY_COUNT = 5;
							BONUS_STAR_PROB = 80;
							BONUS_MAGNET_PROB = 70;
							
							WPN_GUN_PROB = 100;
							
							RND_NONE_PROB = 30;
							RND_COIN_PROB = 20;
							RND_WPN_GUN_PROB = 10;
							RND_WPN_MACHINEGUN_PROB = 10;
							RND_WPN_PLASMAGUN_PROB = 10;
							RND_WPN_BAZOOKA_PROB = 10;
							RND_WPN_FLAMETHROWER_PROB = 10;
							RND_WPN_GUN_TTL = 10;
							RND_WPN_MACHINEGUN_TTL = 15;
							RND_WPN_PLASMAGUN_TTL = 15;
							RND_WPN_BAZOOKA_TTL = 15;
							RND_WPN_FLAMETHROWER_TTL = 15;
							
							ROBOT_MODE_PROB = 10;
							
							break;
						}
						//Robots & Aliens
						case 3:
						{
							// Aliens 01 and 03 weighted green 10, red 20, blue 30, barrier 04 at
							// 25, 4 obstacles every 17 and robot weight 5.
							BOX_01_PROB = 50;
							BOX_02_PROB = 5;
							BOX_03_PROB = 5;
					
							BARRIER_01_PROB = 5;
							BARRIER_02_PROB = 5;
							BARRIER_03_PROB = 5;
							BARRIER_04_PROB = 25;
							
							OBSTACLES_GEN_DIST = 17;
							OBSTACLE_COUNT = 4;
							
							ALIEN_01_GREEN_PROB = 10;
							ALIEN_01_RED_PROB = 20;
							ALIEN_01_BLUE_PROB = 30;
							ALIEN_02_GREEN_PROB = 0;
							ALIEN_02_RED_PROB = 0;
							ALIEN_02_BLUE_PROB = 0;
							ALIEN_03_GREEN_PROB = 10;
							ALIEN_03_RED_PROB = 20;
							ALIEN_03_BLUE_PROB = 30;
							ALIEN_04_GREEN_PROB = 0;
							ALIEN_04_RED_PROB = 0;
							ALIEN_04_BLUE_PROB = 0;
							
							ENEMIES_GEN_DIST = 20;
							ENEMY_COUNT = 3;
							BONUS_STAR_PROB = 80;
							BONUS_MAGNET_PROB = 70;
							
							WPN_GUN_PROB = 100;
							
							RND_NONE_PROB = 30;
							RND_COIN_PROB = 20;
							RND_WPN_GUN_PROB = 10;
							RND_WPN_MACHINEGUN_PROB = 10;
							RND_WPN_PLASMAGUN_PROB = 10;
							RND_WPN_BAZOOKA_PROB = 10;
							RND_WPN_FLAMETHROWER_PROB = 10;
							RND_WPN_GUN_TTL = 10;
							RND_WPN_MACHINEGUN_TTL = 15;
							RND_WPN_PLASMAGUN_TTL = 15;
							RND_WPN_BAZOOKA_TTL = 15;
							RND_WPN_FLAMETHROWER_TTL = 15;
							
							ROBOT_MODE_PROB = 5;
							break;
						}
						//Consecutive aliens & robots
						case 4:
						{
							// Copies beginner entry 44 except for a robot weight of 5 instead of
							// 10.
							BOX_01_PROB = 50;
							BOX_02_PROB = 5;
							BOX_03_PROB = 5;
					
							BARRIER_01_PROB = 5;
							BARRIER_02_PROB = 15;
							BARRIER_03_PROB = 5;
							BARRIER_04_PROB = 15;
							
							OBSTACLES_GEN_DIST = 15;
							OBSTACLE_COUNT = 4;
							
							ALIEN_01_GREEN_PROB = 0;
							ALIEN_01_RED_PROB = 0;
							ALIEN_01_BLUE_PROB = 20;
							ALIEN_02_GREEN_PROB = 0;
							ALIEN_02_RED_PROB = 10;
							ALIEN_02_BLUE_PROB = 20;
							ALIEN_03_GREEN_PROB = 0;
							ALIEN_03_RED_PROB = 15;
							ALIEN_03_BLUE_PROB = 20;
							ALIEN_04_GREEN_PROB = 0;
							ALIEN_04_RED_PROB = 0;
							ALIEN_04_BLUE_PROB = 15;
							
							ENEMIES_GEN_DIST = 20;
							ENEMY_COUNT = 3;
							BONUS_STAR_PROB = 80;
							BONUS_MAGNET_PROB = 70;
							
							WPN_GUN_PROB = 100;
							
							RND_NONE_PROB = 30;
							RND_COIN_PROB = 20;
							RND_WPN_GUN_PROB = 10;
							RND_WPN_MACHINEGUN_PROB = 10;
							RND_WPN_PLASMAGUN_PROB = 10;
							RND_WPN_BAZOOKA_PROB = 10;
							RND_WPN_FLAMETHROWER_PROB = 10;
							RND_WPN_GUN_TTL = 10;
							RND_WPN_MACHINEGUN_TTL = 15;
							RND_WPN_PLASMAGUN_TTL = 15;
							RND_WPN_BAZOOKA_TTL = 15;
							RND_WPN_FLAMETHROWER_TTL = 15;
							
							ROBOT_MODE_PROB = 5;
							break;
						}
					}
				}
			}
		}
		
		// Runs after every preset choice, including when none matched. It is skipped while
		// LoopHandler already shows the invincibility button or the player's invincibility is on,
		// so a level-up in that state neither rolls nor raises the megabomb flag.
		if(!LoopHandler.showingInvincibilityButton && !PlayerHandler.enableInvincibility)
		{
			// Random.Range(0, 101) with ints gives 0 to 100 inclusive, 101 outcomes.
			int randomRobot = Random.Range(0, 101);
			
			// A roll of 0 never counts, so the check passes for 1 up to ROBOT_MODE_PROB. A weight
			// of 10 gives 10 chances in 101, about 9.9%, and a weight of 0 can never pass. The
			// exoskeleton check comes after the roll, so a number is drawn even when the result
			// cannot be used.
			if(randomRobot > 0 && randomRobot <= ROBOT_MODE_PROB && !PlayerHandler.enableExoskeleton)
			{
				// This method only sets the flag to true and never clears it, so a true value
				// stays until some other code resets it.
				LoopHandler.needInvincibilityButton = true;
			}
			
			// Raised on every call that passes the outer check, whatever the robot roll gave.
			LoopHandler.needMegabombButton = true;
		}
	}
	
	/// <summary>
	/// Counterpart of Init: turns the component off but does not call Reset, so the static values
	/// stay as LevelUp last wrote them.
	/// </summary>
	public virtual void Clear ()
	{
		enabled = false;
	}
	
	/// <summary>
	/// Zeroes every per-level field. BOSS_LEVELS_COUNTER, BEGINNER_MAX_LEVEL and ADVANCED_MAX_LEVEL
	/// are untouched, so the counter and level limits survive it.
	/// </summary>
	public virtual void Reset ()
	{
		BOX_01_PROB = 0;
		BOX_02_PROB = 0;
		BOX_03_PROB = 0;
		
		BARRIER_01_PROB = 0;
		BARRIER_02_PROB = 0;
		BARRIER_03_PROB = 0;
		BARRIER_04_PROB = 0;
		
		OBSTACLES_GEN_DIST = 0;
		OBSTACLE_COUNT = 0;
		
		ALIEN_01_GREEN_PROB = 0;
		ALIEN_01_RED_PROB = 0;
		ALIEN_01_BLUE_PROB = 0;
		ALIEN_02_GREEN_PROB = 0;
		ALIEN_02_RED_PROB = 0;
		ALIEN_02_BLUE_PROB = 0;
		ALIEN_03_GREEN_PROB = 0;
		ALIEN_03_RED_PROB = 0;
		ALIEN_03_BLUE_PROB = 0;
		ALIEN_04_GREEN_PROB = 0;
		ALIEN_04_RED_PROB = 0;
		ALIEN_04_BLUE_PROB = 0;
		
		ENEMIES_GEN_DIST = 0;
		ENEMY_COUNT = 0;
		// Every preset in LevelUp writes 80 here, so this 0 lasts only when LevelUp matches no
		// branch.
		BONUS_STAR_PROB = 0;
		BONUS_MAGNET_PROB = 0;
		
		WPN_GUN_PROB = 0;
		
		RND_NONE_PROB = 0;
		RND_COIN_PROB = 0;
		RND_WPN_GUN_PROB = 0;
		RND_WPN_MACHINEGUN_PROB = 0;
		RND_WPN_PLASMAGUN_PROB = 0;
		RND_WPN_BAZOOKA_PROB = 0;
		RND_WPN_FLAMETHROWER_PROB = 0;
		RND_WPN_GUN_TTL = 0;
		RND_WPN_MACHINEGUN_TTL = 0;
		RND_WPN_PLASMAGUN_TTL = 0;
		RND_WPN_BAZOOKA_TTL = 0;
		RND_WPN_FLAMETHROWER_TTL = 0;
		
		// Left at 0 when no branch matches, which makes the robot roll at the end of LevelUp fail.
		ROBOT_MODE_PROB = 0;
	}
	
	/// <summary>
	/// Has no body, so a call does nothing unless a derived class overrides it.
	/// </summary>
	public virtual void Main ()
	{
	}
}
