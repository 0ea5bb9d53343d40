using UnityEngine;

namespace Example
{
	// The player prefab (PlayerHandler on its root), its five shot prefabs and its ragdoll. The
	// player faces -z, the way it runs: its local +z points ahead, local -x to the world's +x.
	public static class PlayerPrefab
	{
		// Where the generator places the elements: this far ahead of the player.
		public const float GEN_POINT_DISTANCE = 100f;

		public static Transform Create()
		{
			GameObject root = EngineHost.CreatePrefab("player");
			Transform t = root.transform;
			t.position = Vector3.zero;
			t.localEulerAngles = new Vector3(0, 180, 0);
			root.layer = StageHandler.PLAYER;

			// The body: standing it reaches 2.2 up, so a jump (1.8) clears boxes and low barriers
			// and it runs under the high ones. The robot's box is larger and starts disabled.
			BoxCollider playerBox = Parts.Trigger(root, new Vector3(0, 1.1f, 0), new Vector3(1, 2.2f, 1));
			BoxCollider exoskeletonBox = Parts.Trigger(root, new Vector3(0, 1.75f, 0), new Vector3(2, 3.5f, 2));
			exoskeletonBox.enabled = false;
			// Its Rigidbody: the blocks' triggers have none, and Unity reports a trigger only where
			// one of the two has one.
			Parts.Body(root);
			// The run and jump clips of each weapon are named states of this Animation.
			root.AddComponent<Animation>();
			PlayerHandler player = root.AddComponent<PlayerHandler>();
			player.playerBoxCollider = playerBox;
			player.exoskeletonBoxCollider = exoskeletonBox;

			// The generator's point, found by its tag.
			GameObject genPoint = Build.Object("genPoint", t, new Vector3(0, 0, GEN_POINT_DISTANCE));
			genPoint.tag = StageHandler.GEN_OBJECT;

			MeshRenderer shadow = Parts.Solid("playerShadow", t, new Vector3(0, 0.05f, 0), Vector3.zero, new Vector3(1, 0.01f, 1));
			shadow.transform.localScale = new Vector3(1.2f, 1, 1.2f);
			player.playerShadowTransform = shadow.transform;

			player.playerSkinnedGO = Parts.Solid("playerSkinnedGO", t, Vector3.zero, new Vector3(0, 1, 0), new Vector3(0.8f, 2, 0.5f)).gameObject;
			player.armorGO = Inactive(Parts.Solid("armorGO", t, Vector3.zero, new Vector3(0, 1.2f, 0), new Vector3(1, 1, 0.7f)));
			GameObject exoskeleton = Inactive(Parts.Solid("exoskeletonGO", t, Vector3.zero, new Vector3(0, 1.75f, 0), new Vector3(2, 3.5f, 1.5f)));
			exoskeleton.AddComponent<Animation>();
			player.exoskeletonGO = exoskeleton;

			// The shield: its field on the INVINCIBILITY_FIELD layer kills what it touches. It has
			// a body of its own, as the flame and the megabomb below: a collider under the player's
			// Rigidbody would be part of the player's body, and what it touches would reach
			// PlayerHandler as if it touched the player.
			MeshRenderer shield = Parts.Effect("invincibilityGO", t, Vector3.zero, new Vector3(0, 1.1f, 0), new Vector3(3, 3, 3));
			shield.gameObject.layer = StageHandler.INVINCIBILITY_FIELD;
			Parts.Sphere(shield.gameObject, new Vector3(0, 1.1f, 0), 1.5f, true);
			Parts.Body(shield.gameObject);
			player.invincibilityGO = Inactive(shield);

			GameObject magnet = Build.Object("magnetGO1", t, Vector3.zero);
			player.magnetGO2 = Parts.Effect("magnetGO2", magnet.transform, new Vector3(0, 1.1f, 0), Vector3.zero, new Vector3(2.5f, 2.5f, 2.5f)).gameObject;
			magnet.SetActive(false);
			player.magnetGO1 = magnet;

			// The weapons in the hand, and the muzzle flashes in front of them.
			Vector3 hand = new Vector3(0.4f, 1.2f, 0.4f);
			player.gunGO = Inactive(Parts.Solid("gunGO", t, hand, Vector3.zero, new Vector3(0.1f, 0.2f, 0.4f)));
			player.machinegunGO = Inactive(Parts.Solid("machinegunGO", t, hand, Vector3.zero, new Vector3(0.15f, 0.25f, 0.8f)));
			player.plasmagunGO = Inactive(Parts.Solid("plasmagunGO", t, hand, Vector3.zero, new Vector3(0.2f, 0.25f, 0.9f)));
			player.bazookaGO = Inactive(Parts.Solid("bazookaGO", t, hand, Vector3.zero, new Vector3(0.3f, 0.3f, 1.4f)));
			MeshRenderer flamethrower = Parts.Solid("flamethrowerGO", t, hand, Vector3.zero, new Vector3(0.25f, 0.3f, 1f));
			MeshRenderer flame = Parts.Effect("flameGO", flamethrower.transform, new Vector3(0, 0, 0.6f), new Vector3(0, 0, 2.5f), new Vector3(1, 1, 5));
			flame.transform.localScale = Vector3.zero;
			player.flameGO = flame.gameObject;
			player.flamethrowerGO = Inactive(flamethrower);
			Vector3 muzzle = new Vector3(0.4f, 1.4f, 1f);
			player.fxGunMuzzleGO = Inactive(Parts.Effect("fxGunMuzzleGO", t, muzzle, Vector3.zero, new Vector3(0.4f, 0.4f, 0.4f)));
			player.fxMachinegunMuzzleGO = Inactive(Parts.Effect("fxMachinegunMuzzleGO", t, muzzle, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f)));
			player.fxPlasmagunMuzzleGO = Inactive(Parts.Effect("fxPlasmagunMuzzleGO", t, muzzle, Vector3.zero, new Vector3(0.6f, 0.6f, 0.6f)));
			player.bazookaShootTransform = Build.Object("bazookaShoot", t, new Vector3(0.4f, 1.4f, 1.2f)).transform;

			// The flame's damage: PlayerHandler sizes it along its local -z (10 long, 20 in boss
			// mode), so it is turned to face ahead of the player. Then it is moved, in place, onto
			// the flamethrower's model, so it is put away with the weapon.
			GameObject flameDamage = Build.Object("flamethrowerCollider", t, Vector3.zero);
			flameDamage.transform.localEulerAngles = new Vector3(0, 180, 0);
			flameDamage.transform.parent = flamethrower.transform;
			flameDamage.layer = StageHandler.PLAYER_SHOOT;
			flameDamage.tag = StageHandler.WPN_FLAMETHROWER;
			BoxCollider flameBox = Parts.Trigger(flameDamage, new Vector3(0, 1.4f, -5), new Vector3(2.5f, 1.5f, 10));
			Parts.Body(flameDamage);
			flameBox.enabled = false;
			player.flameCollider = flameBox;
			player.flamethrowerCollider = flameBox;

			player.exoskeletonParticle = Parts.Particles("exoskeletonParticle", t, new Vector3(0, 1.5f, 0));
			player.fxBonusParticles = Parts.Particles("fxBonusParticles", t, new Vector3(0, 1, 0));
			player.fxBonusParticles.enableEmission = false;
			player.fxBonusParticlesExo = Parts.Particles("fxBonusParticlesExo", t, new Vector3(0, 2, 0));
			player.fxBonusParticlesExo.enableEmission = false;

			// The megabomb's blast (PlayerHandler places it 16 ahead at floor height): a unit box
			// that ExplosionFXHandler grows to its maxSize, on the EXPLOSION layer.
			MeshRenderer megabomb = Parts.Effect("fxMegaBombHandler", t, new Vector3(0, 0, 16), Vector3.zero, Vector3.one);
			megabomb.gameObject.layer = StageHandler.EXPLOSION;
			Parts.Trigger(megabomb.gameObject, Vector3.zero, Vector3.one);
			Parts.Body(megabomb.gameObject);
			player.fxMegaBombHandler = megabomb.gameObject.AddComponent<ExplosionFXHandler>();
			megabomb.gameObject.SetActive(false);

			player.footstepASource = Build.Object("footstepASource", t, Vector3.zero).AddComponent<AudioSource>();
			player.footstepASource.loop = true;
			player.wpnASource = Build.Object("wpnASource", t, new Vector3(0, 1.4f, 0.5f)).AddComponent<AudioSource>();
			player.wpnASource.loop = true;

			player.ragdollPrefab = Ragdoll("playerRagdoll", RagdollHandler.TYPE_PLAYER, new Vector3(0.8f, 2, 0.5f));

			player.gunShootPrefab = Shot("gunShoot", ShootHandler.TYPE_GUN, StageHandler.WPN_GUN, 80);
			player.machinegunShootPrefab = Shot("machinegunShoot", ShootHandler.TYPE_MACHINEGUN, StageHandler.WPN_MACHINEGUN, 30);
			player.plasmagunShootPrefab = Shot("plasmagunShoot", ShootHandler.TYPE_PLASMAGUN, StageHandler.WPN_PLASMAGUN, 110);
			player.exoskeletonShootPrefab = Shot("exoskeletonShoot", ShootHandler.TYPE_EXOSKELETON, StageHandler.WPN_GUN, 120);
			player.bazookaShootPrefab = BazookaShot();
			return t;
		}

		static GameObject Inactive(Component part)
		{
			part.gameObject.SetActive(false);
			return part.gameObject;
		}

		// A shot: ShootHandler and its collider on the root, its sprite quad on a child that it
		// grows to scaleToReach (so the quad is 1 across at full size). The shots fly along the
		// root's -forward, ahead of the player, at up to 100 a second: the collider is 4 long so no
		// enemy is stepped over between two frames. It reaches 0.6 below and above the muzzle's 1.4.
		static Transform Shot(string name, int type, string tag, float scaleToReach)
		{
			GameObject root = EngineHost.CreatePrefab(name);
			root.layer = StageHandler.PLAYER_SHOOT;
			root.tag = tag;
			Parts.Trigger(root, Vector3.zero, new Vector3(0.6f, 1.2f, 4));
			float quad = 1f / scaleToReach;
			MeshRenderer child = Parts.Effect("child", root.transform, Vector3.zero, Vector3.zero, new Vector3(quad, quad, 0));
			ShootHandler shot = root.AddComponent<ShootHandler>();
			shot.type = type;
			shot.isFree = true;
			shot.objectMeshFilter = child.GetComponent<MeshFilter>();
			shot.childTransform = child.transform;
			root.SetActive(false);
			return root.transform;
		}

		// The rocket flies along its right hand side, so it is turned 90 degrees about y: its local
		// x is then the world's z. Its flare, its smoke (which leaves the rocket when fired), and its
		// explosion (inactive until the rocket hits, then a growing sphere on the EXPLOSION layer).
		static Transform BazookaShot()
		{
			GameObject root = EngineHost.CreatePrefab("bazookaShoot");
			root.transform.localEulerAngles = new Vector3(0, 90, 0);
			root.layer = StageHandler.PLAYER_SHOOT;
			root.tag = StageHandler.WPN_BAZOOKA;
			Parts.Trigger(root, Vector3.zero, new Vector3(4, 1.2f, 0.6f));
			MeshRenderer child = Parts.Solid("child", root.transform, Vector3.zero, Vector3.zero, new Vector3(1, 0.2f, 0.2f));
			MeshRenderer flare = Parts.Effect("bazookaFlare", root.transform, new Vector3(0.5f, 0, 0), Vector3.zero, new Vector3(1, 1, 1));

			MeshRenderer explosion = Parts.Effect("bazookaExplosion", root.transform, Vector3.zero, Vector3.zero, Vector3.one);
			explosion.gameObject.layer = StageHandler.EXPLOSION;
			Parts.Sphere(explosion.gameObject, Vector3.zero, 0.5f, true);
			BazookaExplosionHandler explosionScript = explosion.gameObject.AddComponent<BazookaExplosionHandler>();
			explosionScript.maxSize = 6;
			explosionScript.bazookaShootTransform = root.transform;
			explosion.gameObject.SetActive(false);

			GameObject smoke = Build.Object("bazookaSmoke", root.transform, Vector3.zero);
			BazookaSmokeHandler smokeScript = smoke.AddComponent<BazookaSmokeHandler>();
			smokeScript.bazookaShootTransform = root.transform;
			smokeScript.bazookaSmokeParticle = smoke.AddComponent<ParticleSystem>();
			smokeScript.bazookaSmokeParticle.enableEmission = false;

			ShootHandler shot = root.AddComponent<ShootHandler>();
			shot.type = ShootHandler.TYPE_BAZOOKA;
			shot.isFree = true;
			shot.objectMeshFilter = child.GetComponent<MeshFilter>();
			shot.childTransform = child.transform;
			shot.bazookaFlareTransform = flare.transform;
			shot.bazookaExplosionGO = explosion.gameObject;
			shot.bazookaExplosionScript = explosionScript;
			shot.bazookaSmokeScript = smokeScript;
			root.SetActive(false);
			return root.transform;
		}

		// A ragdoll: RagdollHandler on the root with its body's root rigidbody below, and a
		// renderer whose VisibilityHandler has it removed once it leaves the view.
		public static Transform Ragdoll(string name, int type, Vector3 size)
		{
			GameObject root = EngineHost.CreatePrefab(name);
			root.layer = StageHandler.RAGDOLL;
			Parts.AddMesh(root, new Vector3(0, size.y * 0.5f, 0), size);
			GameObject body = Build.Object("ragdollRoot", root.transform, new Vector3(0, size.y * 0.5f, 0));
			body.layer = StageHandler.RAGDOLL;
			RagdollHandler ragdoll = root.AddComponent<RagdollHandler>();
			ragdoll.type = type;
			ragdoll.ragdollRootRigidbody = body.AddComponent<Rigidbody>();
			root.AddComponent<VisibilityHandler>().ragdollScript = ragdoll;
			return root.transform;
		}
	}
}
