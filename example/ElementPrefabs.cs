using UnityEngine;

namespace Example
{
	// The obstacles (three boxes, four barriers) and the twelve bonuses of ElementsGenerator, with
	// the effects they leave. Each is a root and, below it, the object that holds the pooled script
	// with its renderer and collider (and, for the obstacles, a kinematic Rigidbody). The
	// obstacles are on ENEMY_02: touching one kills the player, the player's shots stop on them.
	public static class ElementPrefabs
	{
		// A box is 1.6 high: a jump (1.8) clears it, the player's shots (0.8 to 2.0 up) hit it.
		static readonly Vector3 BOX_SIZE = new Vector3(1.6f, 1.6f, 1.6f);
		// A barrier bar is 3 long, about a lane, and 0.4 thick.
		static readonly Vector3 BAR_SIZE = new Vector3(3f, 0.4f, 0.4f);
		// The bonuses float this high over the run, where the standing player takes them.
		const float BONUS_Y = 0.7f;

		public static void Fill(ElementsGenerator generator)
		{
			Transform explosionFX = ExplosionFX();
			Transform destroyBoxFX = EnemyPrefabs.Effect("destroyBoxFX");
			Transform destroyBarrierFX = EnemyPrefabs.Effect("destroyBarrierFX");
			Shader additiveMultiply = Shader.Find("Particles/~Additive-Multiply");

			ElementHandler element;
			generator.box01Prefab = Box("box01", ElementHandler.TYPE_BOX_01, out element);
			Effects(element, explosionFX, destroyBoxFX, destroyBarrierFX, additiveMultiply);
			generator.box02Prefab = Box("box02", ElementHandler.TYPE_BOX_02, out element);
			Effects(element, explosionFX, destroyBoxFX, destroyBarrierFX, additiveMultiply);
			generator.box03Prefab = Box("box03", ElementHandler.TYPE_BOX_03, out element);
			Effects(element, explosionFX, destroyBoxFX, destroyBarrierFX, additiveMultiply);
			generator.barrier01Prefab = Barrier("barrier01", ElementHandler.TYPE_BARRIER_01, out element);
			Effects(element, explosionFX, destroyBoxFX, destroyBarrierFX, additiveMultiply);
			generator.barrier02Prefab = Barrier("barrier02", ElementHandler.TYPE_BARRIER_02, out element);
			Effects(element, explosionFX, destroyBoxFX, destroyBarrierFX, additiveMultiply);
			generator.barrier03Prefab = Barrier("barrier03", ElementHandler.TYPE_BARRIER_03, out element);
			Effects(element, explosionFX, destroyBoxFX, destroyBarrierFX, additiveMultiply);
			generator.barrier04Prefab = SpinningBarrier(out element);
			Effects(element, explosionFX, destroyBoxFX, destroyBarrierFX, additiveMultiply);

			generator.bonusCoin01Prefab = Bonus("bonusCoin01", BonusHandler.TYPE_COIN_01, StageHandler.BONUS_COIN);
			generator.bonusCoin02Prefab = Bonus("bonusCoin02", BonusHandler.TYPE_COIN_02, StageHandler.BONUS_COIN);
			generator.bonusCoin03Prefab = Bonus("bonusCoin03", BonusHandler.TYPE_COIN_03, StageHandler.BONUS_COIN);
			generator.bonusCoin04Prefab = Bonus("bonusCoin04", BonusHandler.TYPE_COIN_04, StageHandler.BONUS_COIN);
			generator.bonusCoin05Prefab = Bonus("bonusCoin05", BonusHandler.TYPE_COIN_05, StageHandler.BONUS_COIN);
			generator.bonusStarPrefab = Bonus("bonusStar", BonusHandler.TYPE_STAR, StageHandler.BONUS_STAR);
			generator.bonusMagnetPrefab = Bonus("bonusMagnet", BonusHandler.TYPE_MAGNET, StageHandler.BONUS_MAGNET);
			generator.bonusGunPrefab = Bonus("bonusGun", BonusHandler.TYPE_WPN_GUN, StageHandler.BONUS_WEAPON);
			generator.bonusMachineGunPrefab = Bonus("bonusMachineGun", BonusHandler.TYPE_WPN_MACHINEGUN, StageHandler.BONUS_WEAPON);
			generator.bonusPlasmaGunPrefab = Bonus("bonusPlasmaGun", BonusHandler.TYPE_WPN_PLASMAGUN, StageHandler.BONUS_WEAPON);
			generator.bonusBazookaPrefab = Bonus("bonusBazooka", BonusHandler.TYPE_WPN_BAZOOKA, StageHandler.BONUS_WEAPON);
			generator.bonusFlameThrowerPrefab = Bonus("bonusFlameThrower", BonusHandler.TYPE_WPN_FLAMETHROWER, StageHandler.BONUS_WEAPON);
		}

		static void Effects(ElementHandler element, Transform explosionFX, Transform destroyBoxFX, Transform destroyBarrierFX, Shader additiveMultiply)
		{
			element.explosionFXPrefab = explosionFX;
			element.destroyBoxFXPrefab = destroyBoxFX;
			element.destroyBarrierFXPrefab = destroyBarrierFX;
			element.shaderAdditiveMultiply = additiveMultiply;
		}

		// The object holding ElementHandler: renderer, trigger collider, kinematic body.
		static ElementHandler Element(GameObject go, int type, Vector3 center, Vector3 size)
		{
			go.layer = StageHandler.ENEMY_02;
			Parts.AddMesh(go, center, size);
			Parts.Trigger(go, center, size);
			Parts.Body(go);
			ElementHandler element = go.AddComponent<ElementHandler>();
			element.type = type;
			return element;
		}

		static GameObject Shadow(string name, Transform parent, Vector3 localPosition, float width)
		{
			return Parts.Solid(name, parent, localPosition, Vector3.zero, new Vector3(width, 0.01f, width)).gameObject;
		}

		// A box is placed by moving its own object, so its shadow goes with it.
		static Transform Box(string name, int type, out ElementHandler element)
		{
			GameObject root = EngineHost.CreatePrefab(name);
			GameObject go = Build.Object("box", root.transform, Vector3.zero);
			element = Element(go, type, new Vector3(0, BOX_SIZE.y * 0.5f, 0), BOX_SIZE);
			element.shadowTransform = Shadow("shadow", go.transform, new Vector3(0, 0.01f, 0), 2f).transform;
			return root.transform;
		}

		// A barrier is placed by moving its parent, the root, whose height is the bar's:
		// barrier01 1 up (or 3, one in two), barrier02 2 up swinging 1.5 either way, barrier03 stood
		// upright (turned 90 about z) from 0 to 3, sliding sideways. The shadow hangs under the root
		// and ElementHandler lays it on the ground.
		static Transform Barrier(string name, int type, out ElementHandler element)
		{
			GameObject root = EngineHost.CreatePrefab(name);
			float y = type == ElementHandler.TYPE_BARRIER_01 ? 1f : type == ElementHandler.TYPE_BARRIER_02 ? 2f : 1.5f;
			root.transform.position = new Vector3(0, y, 0);
			GameObject go = Build.Object("barrier", root.transform, Vector3.zero);
			element = Element(go, type, Vector3.zero, BAR_SIZE);
			if (type != ElementHandler.TYPE_BARRIER_03)
				element.shadowTransform = Shadow("shadow", root.transform, new Vector3(0, 0.01f - y, 0), BAR_SIZE.x).transform;
			return root.transform;
		}

		// barrier04 spins about z: the root is placed 2 up, its child (the parent of the bar) turns,
		// and the shadow's two ends follow the bar's ends on the ground.
		static Transform SpinningBarrier(out ElementHandler element)
		{
			GameObject root = EngineHost.CreatePrefab("barrier04");
			root.transform.position = new Vector3(0, 2, 0);
			GameObject spinner = Build.Object("spinner", root.transform, Vector3.zero);
			GameObject go = Build.Object("barrier", spinner.transform, Vector3.zero);
			element = Element(go, ElementHandler.TYPE_BARRIER_04, Vector3.zero, new Vector3(3.86f, 0.4f, 0.4f));
			GameObject shadow = Build.Object("shadow", root.transform, new Vector3(0, -1.99f, 0));
			Shadow("shadowEnd1", shadow.transform, new Vector3(1.93f, 0, 0), 0.6f);
			Shadow("shadowEnd2", shadow.transform, new Vector3(-1.93f, 0, 0), 0.6f);
			element.shadowTransform = shadow.transform;
			return root.transform;
		}

		// The explosive box's blast: ExplosionFXHandler grows its unit box to 8 across on the
		// EXPLOSION layer and puts it away when it is over.
		static Transform ExplosionFX()
		{
			GameObject root = EngineHost.CreatePrefab("explosionFX");
			root.layer = StageHandler.EXPLOSION;
			Parts.AddMesh(root, Vector3.zero, Vector3.one).sharedMaterial = new Material(Shader.Find("Particles/Additive"));
			Parts.Trigger(root, Vector3.zero, Vector3.one);
			ExplosionFXHandler blast = root.AddComponent<ExplosionFXHandler>();
			blast.maxSize = 8;
			blast.scaleSpeed = 16;
			return root.transform;
		}

		// A bonus: BonusHandler on the child with its renderer and trigger, on the layer the
		// player and the generator tell the bonuses apart by.
		static Transform Bonus(string name, int type, int layer)
		{
			GameObject root = EngineHost.CreatePrefab(name);
			root.transform.position = new Vector3(0, BONUS_Y, 0);
			GameObject go = Build.Object("bonus", root.transform, Vector3.zero);
			go.layer = layer;
			Parts.AddMesh(go, Vector3.zero, new Vector3(0.8f, 0.8f, 0.2f));
			Parts.Trigger(go, Vector3.zero, Vector3.one);
			go.AddComponent<BonusHandler>().type = type;
			return root.transform;
		}
	}
}
