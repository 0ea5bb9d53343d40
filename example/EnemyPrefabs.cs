using UnityEngine;

namespace Example
{
	// The twelve aliens and the ship core boss of ElementsGenerator, with their shots, acid,
	// explosion, ragdolls and hit effect. Each alien prefab is a root that stays where it is made
	// and one child, the alien: EnemyHandler with its collider, Rigidbody, Animation and the
	// renderer whose VisibilityHandler returns it to its pool once it leaves the view. The aliens
	// face +z, towards the player, and walk that way.
	public static class EnemyPrefabs
	{
		// The alien's box: 1.1 high, so the player's shots (0.8 to 2.0 up) hit it, a jump clears
		// it, and the shot it fires at 1.32 up leaves it without touching it.
		static readonly Vector3 ALIEN_01_SIZE = new Vector3(0.8f, 1.1f, 0.6f);
		// The floating alien: its root is 2 under the ground so that, 3.5 above the root, it
		// floats at chest height. Its sphere is small enough that the shot it fires 0.5 ahead of
		// it does not start inside it.
		const float ALIEN_02_ROOT_Y = -2f;
		const float ALIEN_02_RADIUS = 0.4f;
		static readonly Vector3 ALIEN_03_SIZE = new Vector3(1.6f, 2.2f, 1.2f);
		// InitElement sets the box's height to 2 centred at 1.
		static readonly Vector3 ALIEN_04_SIZE = new Vector3(1f, 2f, 1f);

		public static void Fill(ElementsGenerator generator)
		{
			Transform killAlienFX = Effect("killAlienFX");
			Transform gunShoot = Shot("alienGunShoot", EnemyShootHandler.TYPE_GUN);
			Transform globeTargetedShoot = Shot("alienGlobeTargetedShoot", EnemyShootHandler.TYPE_GLOBE_TARGETED);
			Transform globeSeekerShoot = Shot("alienGlobeSeekerShoot", EnemyShootHandler.TYPE_GLOBE_SEEKER);
			Transform acid = Acid();
			Transform ragdoll01 = PlayerPrefab.Ragdoll("alien01Ragdoll", RagdollHandler.TYPE_ALIEN, new Vector3(0.8f, 1.1f, 0.6f));
			Transform ragdoll03 = PlayerPrefab.Ragdoll("alien03Ragdoll", RagdollHandler.TYPE_ALIEN, new Vector3(1.6f, 2.2f, 1.2f));

			string[] colors = { "Green", "Red", "Blue" };
			Transform[] aliens = new Transform[12];
			for (int type = EnemyHandler.ALIEN_01_GREEN; type <= EnemyHandler.ALIEN_04_BLUE; type++) {
				int family = type / 3 + 1;
				EnemyHandler alien;
				Transform root = Alien("alien0" + family + colors[type % 3], type, out alien);
				alien.killAlienFXPrefab = killAlienFX;
				alien.gunShootPrefab = gunShoot;
				alien.globeTargetedShootPrefab = globeTargetedShoot;
				alien.globeSeekerShootPrefab = globeSeekerShoot;
				alien.acidPrefab = acid;
				alien.ragdollPrefab = family == 3 ? ragdoll03 : ragdoll01;
				aliens[type] = root;
			}
			generator.alien01GreenPrefab = aliens[EnemyHandler.ALIEN_01_GREEN];
			generator.alien01RedPrefab = aliens[EnemyHandler.ALIEN_01_RED];
			generator.alien01BluePrefab = aliens[EnemyHandler.ALIEN_01_BLUE];
			generator.alien02GreenPrefab = aliens[EnemyHandler.ALIEN_02_GREEN];
			generator.alien02RedPrefab = aliens[EnemyHandler.ALIEN_02_RED];
			generator.alien02BluePrefab = aliens[EnemyHandler.ALIEN_02_BLUE];
			generator.alien03GreenPrefab = aliens[EnemyHandler.ALIEN_03_GREEN];
			generator.alien03RedPrefab = aliens[EnemyHandler.ALIEN_03_RED];
			generator.alien03BluePrefab = aliens[EnemyHandler.ALIEN_03_BLUE];
			generator.alien04GreenPrefab = aliens[EnemyHandler.ALIEN_04_GREEN];
			generator.alien04RedPrefab = aliens[EnemyHandler.ALIEN_04_RED];
			generator.alien04BluePrefab = aliens[EnemyHandler.ALIEN_04_BLUE];

			EnemyHandler boss;
			Transform bossRoot = Boss(out boss);
			boss.killAlienFXPrefab = killAlienFX;
			boss.ragdollPrefab = ragdoll03;
			boss.gunShootPrefab = gunShoot;
			boss.globeTargetedShootPrefab = globeTargetedShoot;
			boss.globeSeekerShootPrefab = globeSeekerShoot;
			boss.acidPrefab = acid;
			generator.alienShipCoreBossPrefab = bossRoot;
		}

		// The alien child holds the script, the collider, the body and the renderer; the parts that
		// must outlive its death (shadow, explosion) hang beside it under the root.
		static Transform Alien(string name, int type, out EnemyHandler alien)
		{
			bool family01 = type <= EnemyHandler.ALIEN_01_BLUE;
			bool family02 = type >= EnemyHandler.ALIEN_02_GREEN && type <= EnemyHandler.ALIEN_02_BLUE;
			bool family03 = type >= EnemyHandler.ALIEN_03_GREEN && type <= EnemyHandler.ALIEN_03_BLUE;

			GameObject root = EngineHost.CreatePrefab(name);
			root.transform.position = new Vector3(0, family02 ? ALIEN_02_ROOT_Y : 0, 0);
			GameObject go = Build.Object("alien", root.transform, Vector3.zero);
			go.layer = StageHandler.ENEMY_01;
			go.tag = StageHandler.ALIEN;

			if (family02) {
				Parts.Sphere(go, Vector3.zero, ALIEN_02_RADIUS, true);
				Parts.AddMesh(go, Vector3.zero, new Vector3(1, 0.8f, 1));
			} else {
				Vector3 size = family01 ? ALIEN_01_SIZE : family03 ? ALIEN_03_SIZE : ALIEN_04_SIZE;
				Parts.Box(go, new Vector3(0, size.y * 0.5f, 0), size, true);
				Parts.AddMesh(go, new Vector3(0, size.y * 0.5f, 0), size);
			}
			Parts.Body(go);
			go.AddComponent<Animation>();
			alien = go.AddComponent<EnemyHandler>();
			alien.type = type;
			alien.walkAnimationSpeed = 1;
			go.AddComponent<VisibilityHandler>().enemyScript = alien;

			if (family01)
				alien.fxGunMuzzleGO = Inactive(Parts.Effect("fxGunMuzzleGO", go.transform, new Vector3(0.2f, 1.32f, 0.4f), Vector3.zero, new Vector3(0.4f, 0.4f, 0.4f)));

			// The shadow of the floating and jumping aliens is laid on the ground under them by
			// EnemyHandler, so it hangs beside the alien; the others' goes with the alien.
			if (family02 || type == EnemyHandler.ALIEN_04_BLUE)
				alien.shadowTransform = Inactive(Shadow(root.transform).transform).transform;
			else if (!family01 && !family03)
				alien.shadowTransform = Shadow(go.transform).transform;

			if (type == EnemyHandler.ALIEN_02_RED) {
				BazookaExplosionHandler explosion = Explosion(root.transform);
				alien.explosionGO = explosion.gameObject;
				alien.explosionScript = explosion;
			}

			// Its beam sweeps 30 ahead once the shoot clip has played; it kills the player, and the
			// player's shots go through it (ENEMY_01 tagged wpn_gun, as the enemy shots). A body of
			// its own: what crosses the beam is not a hit on the alien.
			if (type == EnemyHandler.ALIEN_03_BLUE) {
				MeshRenderer beam = Parts.Effect("alienBeamGO", go.transform, new Vector3(0, 1.2f, 0.8f), new Vector3(0, 0, 15), new Vector3(0.4f, 0.4f, 30));
				EnemyPart(beam.gameObject);
				Parts.Trigger(beam.gameObject, new Vector3(0, 0, 15), new Vector3(0.4f, 0.4f, 30));
				Parts.Body(beam.gameObject);
				alien.alienBeamGO = Inactive(beam);
			}
			return root.transform;
		}

		// The ship core floats 17.75 up, above the ship level's run (9.65). Its nucleus hangs 6
		// under it at the end of arm2, where the player's shots (1.4 above the run) hit its sphere
		// collider (part of the core's Rigidbody, so the hits reach EnemyHandler); the box collider
		// is its body once it falls. The dodge and the escape raise arm2 90 degrees about x, which
		// swings the nucleus up to the core's height, out of the shots and of the player's way,
		// while the nucleus turns back by as much, so that it keeps facing the player. The beam
		// leaves the nucleus towards the player and is 25 long at full size.
		static Transform Boss(out EnemyHandler boss)
		{
			GameObject root = EngineHost.CreatePrefab("alienShipCoreBoss");
			GameObject go = Build.Object("alien", root.transform, Vector3.zero);
			go.layer = StageHandler.ENEMY_01;
			go.tag = StageHandler.ALIEN;
			Parts.Box(go, new Vector3(0, -2, 0), new Vector3(8, 8, 6), true);
			Parts.AddMesh(go, new Vector3(0, -4, 0), new Vector3(10, 14, 6));
			Parts.Body(go);
			boss = go.AddComponent<EnemyHandler>();
			boss.type = EnemyHandler.ALIEN_SHIP_CORE_BOSS;
			boss.walkAnimationSpeed = 1;
			go.AddComponent<VisibilityHandler>().enemyScript = boss;

			boss.arm2Transform = Parts.Solid("arm2", go.transform, Vector3.zero, new Vector3(0, -3, 0), new Vector3(1, 6, 1)).transform;
			MeshRenderer nucleus = Parts.Solid("coreNucleus", boss.arm2Transform, new Vector3(0, -6, 0), Vector3.zero, new Vector3(3, 3, 3));
			nucleus.gameObject.layer = StageHandler.ENEMY_01;
			nucleus.gameObject.tag = StageHandler.ALIEN;
			boss.nucleusSphereCollider = Parts.Sphere(nucleus.gameObject, Vector3.zero, 1.5f, true);
			nucleus.transform.localEulerAngles = new Vector3(90, 0, 0);
			boss.coreNucleusTransform = nucleus.transform;
			// Along the nucleus' -y, which faces the player while the nucleus is turned 90 about x.
			// A body of its own: what crosses the beam is not a hit on the core.
			MeshRenderer beam = Parts.Effect("alienBeamGO", nucleus.transform, Vector3.zero, new Vector3(0, -12.5f, 0), new Vector3(0.8f, 25, 0.8f));
			EnemyPart(beam.gameObject);
			Parts.Trigger(beam.gameObject, new Vector3(0, -12.5f, 0), new Vector3(0.8f, 25, 0.8f));
			Parts.Body(beam.gameObject);
			boss.alienBeamGO = Inactive(beam);
			boss.coreFlare = Inactive(Parts.Effect("coreFlare", nucleus.transform, Vector3.zero, Vector3.zero, new Vector3(3.5f, 3.5f, 3.5f))).transform;
			boss.coreDeathParticles = Parts.Particles("coreDeathParticles", go.transform, new Vector3(0, -6, 0));
			boss.shadowTransform = Inactive(Shadow(root.transform).transform).transform;
			return root.transform;
		}

		static GameObject Inactive(Component part)
		{
			part.gameObject.SetActive(false);
			return part.gameObject;
		}

		static GameObject Shadow(Transform parent)
		{
			MeshRenderer shadow = Parts.Solid("shadow", parent, Vector3.zero, Vector3.zero, new Vector3(1.2f, 0.01f, 1.2f));
			return shadow.gameObject;
		}

		// What the aliens shoot or leave kills the player (ENEMY_01, no ElementHandler); tagged
		// wpn_gun, it lets the player's shots through (ShootHandler.OnTriggerEnter).
		static void EnemyPart(GameObject go)
		{
			go.layer = StageHandler.ENEMY_01;
			go.tag = StageHandler.WPN_GUN;
		}

		// An alien's shot: saved inactive and free, a small sphere on the root, and the sprite quad
		// on the child that EnemyShootHandler grows to 200 (so it is 1 across).
		static Transform Shot(string name, int type)
		{
			GameObject root = EngineHost.CreatePrefab(name);
			EnemyPart(root);
			Parts.Sphere(root, Vector3.zero, 0.1f, true);
			Parts.AddMesh(root, Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f));
			MeshRenderer child = Parts.Effect("child", root.transform, Vector3.zero, Vector3.zero, new Vector3(0.005f, 0.005f, 0));
			EnemyShootHandler shot = root.AddComponent<EnemyShootHandler>();
			shot.type = type;
			shot.isFree = true;
			shot.objectMeshFilter = child.GetComponent<MeshFilter>();
			shot.childTransform = child.transform;
			root.SetActive(false);
			return root.transform;
		}

		// The acid pool the red runner leaves: AcidHandler grows its root to 200, so its collider
		// is then 2 across and 0.4 high (a jump clears it).
		static Transform Acid()
		{
			GameObject root = EngineHost.CreatePrefab("acid");
			EnemyPart(root);
			Parts.Trigger(root, new Vector3(0, 0.001f, 0), new Vector3(0.01f, 0.002f, 0.01f));
			Parts.AddMesh(root, Vector3.zero, new Vector3(0.01f, 0.0005f, 0.01f)).sharedMaterial = new Material(Shader.Find("Particles/Additive"));
			root.AddComponent<AcidHandler>();
			root.SetActive(false);
			return root.transform;
		}

		// The red floater's explosion: a sphere on the EXPLOSION layer that grows to 6 across, kept
		// inactive until the alien bursts; it then leaves the root for the stage while it grows.
		static BazookaExplosionHandler Explosion(Transform root)
		{
			MeshRenderer explosion = Parts.Effect("explosion", root, Vector3.zero, Vector3.zero, Vector3.one);
			explosion.gameObject.layer = StageHandler.EXPLOSION;
			Parts.Sphere(explosion.gameObject, Vector3.zero, 0.5f, true);
			BazookaExplosionHandler script = explosion.gameObject.AddComponent<BazookaExplosionHandler>();
			script.maxSize = 6;
			script.bazookaShootTransform = root;
			explosion.gameObject.SetActive(false);
			return script;
		}

		// A short-lived effect (the scripts destroy it after 3 s): its particles.
		public static Transform Effect(string name)
		{
			GameObject root = EngineHost.CreatePrefab(name);
			root.AddComponent<ParticleSystem>().Emit(10);
			return root.transform;
		}
	}
}
