using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The run itself: bonuses, enemies and obstacles, the HUD offers, the metro and its boss, the
	// shots' sprite frames and the pools the generator draws from.
	public class PlayTests
	{
		// From the start to a run that has begun (past its notice), with how-to off and the given
		// saved data.
		private static Session InRun(string runButton, params object[] saved)
		{
			Session session = new Session(false, Session.HowToOff(saved));
			session.ToStageSelect();
			session.Run("tap " + runButton, "wait 4.5");
			Assert.Equal(StageHandler.UPDATING, StageHandler.stageState);
			return session;
		}

		[Fact]
		public void CoinsStarsMagnetAndWeaponBonusesArePickedUp() { Fresh.Run(BonusesArePickedUp); }

		private static void BonusesArePickedUp()
		{
			// An advanced run (weapons drop from the boxes), stars and magnets upgraded to come often.
			Session session = InRun("buttonRunAdvanced", "destroyCore01Ach", 1, "destroyCore02Ach", 1, "destroyCore03Ach", 1,
				"starsFrequencyLevel", 6, "magnetDurationLevel", 6);
			session.Run("tap buttonLifeUpInGame");
			int lastGun = PlayerHandler.currentGunShoots;
			bool gunRefilled = false, coinPulled = false;
			string armed = null, armedShown = null;
			Dictionary<BonusHandler, Vector3> coinsNear = new Dictionary<BonusHandler, Vector3>();
			Assert.True(PlayUntil(session, 120, () => {
				if (PlayerHandler.gunEnabled && PlayerHandler.currentGunShoots > lastGun)
					gunRefilled = PlayerHandler.currentGunShoots == PlayerHandler.maxGunShoots;
				lastGun = PlayerHandler.currentGunShoots;
				// A coin lies where it was put, unless the magnet draws it to the player.
				foreach (KeyValuePair<BonusHandler, Vector3> coin in coinsNear)
					if (!coin.Key.isFree && coin.Key.transform.position != coin.Value) coinPulled = true;
				coinsNear.Clear();
				if (PlayerHandler.enableMagnet)
					foreach (BonusHandler bonus in Live<BonusHandler>())
						if (bonus.type <= BonusHandler.TYPE_COIN_05 && Vector3.Distance(bonus.transform.position, PlayerHandler.objectTransform.position) < BonusHandler.MAGNET_RADIUS)
							coinsNear[bonus] = bonus.transform.position;
				// The weapon taken, its shots and what the HUD shows of them, as it is taken.
				if (armed == null && !PlayerHandler.gunEnabled)
				{
					string shown = session.Run("show");
					armed = PlayerHandler.machinegunEnabled ? PlayerHandler.currentMachinegunShoots + "/" + PlayerHandler.maxMachinegunShoots
						: PlayerHandler.plasmagunEnabled ? PlayerHandler.currentPlasmagunShoots + "/" + PlayerHandler.maxPlasmagunShoots
						: PlayerHandler.bazookaEnabled ? PlayerHandler.currentBazookaShoots + "/" + PlayerHandler.maxBazookaShoots
						: PlayerHandler.currentFlamethrowerShoots + "/" + PlayerHandler.maxFlamethrowerShoots;
					armedShown = shown.Substring(shown.IndexOf("textShootLeft")).Split('\n')[0];
				}
				return ScoreHandler.starsPickedCount > 0 && coinPulled && armed != null && gunRefilled;
			}, seekBonuses: true), "stars " + ScoreHandler.starsPickedCount + ", coin pulled " + coinPulled + ", armed " + armed + ", gun refilled " + gunRefilled);

			// Armed with all its shots, which the HUD shows.
			string max = armed.Split('/')[1];
			Assert.Equal(max + "/" + max, armed);
			Assert.Equal("textShootLeft: [ " + max + " ]", armedShown);
			Assert.True(ScoreHandler.coinsCollectedCount > 0);
			Assert.Contains("textCoinsCount: " + ScoreHandler.coinsCollectedCount, session.Run("show"));
			session.NoErrors();
		}

		[Fact]
		public void EnemiesShotsBoxesAndBarriersComeShotsKillThemTouchingOneKillsAndAllGoBackToTheirPools() { Fresh.Run(EnemiesAndObstacles); }

		private static void EnemiesAndObstacles()
		{
			// Three minutes of a beginner run, the life-up taken and the gun upgraded (more shots):
			// aliens that shoot come some levels on, barriers later still.
			Session session = InRun("buttonRunBeginner", "wpnGunLevel", 6);
			session.Run("tap buttonLifeUpInGame");
			bool alien = false, alienShot = false, box = false, barrier = false, killScored = false, boxBroken = false;
			long score = ScoreHandler.currentScore;
			int kills = 0;
			float end = Time.time + 180;
			int frames = 0;
			PlayUntil(session, 180, () => {
				// A kill is worth at least the least an alien is worth.
				if (ScoreHandler.enemiesKilledCount > kills) killScored |= ScoreHandler.currentScore - score >= EnemyHandler.ENEMY_SCORE;
				kills = ScoreHandler.enemiesKilledCount;
				score = ScoreHandler.currentScore;
				// Twice a second he looks over what is on the road, and what is put away.
				if (++frames % 15 != 0) return false;
				foreach (GameObject go in EngineHost.SceneObjects)
				{
					EnemyHandler enemy = go.GetComponent<EnemyHandler>();
					ElementHandler element = go.GetComponent<ElementHandler>();
					BonusHandler bonus = go.GetComponent<BonusHandler>();
					EnemyShootHandler shot = go.GetComponent<EnemyShootHandler>();
					if (go.activeInHierarchy)
					{
						alien |= enemy != null && enemy.state == EnemyHandler.LIVE;
						alienShot |= shot != null && !shot.isFree;
						box |= element != null && element.type <= ElementHandler.TYPE_BOX_03;
						barrier |= element != null && element.type >= ElementHandler.TYPE_BARRIER_01;
						continue;
					}
					// What was killed or broken is put away, and goes back to its pool once out of
					// sight: nothing put away stays taken from its pool.
					Assert.False(enemy != null && !enemy.isFree || element != null && !element.isFree || bonus != null && !bonus.isFree, go.name + " left its pool");
					boxBroken |= element != null && element.state == ElementHandler.DEAD;
				}
				return Time.time >= end;
			}, seekBonuses: true);
			Assert.True(alien && alienShot && box && barrier && killScored && boxBroken, "alien " + alien + " shot " + alienShot + " box " + box + " barrier " + barrier + " kill " + killScored + " broken " + boxBroken);
			Assert.Equal(LoopHandler.PLAY_STATE, LoopHandler.loopMainState);
			Assert.Contains("textEnemyCount: x " + ScoreHandler.enemiesKilledCount, session.Run("show"));

			// Left to run straight on, he meets one, then (the life-up spent) another.
			session.Run("tilt 0");
			for (int i = 0; i < 600 && LoopHandler.loopMainState != LoopHandler.GAMEOVER_STATE; i++) session.Run("wait 0.1");
			string over = session.Run("show");
			Assert.Equal(PlayerHandler.ENEMY, PlayerHandler.causeOfDeath);
			Assert.Contains("state GAMEOVER_STATE", over);
			Assert.Contains("textStatEnemiesKilled: Aliens Killed : " + ScoreHandler.enemiesKilledCount, over);
			session.NoErrors();
		}

		[Fact]
		public void LifeUpContinuesTheRunAndInvincibilityAndMegabombWork() { Fresh.Run(HudOffersOnAndroid); }

		[Fact]
		public void LifeUpInvincibilityAndMegabombOnDesktop() { Fresh.Run(HudOffersOnDesktop); }

		private static void HudOffersOnAndroid() { HudOffers(false); }

		private static void HudOffersOnDesktop() { HudOffers(true); }

		private static void HudOffers(bool desktop)
		{
			Session session = new Session(desktop, Session.HowToOff("invincibilityDurationLevel", 3));
			session.ToMainMenu();
			string offer = session.Run("tap buttonStart", "wait 2", "tap buttonRunBeginner", "wait 4.5", "show");
			// The run starts with the life-up offer: one of the seven saved lives, for this run.
			Assert.Contains("buttonLifeUpInGame", offer);
			Assert.Contains("textLifeUpCount: x7", offer);
			session.Run("tap buttonLifeUpInGame", "wait 0.1");
			Assert.True(PlayerHandler.enableLifeUp);
			Assert.Equal(6, LoopHandler.lifeCount);

			// The megabomb, offered a few seconds on, is set off when aliens come: its blast kills
			// those ahead, and is over a second later.
			List<EnemyHandler> ahead = null;
			for (int i = 0; i < 300 && (ahead == null || ahead.Count == 0 || Host.Find("buttonMegabombInGame") == null); i++)
			{
				session.Run("wait 0.1");
				ahead = Live<EnemyHandler>().FindAll(e => e.state == EnemyHandler.LIVE
					&& PlayerHandler.objectTransform.position.z - e.transform.position.z > 6 && PlayerHandler.objectTransform.position.z - e.transform.position.z < 20);
			}
			Assert.NotEmpty(ahead);
			Assert.Contains("textMegabombCount: x7", session.Run("show"));
			int kills = ScoreHandler.enemiesKilledCount;
			session.Run("tap buttonMegabombInGame", "wait 0.5");
			Assert.True(PlayerHandler.objectTransform.GetComponent<PlayerHandler>().fxMegaBombHandler.gameObject.activeSelf);
			Assert.True(ahead.TrueForAll(e => e.state == EnemyHandler.DEAD || e.isFree));
			Assert.True(ScoreHandler.enemiesKilledCount >= kills + ahead.Count);
			Assert.Equal(6, LoopHandler.megabombCount);
			session.Run("wait 1");
			Assert.False(PlayerHandler.objectTransform.GetComponent<PlayerHandler>().fxMegaBombHandler.gameObject.activeSelf);

			// Invincibility, offered when a level-up's roll asks for it, puts him in the robot suit
			// for its time (level 3 of the shop's upgrade).
			LoopHandler.needInvincibilityButton = true;
			string robot = session.Run("wait 0.1", "show");
			Assert.Contains("buttonInvincibilityInGame", robot);
			Assert.Contains("textInvincibilityCount: Lv.2", robot);
			session.Run("tap buttonInvincibilityInGame", "wait 0.1");
			Assert.True(PlayerHandler.enableExoskeleton);
			Assert.NotNull(Host.Find("energyBarBackground"));
			Assert.DoesNotContain("buttonActionShoot", session.Run("show"));
			for (int i = 0; i < 300 && PlayerHandler.enableExoskeleton; i++) session.Run("wait 0.1");
			Assert.False(PlayerHandler.enableExoskeleton);

			// The run goes on past his first death, with the life taken at the start: a new player
			// takes his place, and only the second death ends the run.
			Transform first = PlayerHandler.objectTransform;
			for (int i = 0; i < 900 && PlayerHandler.objectTransform == first; i++) session.Run("wait 0.1");
			Assert.NotSame(first, PlayerHandler.objectTransform);
			Assert.True(first == null);
			Assert.Equal(PlayerHandler.NONE, PlayerHandler.causeOfDeath);
			Assert.Contains("state PLAY_STATE", session.Run("show"));
			for (int i = 0; i < 900 && LoopHandler.loopMainState != LoopHandler.GAMEOVER_STATE; i++) session.Run("wait 0.1");
			session.Run("wait 5");
			Assert.Contains("lifeCount\t6\n", File.ReadAllText(session.PrefsFile));
			Assert.Contains("megabombCount\t6\n", File.ReadAllText(session.PrefsFile));
			session.NoErrors();
		}

		[Fact]
		public void AfterTheCityTheMetroItsBossAndTheCoreMissionsCome() { Fresh.Run(MetroAndBoss); }

		private static void MetroAndBoss()
		{
			Session session = InRun("buttonRunBeginner", "wpnGunLevel", 6);
			Assert.Contains("textCurrentMission: Mission1: destroy 1 Ship's Core!", session.Run("show"));
			session.Run("tap buttonLifeUpInGame");
			// The city stretch ends in the passage to the metro, the metro stretch in its boss.
			Assert.True(PlayUntil(session, 90, () => StageHandler.actualEnv == StageHandler.METRO_STATE, seekBonuses: true));
			Assert.Contains("textPlaytimeMsg: Area Bonus!", session.Run("show"));
			// Generation stopped a generation distance before the door: nothing lies in the passage
			// or on its ramp, where the player is steered to the centre and cannot jump.
			Vector3 me = PlayerHandler.objectTransform.position;
			Assert.DoesNotContain(Live<Collider>(), c => (c.gameObject.layer == StageHandler.ENEMY_01 || c.gameObject.layer == StageHandler.ENEMY_02)
				&& c.enabled && me.z - c.bounds.max.z > 0 && me.z - c.bounds.min.z < 50 && c.bounds.min.y < me.y + 2.2f);
			Assert.True(PlayUntil(session, 30, () => Boss() != null, seekBonuses: true));
			EnemyHandler boss = Boss();
			Assert.Equal(EnemyHandler.LIVE, boss.state);
			// Shot down, the ship's core counts for the first mission, and the next is shown.
			Assert.True(PlayUntil(session, 15, () => StageHandler.destroyedCoreCount == 1, seekBonuses: true));
			Assert.Equal(EnemyHandler.DEAD, boss.state);
			Assert.False(StageHandler.envBossMode);
			string shown = session.Run("wait 0.5", "show");
			Assert.Contains("textBossMsg: Nice!", shown);
			Assert.Contains("textBossScore: +250 pts", shown);
			Assert.Contains("textCurrentMission: Mission2: destroy 2 Ship's Cores!", shown);
			Assert.Equal(1, LoopHandler.destroyCore01Ach);

			// The mission is saved with the run.
			session.Run("tilt 0");
			for (int i = 0; i < 900 && LoopHandler.loopMainState != LoopHandler.GAMEOVER_STATE; i++) session.Run("wait 0.1");
			session.Run("wait 5");
			Assert.Contains("destroyCore01Ach\t1\n", File.ReadAllText(session.PrefsFile));
			session.NoErrors();
		}

		[Fact]
		public void TheShipCoreDodgesAttacksAndEscapesWhenNotShotDown() { Fresh.Run(BossEscapes); }

		private static void BossEscapes()
		{
			Session session = InRun("buttonRunBeginner", "wpnGunLevel", 6);
			session.Run("tap buttonLifeUpInGame");
			// A later ship core (the game counts them up in envBossLevel): it attacks sooner.
			StageHandler.envBossLevel = 7;
			Assert.True(PlayUntil(session, 120, () => Boss() != null, seekBonuses: true));
			EnemyHandler boss = Boss();
			Assert.Equal(8, StageHandler.envBossLevel);
			Assert.Equal(29, boss.hp);
			// A megabomb takes 5 of its hit points: it lives on, and no kill is counted.
			LoopHandler.needMegabombButton = true;
			Assert.True(PlayUntil(session, 10, () => Host.Find("buttonMegabombInGame") != null, spareTheBoss: true));
			int kills = ScoreHandler.enemiesKilledCount;
			session.Run("tap buttonMegabombInGame", "wait 0.5");
			Assert.Equal(24, boss.hp);
			Assert.Equal(EnemyHandler.LIVE, boss.state);
			Assert.Equal(kills, ScoreHandler.enemiesKilledCount);
			bool raised = false, lowered = false, beam = false;
			Assert.True(PlayUntil(session, 30, () => {
				// Its dodge raises the arm and brings it down again.
				raised |= boss.arm2Transform.localEulerAngles == new Vector3(90, 0, 0);
				lowered |= raised && boss.arm2Transform.localEulerAngles == Vector3.zero;
				beam |= boss.subState == EnemyHandler.ATTACK && boss.alienBeamGO.activeSelf;
				return !StageHandler.envBossMode;
			}, seekBonuses: true, spareTheBoss: true));
			Assert.True(raised && lowered && beam, "raised " + raised + " lowered " + lowered + " beam " + beam);
			Assert.Equal(EnemyHandler.ESCAPE, boss.subState);
			// Left behind, it swings its nucleus up out of the way of the player who runs on under it
			// (above the robot's box, 3.5 high, at the top of a jump).
			Assert.True(PlayUntil(session, 3, () => PlayerHandler.objectTransform.position.z < boss.transform.position.z - 2));
			Assert.True(boss.nucleusSphereCollider.bounds.min.y > PlayerHandler.PLAYER_SHIP_MAX_Y + 3.5f);
			Assert.Equal(0, StageHandler.destroyedCoreCount);
			Assert.Equal(0, LoopHandler.destroyCore01Ach);
			// The stage goes on to the city.
			Assert.True(PlayUntil(session, 60, () => StageHandler.actualEnv == StageHandler.CITY_STATE, seekBonuses: true));
			Assert.DoesNotContain("textBossMsg", session.Run("show"));
			session.NoErrors();
		}

		[Fact]
		public void ShotsShowTheirSpriteFrames() { Fresh.Run(SpriteFrames); }

		private static void SpriteFrames()
		{
			// An advanced run: aliens that shoot come from the start.
			Session session = InRun("buttonRunAdvanced", "destroyCore01Ach", 1, "destroyCore02Ach", 1, "destroyCore03Ach", 1);
			Assert.True(PlayUntil(session, 60, () => Live<ShootHandler>().Exists(s => !s.isFree) && Live<EnemyShootHandler>().Exists(s => !s.isFree)));
			// Each shot shows its frame of the four on its own copy of the quad's mesh.
			foreach (ShootHandler shot in Live<ShootHandler>())
			{
				Assert.Equal(SpriteInfo.SPRITE_X4_FRAME_01, shot.objectMeshFilter.sharedMesh.uv);
				Assert.NotSame(PlayerHandler.objectTransform.GetComponent<PlayerHandler>().gunShootPrefab.GetComponent<ShootHandler>().objectMeshFilter.sharedMesh, shot.objectMeshFilter.sharedMesh);
			}
			foreach (EnemyShootHandler shot in Live<EnemyShootHandler>())
				Assert.Equal(SpriteInfo.SPRITE_X4_FRAME_04, shot.objectMeshFilter.sharedMesh.uv);
			session.NoErrors();
		}

		private static readonly float[] Lanes = { -3.2f, -2.4f, -1.6f, -0.8f, 0f, 0.8f, 1.6f, 2.4f, 3.2f };

		// What the player sees of one thing on the road this frame: its box, how far it moved since
		// the last frame, whether it kills, whether a shot takes it down, whether it is a bonus.
		private class Thing
		{
			public Bounds Box;
			public Vector3 Moved;
			public bool Alien, Threat, Shootable, Bonus;
		}

		// A player who watches the road, as one does on the phone: each frame he tilts out of the way
		// of what comes at him (or to where he can shoot it, or towards a bonus), jumps what he
		// cannot pass, and keeps his finger on the shoot button while an alien, a wooden box or the
		// ship core stands in his line of fire. Every decision is a typed command. He plays until
		// done() holds (then true) or the time is up.
		private static bool PlayUntil(Session session, float seconds, Func<bool> done, bool seekBonuses = false, bool spareTheBoss = false)
		{
			string tilt = "tilt 0";
			session.Run(tilt);
			Dictionary<Collider, Vector3> seen = new Dictionary<Collider, Vector3>();
			float lastGoal = float.NaN;
			for (int frame = 0; frame < seconds * 30; frame++)
			{
				if (done()) return true;
				string action = "wait 0.0333";
				if (LoopHandler.loopMainState == LoopHandler.PLAY_STATE && !LoopHandler.gameInPause && PlayerHandler.state == PlayerHandler.LIVE)
				{
					Vector3 me = PlayerHandler.objectTransform.position;
					List<Thing> things = new List<Thing>();
					Dictionary<Collider, Vector3> now = new Dictionary<Collider, Vector3>();
					float aim = float.NaN, nearest = 30;
					bool armed = PlayerHandler.currentGunShoots > 0 || !PlayerHandler.gunEnabled;
					foreach (GameObject go in EngineHost.SceneObjects)
					{
						int layer = go.layer;
						bool threat = layer == StageHandler.ENEMY_01 || layer == StageHandler.ENEMY_02;
						if (!threat && (layer < StageHandler.BONUS_WEAPON || layer > StageHandler.BONUS_MAGNET) || !go.activeInHierarchy) continue;
						// The ship core is hit on its nucleus, a collider of the core's Rigidbody below it.
						Collider c = go.GetComponent<Collider>();
						EnemyHandler enemy = c != null && c.attachedRigidbody != null ? c.attachedRigidbody.GetComponent<EnemyHandler>() : null;
						bool boss = enemy != null && enemy.type == EnemyHandler.ALIEN_SHIP_CORE_BOSS;
						ElementHandler element = go.GetComponent<ElementHandler>();
						if (c == null || !c.enabled || element != null && element.state == ElementHandler.DEAD) continue;
						Thing thing = new Thing { Box = c.bounds, Threat = threat, Bonus = !threat, Alien = go.CompareTag(StageHandler.ALIEN) };
						thing.Shootable = thing.Alien && !(boss && spareTheBoss) && !(boss && enemy.subState == EnemyHandler.ESCAPE)
							|| element != null && element.type == ElementHandler.TYPE_BOX_01;
						now[c] = thing.Box.center;
						thing.Moved = seen.ContainsKey(c) ? thing.Box.center - seen[c] : Vector3.zero;
						things.Add(thing);
						// Where to stand to shoot: the ship core, else the nearest alien or wooden box ahead.
						float gap = me.z - thing.Box.max.z;
						if (armed && thing.Shootable && (boss || gap > 8 && gap < nearest) && thing.Box.min.y < me.y + 2 && thing.Box.max.y > me.y + 0.8f)
						{
							nearest = boss ? 0 : gap;
							aim = thing.Box.center.x + 0.4f;
						}
					}
					seen = now;
					// Whether a player at x after k frames (from here at full tilt, half a unit a
					// frame, to x) meets the thing, if he does not shoot it down first.
					Func<Thing, float, int, bool> meets = (thing, x, k) => {
						Bounds b = thing.Box;
						if (!thing.Threat || armed && thing.Shootable && me.z - b.max.z > 10 && Mathf.Abs(b.center.x - (x - 0.4f)) < b.extents.x + 0.3f) return false;
						float at = me.x + Mathf.Clamp(x - me.x, -0.5f * k, 0.5f * k);
						float gap = me.z - 0.5f - b.max.z - (0.5f + thing.Moved.z) * k;
						// Aliens sway as they come: keep further from them.
						return Mathf.Abs(b.center.x + thing.Moved.x * k - at) < b.extents.x + (thing.Alien ? 0.9f : 0.6f)
							&& b.min.y + thing.Moved.y * k < me.y + 2.3f && b.max.y + thing.Moved.y * k > me.y && gap > -b.size.z - 1.2f && gap < 0.3f;
					};
					// Blocked: he cannot get to x without meeting something; danger: what is in his
					// way there further on.
					Func<float, bool> blocked = x => {
						for (int k = 1; k <= Mathf.Abs(x - me.x) / 0.5f + 4; k++)
							foreach (Thing thing in things)
								if (meets(thing, x, k)) return true;
						return false;
					};
					Func<float, float> danger = x => {
						float d = 0;
						for (int k = 5; k <= 28; k++)
							foreach (Thing thing in things)
								if (meets(thing, x, k)) d += 10f / k;
						return d;
					};
					List<float> places = new List<float>(Lanes);
					if (!float.IsNaN(aim)) places.Add(Mathf.Clamp(aim, -3.4f, 3.4f));
					if (!float.IsNaN(lastGoal)) places.Add(lastGoal);
					float goal = me.x, best = (blocked(me.x) ? 100 : 0) + danger(me.x) - 0.01f;
					foreach (float x in places)
					{
						// He keeps to where he was going unless somewhere else is clearly better.
						float score = (blocked(x) ? 100 : 0) + danger(x) + 0.1f * Mathf.Abs(x - me.x) - (x == aim ? 0.5f : 0) - (x == lastGoal ? 0.3f : 0);
						if (seekBonuses)
							foreach (Thing thing in things)
								if (thing.Bonus && Mathf.Abs(thing.Box.center.x - x) < 0.8f && me.z - thing.Box.center.z > 0 && me.z - thing.Box.center.z < 25) score -= 1f;
						if (score < best) { best = score; goal = x; }
					}
					lastGoal = goal;
					string t = "tilt " + Math.Round(Mathf.Clamp(2 * (me.x - goal), -1, 1), 1).ToString(CultureInfo.InvariantCulture);
					if (t != tilt) session.Run(tilt = t);
					// The gun fires from 0.4 to his right (the world's -x), 0.8 to 2 above the run.
					bool target = things.Exists(thing => thing.Shootable && me.z - 1 - thing.Box.max.z > 0 && me.z - 1 - thing.Box.max.z < 36
						&& Mathf.Abs(thing.Box.center.x - (me.x - 0.4f)) < thing.Box.extents.x + 0.45f && thing.Box.min.y < me.y + 2 && thing.Box.max.y > me.y + 0.8f);
					bool jump = blocked(goal) && things.Exists(thing => thing.Threat && Mathf.Abs(thing.Box.center.x - me.x) < thing.Box.extents.x + 0.5f
						&& thing.Box.max.y < me.y + 1.75f && me.z - 0.5f - thing.Box.max.z > 1.8f && me.z - 0.5f - thing.Box.max.z < 4);
					if (jump && Host.Find("buttonActionJump") != null) action = "tap buttonActionJump";
					else if (target && Host.Find("buttonActionShoot") != null) action = "tap buttonActionShoot";
				}
				session.Run(action);
			}
			return done();
		}

		// The ship core, once it has come.
		private static EnemyHandler Boss()
		{
			return Live<EnemyHandler>().Find(e => e.type == EnemyHandler.ALIEN_SHIP_CORE_BOSS && !e.isFree);
		}

		private static List<T> Live<T>() where T : Component
		{
			List<T> live = new List<T>();
			foreach (GameObject go in EngineHost.SceneObjects)
			{
				T script = go.GetComponent<T>();
				if (script != null && go.activeInHierarchy) live.Add(script);
			}
			return live;
		}
	}
}
