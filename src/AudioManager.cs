/*
 * Plays game music and sound effects through two AudioSources that Awake copies into static
 * fields, so other scripts can call the static methods once an instance has woken. The load
 * methods fill static clip fields from Resources for the menu or the game, and the matching unload
 * methods clear them. PlayMusic, PauseMusic and StopMusic only set fadeState. Update then ramps
 * the music volume each frame, and when the ramp ends it swaps the clip or plays, pauses or stops
 * the music. PlaySoundFX maps an integer ID to a clip and plays it as a one-shot on the sound
 * source.
 */
using UnityEngine;

[System.Serializable]
public class AudioManager : MonoBehaviour
{
	/// <summary>
	/// Music ID 1, and MENU_MUSIC below defaults to 0. Music IDs are compared only in PlayMusic and
	/// Update, so sharing numbers with sound IDs does not clash.
	/// </summary>
	static public int INGAME_MUSIC = 1;

	/// <summary>
	/// Sound effect IDs for PlaySoundFX, and this one defaults to 0. Each must stay distinct,
	/// because PlaySoundFX takes the first matching branch.
	/// </summary>
	static public int UI_BUTTON_PRESSED;
	static public int UI_BUTTON_SP_PRESSED = 1;
	static public int UI_PAUSE = 2;
	static public int UI_SHOW_TITLE = 3;
	static public int UI_TOUCH_TO_START = 4;
	static public int UI_CLEAR_DATA = 5;

	static public int BONUS_COIN = 6;
	static public int BONUS_STAR = 7;
	static public int BONUS_MAGNET = 8;
	static public int BONUS_WEAPON = 9;

	static public int PLAYER_CRASH = 10;
	static public int PLAYER_JUMP = 11;
	static public int PLAYER_FOOTSTEP = 12;
	static public int PLAYER_INVINCIBILITY = 13;
	static public int ROBOT_MODE_ENTER = 14;

	static public int WPN_GUN = 15;
	static public int WPN_PLASMAGUN = 16;
	static public int WPN_MACHINEGUN = 17;
	static public int WPN_BAZOOKA = 18;
	static public int WPN_FLAMETHROWER = 19;
	static public int WPN_DISARMED = 20;

	static public int OBSTACLE_DESTROY = 21;
	static public int OBSTACLE_ELECTRICITY = 22;
	/// <summary>
	/// Minimum gap in seconds between two electricity sounds, measured by obstacleElectricityTimer.
	/// </summary>
	static public float OBSTACLE_ELECTRICITY_SFX_TTL = 1.0f;

	static public int BOX_WOOD_SHATTER = 23;
	static public int BOX_METAL_HIT = 24;
	static public int BOX_EXPLOSION = 25;

	static public int SHIP_CORE_ACTIVATION = 69;
	static public int SHIP_CORE_DEACTIVATION = 26;

	static public int ALIEN_SMASH = 27;
	static public int ALIEN_HIT = 28;
	static public int ALIEN_SHOOT_01 = 29;
	static public int ALIEN_SHOOT_02 = 30;
	static public int ALIEN_DEATH_01 = 31;
	static public int ALIEN_DEATH_02 = 32;
	static public int ALIEN_DEATH_03 = 33;
	static public int ALIEN_DEATH_04 = 34;

	static public int MENU_MUSIC;

	static public int NONE = -1;

	/// <summary>
	/// Fade states held in fadeState. MUSIC_FADE_IN defaults to 0, and NONE (-1) means no fade is
	/// running.
	/// </summary>
	static public int MUSIC_FADE_OUT_THEN_PLAY = 1;
	static public int MUSIC_FADE_OUT_THEN_PAUSE = 2;
	static public int MUSIC_FADE_OUT_THEN_STOP = 3;
	static public int MUSIC_FADE_IN;

	/// <summary>
	/// Music to put on the source when a fade-out ends, or NONE to keep the clip already assigned.
	/// </summary>
	static private int currentMusic = NONE;
	/// <summary>
	/// Set by PlayMusic, PauseMusic and StopMusic, and returned to NONE by Update when a fade
	/// finishes.
	/// </summary>
	static public int fadeState = NONE;
	/// <summary>
	/// Volume the fade-in climbs back to, taken from the music source in Awake.
	/// </summary>
	static private float defaultMusicVolume = 1.0f;
	/// <summary>
	/// Seconds since the electricity sound last played. A value of -1 means it has not played since
	/// the last unload, so the next request plays at once.
	/// </summary>
	static private float obstacleElectricityTimer = -1.0f;

	static private AudioSource aSourceMusic;
	static private AudioSource aSourceSounds;

	static private AudioClip menuMusicClip;
	static private AudioClip inGameMusicClip;

	static private AudioClip uiButtonPressedSFX;
	static private AudioClip uiButtonSpPressedSFX;
	static private AudioClip uiPauseSFX;
	static private AudioClip uiShowTitleSFX;
	static private AudioClip uiTouchToStartSFX;
	static private AudioClip uiClearDataSFX;	

	static private AudioClip bonusCoinSFX;
	static private AudioClip bonusStarSFX;
	static private AudioClip bonusMagnetSFX;
	static private AudioClip bonusWeaponSFX;

	static private AudioClip playerCrashSFX;
	static private AudioClip playerDamageSFX;
	static private AudioClip playerJumpSFX;
	static private AudioClip playerFootstepSFX;
	static private AudioClip playerInvincibilitySFX;
	static private AudioClip robotModeEnterSFX;

	static private AudioClip wpnGunSFX;
	static private AudioClip wpnPlasmaGunSFX;
	static private AudioClip wpnMachineGunSFX;
	static private AudioClip wpnBazookaSFX;
	static private AudioClip wpnFlamethrowerSFX;
	static private AudioClip wpnDisarmedSFX;

	static private AudioClip obstacleDestroySFX;
	static private AudioClip obstacleElectricitySFX;

	static private AudioClip boxWoodShatterSFX;
	static private AudioClip boxMetalHitSFX;
	static private AudioClip boxExplodeSFX;

	static private AudioClip shipCoreActivationSFX;
	static private AudioClip shipCoreDeactivationSFX;

	static private AudioClip alienSmash01SFX;
	static private AudioClip alienSmash02SFX;
	static private AudioClip alienSmash03SFX;
	static private AudioClip alienHitSFX;
	static private AudioClip alienShoot01SFX;
	static private AudioClip alienShoot02SFX;
	static private AudioClip alienDeath01SFX;
	static private AudioClip alienDeath02SFX;
	static private AudioClip alienDeath03SFX;
	static private AudioClip alienDeath04SFX;

	/// <summary>
	/// Inspector-assigned sources that Awake copies into the static fields.
	/// </summary>
	public AudioSource ASMusic;
	public AudioSource ASSounds;

	/// <summary>
	/// Must run before any static method touches the sources. Clears any pending fade and music so
	/// a reloaded scene starts clean, and records the music volume as the fade-in target.
	/// </summary>
	public void Awake()
	{
		fadeState = NONE;
		currentMusic = NONE;

		aSourceMusic = ASMusic;
		aSourceSounds = ASSounds;

		defaultMusicVolume = aSourceMusic.volume;
	}

	static public void LoadMenuAssets()
	{
		if(menuMusicClip == null)
		{
			// Integer Random.Range excludes the upper bound, so this yields 1 to 100: 1 to 50
			// picks the first loop and 51 to 100 the second, an even chance. The choice is kept
			// until UnloadMenuAssets clears the clip.
			int randomTrack = Random.Range(1, 101);
			
			if(randomTrack <= 50)
				menuMusicClip = Resources.Load("Audio/low_down_60_loop") as AudioClip;
			else if(randomTrack <= 100)
				menuMusicClip = Resources.Load("Audio/mechanical_ants_30_loop") as AudioClip;
		}

		// Neither unload method clears this clip, so once loaded it stays available in both the
		// menu and the game.
		if(uiButtonPressedSFX == null)
		   uiButtonPressedSFX = Resources.Load("Audio/SFX/ui_button_pressed") as AudioClip;

		uiShowTitleSFX = Resources.Load("Audio/SFX/ui_show_title") as AudioClip;

		// The touch-to-start and clear-data sounds reuse the show-title clip.
		uiTouchToStartSFX = uiShowTitleSFX;
		
		uiClearDataSFX = uiShowTitleSFX;
	}

	static public void LoadInGameAssets()
	{
		// An independent random pick from the same two loops as the menu, kept until
		// UnloadInGameAssets.
		if(inGameMusicClip == null)
		{
			int randomTrack = Random.Range(1, 101);
			
			if(randomTrack <= 50)
				inGameMusicClip = Resources.Load("Audio/low_down_60_loop") as AudioClip;
			else if(randomTrack <= 100)
				inGameMusicClip = Resources.Load("Audio/mechanical_ants_30_loop") as AudioClip;
		}

		uiButtonSpPressedSFX = Resources.Load("Audio/SFX/ui_button_special_pressed") as AudioClip;
		// The pause sound reuses the show-title clip.
		uiPauseSFX = Resources.Load("Audio/SFX/ui_show_title") as AudioClip;

		bonusCoinSFX = Resources.Load("Audio/SFX/bonus_coin") as AudioClip;
		bonusStarSFX = Resources.Load("Audio/SFX/bonus_star") as AudioClip;
		bonusMagnetSFX = Resources.Load("Audio/SFX/bonus_magnet") as AudioClip;
		bonusWeaponSFX = Resources.Load("Audio/SFX/bonus_weapon") as AudioClip;

		playerCrashSFX =  Resources.Load("Audio/SFX/player_crash") as AudioClip;
		playerDamageSFX = Resources.Load("Audio/SFX/player_damage") as AudioClip;
		playerJumpSFX = Resources.Load("Audio/SFX/player_jump") as AudioClip;
		playerInvincibilitySFX =  Resources.Load("Audio/SFX/player_invincibility") as AudioClip;
		robotModeEnterSFX = Resources.Load("Audio/SFX/robot_mode_enter") as AudioClip;

		wpnGunSFX =  Resources.Load("Audio/SFX/wpn_gun") as AudioClip;
		wpnPlasmaGunSFX = Resources.Load("Audio/SFX/wpn_plasmagun") as AudioClip;
		wpnMachineGunSFX = Resources.Load("Audio/SFX/wpn_machinegun") as AudioClip;
		wpnBazookaSFX = Resources.Load("Audio/SFX/wpn_bazooka") as AudioClip;
		wpnDisarmedSFX =  Resources.Load("Audio/SFX/wpn_disarmed") as AudioClip;

		obstacleDestroySFX =  Resources.Load("Audio/SFX/obstacle_destroy") as AudioClip;
		obstacleElectricitySFX =  Resources.Load("Audio/SFX/obstacle_electricity") as AudioClip;

		boxWoodShatterSFX =  Resources.Load("Audio/SFX/box_wood_shatter") as AudioClip;
		boxMetalHitSFX =  Resources.Load("Audio/SFX/box_metal_hit") as AudioClip;
		boxExplodeSFX = Resources.Load("Audio/SFX/box_explode") as AudioClip;

		shipCoreActivationSFX = Resources.Load("Audio/SFX/ship_core_activation") as AudioClip;
		shipCoreDeactivationSFX = Resources.Load("Audio/SFX/ship_core_deactivation") as AudioClip;
		
		alienSmash01SFX = Resources.Load("Audio/SFX/alien_smash_01") as AudioClip;
		alienSmash02SFX = Resources.Load("Audio/SFX/alien_smash_02") as AudioClip;
		alienSmash03SFX = Resources.Load("Audio/SFX/alien_smash_03") as AudioClip;
		alienHitSFX = Resources.Load("Audio/SFX/alien_hit") as AudioClip;
		alienShoot01SFX = Resources.Load("Audio/SFX/alien_shoot_01") as AudioClip;
		alienShoot02SFX = Resources.Load("Audio/SFX/alien_shoot_02") as AudioClip;
		alienDeath01SFX = Resources.Load("Audio/SFX/alien_death_01") as AudioClip;
		alienDeath02SFX = Resources.Load("Audio/SFX/alien_death_02") as AudioClip;
		alienDeath03SFX = Resources.Load("Audio/SFX/alien_death_03") as AudioClip;
		alienDeath04SFX = Resources.Load("Audio/SFX/alien_death_04") as AudioClip;
	}

	static public void UnloadMenuAssets()
	{
		// Clearing the music clip lets the next LoadMenuAssets draw a new random track.
		menuMusicClip = null;

		uiShowTitleSFX = null;
		uiTouchToStartSFX = null;
		uiClearDataSFX = null;

		// Reset to -1 so the first electricity sound after reloading plays without waiting.
		obstacleElectricityTimer = -1.0f;
	}

	static public void UnloadInGameAssets()
	{
		inGameMusicClip = null;

		uiButtonSpPressedSFX = null;
		uiPauseSFX = null;

		bonusCoinSFX = null;
		bonusStarSFX = null;
		bonusMagnetSFX = null;
		bonusWeaponSFX = null;

		playerCrashSFX = null;
		playerDamageSFX = null;
		playerJumpSFX = null;
		playerInvincibilitySFX = null;
		robotModeEnterSFX = null;

		wpnGunSFX = null;
		wpnPlasmaGunSFX = null;
		wpnMachineGunSFX = null;
		wpnBazookaSFX = null;
		wpnDisarmedSFX = null;
		
		obstacleDestroySFX = null;
		obstacleElectricitySFX = null;

		boxWoodShatterSFX = null;
		boxMetalHitSFX = null;
		boxExplodeSFX = null;

		shipCoreActivationSFX = null;
		shipCoreDeactivationSFX = null;

		alienSmash01SFX = null;
		alienSmash02SFX = null;
		alienSmash03SFX = null;
		alienHitSFX = null;
		alienShoot01SFX = null;
		alienShoot02SFX = null;
		alienDeath01SFX = null;
		alienDeath02SFX = null;
		alienDeath03SFX = null;
		alienDeath04SFX = null;

		// Same reset as in UnloadMenuAssets, so either unload re-arms the electricity sound.
		obstacleElectricityTimer = -1.0f;
	}

	void Update()
	{
		// While paused, only an active fade keeps running, so a pause fade-out can still finish
		// after the game stops. The electricity timer does not advance during this time.
		if(LoopHandler.gameInPause && (fadeState == NONE))
			return;

		float deltaTime = Time.deltaTime;
		// Caps the step at 1/16 s so that one long frame cannot skip most of a fade.
		if(deltaTime > 0.0625f) deltaTime = 0.0625f;

		//Fading..
		if(fadeState == MUSIC_FADE_OUT_THEN_PLAY)
		{
			// Drops 2 volume units per second. From 1.0 the fade-out takes 0.5 s, and at the
			// capped step that is at least 8 frames.
			aSourceMusic.volume -= deltaTime*2;
			if(aSourceMusic.volume <= 0)
			{
				aSourceMusic.volume = 0;
				fadeState = MUSIC_FADE_IN;

				// NONE means PlayMusic found the requested clip already assigned, so the clip is
				// kept and only resumed.
				if (currentMusic != NONE) 
				{
					if(currentMusic == MENU_MUSIC)
						aSourceMusic.clip = menuMusicClip;
					else if(currentMusic == INGAME_MUSIC)
						aSourceMusic.clip = inGameMusicClip;
				}

				// Playback starts at volume 0 and the fade-in raises it. With music disabled the
				// fade still runs, but nothing plays.
				if((LoopHandler.enableMusic == 1) && !aSourceMusic.isPlaying)
					aSourceMusic.Play();
			}
		}
		else if(fadeState == MUSIC_FADE_OUT_THEN_PAUSE)
		{
			// Pause and stop fade twice as fast, at 4 units per second, which takes 0.25 s from
			// 1.0.
			aSourceMusic.volume -= deltaTime*4;
			
			if(aSourceMusic.volume <= 0)
			{
				aSourceMusic.volume = 0;

				fadeState = NONE;

				if (currentMusic != NONE) 
				{
					if(currentMusic == MENU_MUSIC)
						aSourceMusic.clip = menuMusicClip;
					else if(currentMusic == INGAME_MUSIC)
						aSourceMusic.clip = inGameMusicClip;
				}

				// Unlike Stop below, Pause keeps the playback position.
				if(aSourceMusic.isPlaying)
					aSourceMusic.Pause();
			}
		}
		else if(fadeState == MUSIC_FADE_OUT_THEN_STOP)
		{
			aSourceMusic.volume -= deltaTime*4;
			
			if(aSourceMusic.volume <= 0)
			{
				aSourceMusic.volume = 0;

				fadeState = NONE;

				if (currentMusic != NONE) 
				{
					if(currentMusic == MENU_MUSIC)
						aSourceMusic.clip = menuMusicClip;
					else if(currentMusic == INGAME_MUSIC)
						aSourceMusic.clip = inGameMusicClip;
				}

				if(aSourceMusic.isPlaying)
					aSourceMusic.Stop();
			}
		}
		else if(fadeState == MUSIC_FADE_IN)
		{
			// Rises 2 units per second until it reaches the volume captured in Awake.
			aSourceMusic.volume += deltaTime*2;
			if(aSourceMusic.volume >= defaultMusicVolume)
			{
				aSourceMusic.volume = defaultMusicVolume;
				fadeState = NONE;

				// Starts playback if music was switched on during the fade-in.
				if((LoopHandler.enableMusic == 1) && !aSourceMusic.isPlaying)
					aSourceMusic.Play();
			}
		}

		// Counts up only after the electricity sound has played, and only until the gap is
		// reached, so the value stays just above the limit instead of growing.
		if((obstacleElectricityTimer != -1.0f) && (obstacleElectricityTimer < OBSTACLE_ELECTRICITY_SFX_TTL))
			obstacleElectricityTimer += deltaTime;
	}

	static public void PlayMusic(int music)
	{
		// A different clip is faded out and then replaced. If the requested clip is already on the
		// source, currentMusic becomes NONE, so the fade keeps the clip, brings the volume back
		// and plays it if it is not playing.
		if(music == MENU_MUSIC)
		{
			if(aSourceMusic.clip != menuMusicClip)
			{
				fadeState = MUSIC_FADE_OUT_THEN_PLAY;
				currentMusic = music;
			}
			else
			{
				fadeState = MUSIC_FADE_OUT_THEN_PLAY;
				currentMusic = NONE;
			}
		}
		else if(music == INGAME_MUSIC)
		{
			if(aSourceMusic.clip != inGameMusicClip)
			{
				fadeState = MUSIC_FADE_OUT_THEN_PLAY;
				currentMusic = music;
			}
			else if(!LoopHandler.gameInPause)
			{
				fadeState = MUSIC_FADE_OUT_THEN_PLAY;
				currentMusic = NONE;
			}
		}
	}

	static public void PauseMusic()
	{
		// Only sets the state; Update fades the music out and pauses it once the volume reaches 0.
		fadeState = MUSIC_FADE_OUT_THEN_PAUSE;
	}

	static public void StopMusic()
	{
		fadeState = MUSIC_FADE_OUT_THEN_STOP;
	}

	static public void PlaySoundFX(int sfx)
	{
		// With sound switched off, every effect is skipped, and the electricity timer is not
		// restarted either.
		if(LoopHandler.enableSound == 0)
			return;

		// PlayOneShot lets effects overlap on the one sound source instead of cutting each other
		// off.
		if(sfx == UI_BUTTON_PRESSED)
			aSourceSounds.PlayOneShot(uiButtonPressedSFX);
		else if(sfx == UI_BUTTON_SP_PRESSED)
			aSourceSounds.PlayOneShot(uiButtonSpPressedSFX);
		else if(sfx == UI_PAUSE)
			aSourceSounds.PlayOneShot(uiPauseSFX);
		else if(sfx == UI_SHOW_TITLE)
			aSourceSounds.PlayOneShot(uiShowTitleSFX);
		else if(sfx == UI_TOUCH_TO_START)
			aSourceSounds.PlayOneShot(uiTouchToStartSFX);
		else if(sfx == UI_CLEAR_DATA)
			aSourceSounds.PlayOneShot(uiClearDataSFX);
		else if(sfx == BONUS_COIN)
			aSourceSounds.PlayOneShot(bonusCoinSFX);
		else if(sfx == BONUS_STAR)
			aSourceSounds.PlayOneShot(bonusStarSFX);
		else if(sfx == BONUS_MAGNET)
			aSourceSounds.PlayOneShot(bonusMagnetSFX);
		else if(sfx == BONUS_WEAPON)
			aSourceSounds.PlayOneShot(bonusWeaponSFX);
		else if(sfx == PLAYER_CRASH)
		{
			// A crash layers the crash and damage clips together.
			aSourceSounds.PlayOneShot(playerCrashSFX);
			aSourceSounds.PlayOneShot(playerDamageSFX);
		}
		else if(sfx == PLAYER_JUMP)
			aSourceSounds.PlayOneShot(playerJumpSFX);
		else if(sfx == PLAYER_INVINCIBILITY)
			aSourceSounds.PlayOneShot(playerInvincibilitySFX);
		else if(sfx == ROBOT_MODE_ENTER)
			aSourceSounds.PlayOneShot(robotModeEnterSFX);
		else if(sfx == WPN_GUN)
			aSourceSounds.PlayOneShot(wpnGunSFX);
		else if(sfx == WPN_PLASMAGUN)
			aSourceSounds.PlayOneShot(wpnPlasmaGunSFX);
		else if(sfx == WPN_MACHINEGUN)
			aSourceSounds.PlayOneShot(wpnMachineGunSFX);
		else if(sfx == WPN_BAZOOKA)
			aSourceSounds.PlayOneShot(wpnBazookaSFX);
		else if(sfx == WPN_DISARMED)
			aSourceSounds.PlayOneShot(wpnDisarmedSFX);
		else if(sfx == OBSTACLE_DESTROY)
			aSourceSounds.PlayOneShot(obstacleDestroySFX);
		else if(sfx == OBSTACLE_ELECTRICITY)
		{
			// Plays on first use or once a full gap has passed. Example: the timer reaches 1.03,
			// so this subtracts 1 to leave 0.03 and plays; calls made before it reaches 1 again
			// are dropped.
			if((obstacleElectricityTimer == -1.0f) || (obstacleElectricityTimer >= OBSTACLE_ELECTRICITY_SFX_TTL))
			{
				if(obstacleElectricityTimer >= OBSTACLE_ELECTRICITY_SFX_TTL)
					obstacleElectricityTimer -= OBSTACLE_ELECTRICITY_SFX_TTL;
				else if(obstacleElectricityTimer == -1)
					obstacleElectricityTimer = 0;

				aSourceSounds.PlayOneShot(obstacleElectricitySFX);
			}
		}
		else if(sfx == BOX_WOOD_SHATTER)
			aSourceSounds.PlayOneShot(boxWoodShatterSFX);
		else if(sfx == BOX_METAL_HIT)
			aSourceSounds.PlayOneShot(boxMetalHitSFX);
		else if(sfx == BOX_EXPLOSION)
			aSourceSounds.PlayOneShot(boxExplodeSFX);
		else if(sfx == SHIP_CORE_ACTIVATION)
			aSourceSounds.PlayOneShot(shipCoreActivationSFX);
		else if(sfx == SHIP_CORE_DEACTIVATION)
			aSourceSounds.PlayOneShot(shipCoreDeactivationSFX);
		else if(sfx == ALIEN_SMASH)
		{
			// The range is 0 to 2, so each smash clip has a one in three chance.
			int randomSfx = Random.Range(0, 3);
			if(randomSfx == 0)
				aSourceSounds.PlayOneShot(alienSmash01SFX);
			else if(randomSfx == 1)
				aSourceSounds.PlayOneShot(alienSmash02SFX);
			else
				aSourceSounds.PlayOneShot(alienSmash03SFX);
		}
		else if(sfx == ALIEN_HIT)
				aSourceSounds.PlayOneShot(alienHitSFX);
		else if(sfx == ALIEN_SHOOT_01)
				aSourceSounds.PlayOneShot(alienShoot01SFX);
		else if(sfx == ALIEN_SHOOT_02)
				aSourceSounds.PlayOneShot(alienShoot02SFX);
		else if(sfx == ALIEN_DEATH_01)
		{
			// Values 1 and 2 play the death clip and 0 plays the hit clip, a two in three versus
			// one in three chance. The other death IDs follow the same pattern.
			if(Random.Range(0, 3) > 0)
				aSourceSounds.PlayOneShot(alienDeath01SFX);
			else
				aSourceSounds.PlayOneShot(alienHitSFX);
		}
		else if(sfx == ALIEN_DEATH_02)
		{
			if(Random.Range(0, 3) > 0)
				aSourceSounds.PlayOneShot(alienDeath02SFX);
			else
				aSourceSounds.PlayOneShot(alienHitSFX);
		}
		else if(sfx == ALIEN_DEATH_03)
		{
			if(Random.Range(0, 3) > 0)
				aSourceSounds.PlayOneShot(alienDeath03SFX);
			else
				aSourceSounds.PlayOneShot(alienHitSFX);
		}
		else if(sfx == ALIEN_DEATH_04)
		{
			if(Random.Range(0, 3) > 0)
				aSourceSounds.PlayOneShot(alienDeath04SFX);
			else
				aSourceSounds.PlayOneShot(alienHitSFX);
		}
	}
}
