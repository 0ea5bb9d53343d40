using UnityEngine;

namespace Example
{
	// The play side of scene 1: the stage object (StageHandler with ElementsGenerator, both
	// disabled until a run starts), what outlives a run beside it (LevelsConfigurator, ScoreHandler,
	// the start notice, the lights, the skies, the lightmaps, StreetPlane) and every prefab the
	// stage instantiates. The player runs towards -z, so the blocks are turned 180 degrees about y
	// and reach from their origin along their own +z by their length.
	public static class StageScene
	{
		// The heights the player runs at: the street, and the ship level that a gallery climbs to.
		public const float STREET_Y = 0f;
		public const float SHIP_Y = 9.65f;

		public static StageHandler Build(Camera camera)
		{
			Transform cameraTransform = camera.transform;

			// Outside the stage: StageHandler.ClearFinal destroys every descendant of the stage.
			GameObject levelConfigObject = Example.Build.Object("levelConfig", null, Vector3.zero);
			LevelsConfigurator levelConfig = levelConfigObject.AddComponent<LevelsConfigurator>();
			levelConfig.enabled = false;

			GameObject scoreObject = Example.Build.Object("score", null, Vector3.zero);
			ScoreHandler score = scoreObject.AddComponent<ScoreHandler>();
			// The in-game coin count is LoopHandler's textCoinsCount under the camera; when the UI
			// is built after the stage, its builder sets this field.
			Transform coinsText = Parts.FindDescendant(cameraTransform, "textCoinsCount");
			if (coinsText != null) score.textCoinsCount = coinsText.GetComponent<TextMesh>();

			TextMesh startGameText = Example.Build.Text("startGameText", cameraTransform, new Vector3(0, 0.8f, 5), "");
			Simple2TextHandler startGameTextScript = startGameText.gameObject.AddComponent<Simple2TextHandler>();

			GameObject dayLight = Light("dayLight", new Color(1f, 0.96f, 0.9f, 1f));
			GameObject sunsetLight = Light("sunsetLight", new Color(1f, 0.6f, 0.45f, 1f));
			GameObject nightLight = Light("nightLight", new Color(0.45f, 0.55f, 1f, 1f));

			// The sky domes go with the camera.
			Transform skyDay = Sky("skyDay", cameraTransform);
			Transform skySunset = Sky("skySunset", cameraTransform);
			Transform skyNight = Sky("skyNight", cameraTransform);

			// PlayerHandler finds it by name and sets its height under the floor the player runs on.
			GameObject streetPlane = Example.Build.Object("StreetPlane", null, new Vector3(0, -3.5f, 0));
			streetPlane.layer = StageHandler.STREET_PLANE;

			GameObject stageObject = Example.Build.Object("stage", null, Vector3.zero);
			StageHandler stage = stageObject.AddComponent<StageHandler>();
			ElementsGenerator generator = stageObject.AddComponent<ElementsGenerator>();
			stage.enabled = false;
			generator.enabled = false;

			stage.startGameTextScript = startGameTextScript;
			stage.levelConfigScript = levelConfig;
			stage.generatorScript = generator;
			stage.scoreScript = score;
			stage.dayLight = dayLight;
			stage.sunsetLight = sunsetLight;
			stage.nightLight = nightLight;
			stage.skyDayTransform = skyDay;
			stage.skySunsetTransform = skySunset;
			stage.skyNightTransform = skyNight;
			stage.dayTimeLightmap = Lightmap("dayTimeLightmap");
			stage.sunsetTimeLightmap = Lightmap("sunsetTimeLightmap");
			stage.nightTimeLightmap = Lightmap("nightTimeLightmap");
			stage.metroLightmap = Lightmap("metroLightmap");

			stage.playerPrefab = PlayerPrefab.Create();

			stage.blockCityRoadPrefab = CityRoad();
			stage.blockCityCrossPrefab = CityCross();
			stage.blockMetroUndergroundPrefab = MetroUnderground();
			stage.blockMetroPassageEnterPrefab = MetroPassage("blockMetroPassageEnter", StageHandler.METRO_PASSAGE_ENTER);
			stage.blockMetroPassageExitPrefab = MetroPassage("blockMetroPassageExit", StageHandler.METRO_PASSAGE_EXIT);

			EnemyPrefabs.Fill(generator);
			ElementPrefabs.Fill(generator);

			return stage;
		}

		static GameObject Light(string name, Color color)
		{
			GameObject go = Example.Build.Object(name, null, new Vector3(0, 50, 0));
			go.transform.localEulerAngles = new Vector3(50, 150, 0);
			Light light = go.AddComponent<Light>();
			light.type = LightType.Directional;
			light.color = color;
			go.SetActive(false);
			return go;
		}

		static Transform Sky(string name, Transform cameraTransform)
		{
			MeshRenderer sky = Parts.Solid(name, cameraTransform, Vector3.zero, Vector3.zero, new Vector3(1500, 600, 1500));
			sky.gameObject.SetActive(false);
			return sky.transform;
		}

		static Texture2D Lightmap(string name)
		{
			Texture2D texture = new Texture2D(1, 1);
			texture.name = name;
			return texture;
		}

		// ---- blocks ----

		// A block: BlockHandler and the floor's renderer on the root (tagged env_basic, so distance
		// never hides it), saved turned as the upward run places it.
		static GameObject Block(string name, int blockType, float length, Vector3 size, float yCenter)
		{
			GameObject root = EngineHost.CreatePrefab(name);
			root.transform.position = Vector3.zero;
			root.transform.localEulerAngles = new Vector3(0, 180, 0);
			root.tag = StageHandler.ENV_BASIC;
			Parts.AddMesh(root, new Vector3(0, yCenter, length * 0.5f), new Vector3(size.x, size.y, length));
			BlockHandler block = root.AddComponent<BlockHandler>();
			block.blockType = blockType;
			return root;
		}

		// A street lamp (light_object) with its glow (light_fx), and a facade: the block details
		// that BlockHandler shows near the player.
		static void Details(Transform block, float length)
		{
			MeshRenderer lamp = Parts.Solid("lamp", block, new Vector3(-5.5f, 0, length * 0.5f), new Vector3(0, 2.5f, 0), new Vector3(0.3f, 5, 0.3f));
			lamp.gameObject.tag = StageHandler.LIGHT_OBJECT;
			MeshRenderer glow = Parts.Solid("lampFx", lamp.transform, new Vector3(0, 5, 0), Vector3.zero, new Vector3(1, 1, 1));
			glow.gameObject.tag = StageHandler.LIGHT_FX;
			Parts.Solid("facade", block, new Vector3(9, 0, length * 0.5f), new Vector3(0, 6, 0), new Vector3(2, 12, length));
		}

		static Transform CityRoad()
		{
			GameObject root = Block("blockCityRoad", StageHandler.CITY_ROAD, StageHandler.DEFAULT_BLOCK_LENGTH, new Vector3(20, 0.2f, 0), -0.1f);
			Details(root.transform, StageHandler.DEFAULT_BLOCK_LENGTH);
			return root.transform;
		}

		// A crossing: the side street that BlockedEnv closes, and the level change across it
		// (generation stops at its start, and starts again a level up at its end).
		static Transform CityCross()
		{
			float length = StageHandler.CROSS_BLOCK_LENGTH;
			GameObject root = Block("blockCityCross", StageHandler.CITY_CROSS, length, new Vector3(60, 0.2f, 0), -0.1f);
			GameObject blocked = Parts.Solid("blockedEnv", root.transform, new Vector3(16, 0, length * 0.5f), new Vector3(0, 2, 0), new Vector3(1, 4, 12)).gameObject;
			blocked.AddComponent<BlockedEnv>();
			Parts.Gate("stopGen", root.transform, new Vector3(0, STREET_Y, 1), StageHandler.STOP_GEN, null);
			Parts.Gate("startGen", root.transform, new Vector3(0, STREET_Y, length - 1), StageHandler.START_GEN, null);
			return root.transform;
		}

		static Transform MetroUnderground()
		{
			GameObject root = Block("blockMetroUnderground", StageHandler.METRO_UNDERGROUND, StageHandler.DEFAULT_BLOCK_LENGTH, new Vector3(20, 12, 0), 5f);
			MeshRenderer lamp = Parts.Solid("lamp", root.transform, new Vector3(0, SHIP_Y + 6, 50), Vector3.zero, new Vector3(1, 0.3f, 1));
			lamp.gameObject.tag = StageHandler.LIGHT_OBJECT;
			MeshRenderer glow = Parts.Solid("lampFx", lamp.transform, new Vector3(0, -0.5f, 0), Vector3.zero, new Vector3(2, 0.2f, 2));
			glow.gameObject.tag = StageHandler.LIGHT_FX;
			return root.transform;
		}

		// Generation stops this far before a passage's door. The generator places the elements one
		// generation distance ahead of the player (the big aliens up to 5 further, 0.6 deep), and
		// the player meets the gate 1.5 before its middle; so the last ones land before the door,
		// none in the passage, where the player is steered to its centre and cannot jump.
		const float STOP_GEN_BEFORE_DOOR = PlayerPrefab.GEN_POINT_DISTANCE + 6;

		// The passage into the ship (enter) and out of it (exit), PASSAGE_BLOCK_LENGTH long. The
		// entrance is placed turned 180 degrees and the exit not turned, so along the run the
		// entrance goes from its local z 0 to 25 and the exit from 25 to 0. Along the run, s metres
		// in: generation stopped (on the road before it), its door, the end of the stretch, the
		// gallery that climbs to the ship level (enter) or comes down from it (exit), the footsteps
		// of the new ground, and generation started again a level up at the new height.
		static Transform MetroPassage(string name, int blockType)
		{
			bool enter = blockType == StageHandler.METRO_PASSAGE_ENTER;
			float length = StageHandler.PASSAGE_BLOCK_LENGTH;
			GameObject root = Block(name, blockType, length, new Vector3(20, 12, 0), 5f);
			if (!enter) root.transform.localEulerAngles = Vector3.zero;
			Transform t = root.transform;
			// Local z of the point s metres along the run, and the local direction of the run.
			System.Func<float, float> z = s => enter ? s : length - s;
			float ahead = enter ? 1 : -1;

			Parts.Solid("ramp", t, new Vector3(0, 0, z(13)), new Vector3(0, SHIP_Y * 0.5f, 0), new Vector3(8, SHIP_Y, 20));

			// The door opens as the player reaches the passage.
			GameObject door = Parts.Gate(enter ? "doorEnter" : "doorExit", t, new Vector3(0, enter ? STREET_Y : SHIP_Y, z(0.5f)), StageHandler.OPEN_DOOR, enter ? StageHandler.DOOR_ENTER : StageHandler.DOOR_EXIT);
			door.AddComponent<Animation>();
			door.AddComponent<ObjectHandler>();
			Parts.Solid("door", door.transform, new Vector3(0, 0, 3 * ahead), new Vector3(0, 3, 0), new Vector3(8, 6, 0.3f));

			Parts.Gate("stopGen", t, new Vector3(0, enter ? STREET_Y : SHIP_Y, z(0.5f - STOP_GEN_BEFORE_DOOR)), StageHandler.STOP_GEN, null);
			Parts.Gate("endOfEnv", t, new Vector3(0, enter ? STREET_Y : SHIP_Y, z(1)), StageHandler.END_OF_ENV, null);
			Parts.Gate("nearGallery", t, new Vector3(0, enter ? STREET_Y : SHIP_Y, z(2)), StageHandler.NEAR_GALLERY, null);

			// PlayerHandler sets the player 13 back from the gallery's origin when it enters it, so
			// the origin is 13 ahead of the trigger's near side; the trigger is 20 long.
			GameObject gallery = Example.Build.Object("gallery", t, new Vector3(0, STREET_Y, z(16)));
			gallery.layer = StageHandler.GALLERY;
			Parts.Trigger(gallery, new Vector3(0, 10, -3 * ahead), new Vector3(20, 30, 20));

			Parts.Gate("changeFootstep", t, new Vector3(0, enter ? SHIP_Y : STREET_Y, z(20)), StageHandler.CHANGE_FOOTSTEP, enter ? StageHandler.SHIP_FOOTSTEP : StageHandler.JUNGLE_FOOTSTEP);

			// Its height is where the next level's elements are generated.
			Parts.Gate("startGen", t, new Vector3(0, enter ? SHIP_Y : STREET_Y, z(length - 0.5f)), StageHandler.START_GEN, null);
			return root.transform;
		}
	}

	// Small builders for the play side's placeholders.
	public static class Parts
	{
		// A mesh filter whose mesh has the given local bounds, and its renderer.
		public static MeshRenderer AddMesh(GameObject go, Vector3 center, Vector3 size)
		{
			MeshFilter filter = go.AddComponent<MeshFilter>();
			filter.sharedMesh = new Mesh();
			filter.sharedMesh.name = go.name;
			filter.sharedMesh.bounds = new Bounds(center, size);
			MeshRenderer renderer = go.AddComponent<MeshRenderer>();
			renderer.sharedMaterial = new Material(Shader.Find("Diffuse"));
			return renderer;
		}

		// A placeholder piece of art: an object with a mesh of the given bounds.
		public static MeshRenderer Solid(string name, Transform parent, Vector3 localPosition, Vector3 center, Vector3 size)
		{
			GameObject go = Example.Build.Object(name, parent, localPosition);
			return AddMesh(go, center, size);
		}

		// A see-through effect: its material has the _TintColor the effect scripts fade.
		public static MeshRenderer Effect(string name, Transform parent, Vector3 localPosition, Vector3 center, Vector3 size)
		{
			MeshRenderer renderer = Solid(name, parent, localPosition, center, size);
			renderer.sharedMaterial = new Material(Shader.Find("Particles/Additive"));
			renderer.sharedMaterial.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			return renderer;
		}

		public static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
		{
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.center = center;
			box.size = size;
			box.isTrigger = trigger;
			return box;
		}

		public static BoxCollider Trigger(GameObject go, Vector3 center, Vector3 size)
		{
			return Box(go, center, size, true);
		}

		public static SphereCollider Sphere(GameObject go, Vector3 center, float radius, bool trigger)
		{
			SphereCollider sphere = go.AddComponent<SphereCollider>();
			sphere.center = center;
			sphere.radius = radius;
			sphere.isTrigger = trigger;
			return sphere;
		}

		// A kinematic body without gravity, as the pooled elements wait.
		public static Rigidbody Body(GameObject go)
		{
			Rigidbody body = go.AddComponent<Rigidbody>();
			body.isKinematic = true;
			body.useGravity = false;
			return body;
		}

		public static ParticleSystem Particles(string name, Transform parent, Vector3 localPosition)
		{
			GameObject go = Example.Build.Object(name, parent, localPosition);
			return go.AddComponent<ParticleSystem>();
		}

		// A trigger across the whole road, thick enough that the fastest run cannot step over it in
		// one frame, and tall enough to meet the player on the street and on the ship level. Its
		// object stands at the given height: START_GEN generates the next elements there.
		public static GameObject Gate(string name, Transform block, Vector3 localPosition, int layer, string tag)
		{
			GameObject go = Example.Build.Object(name, block, localPosition);
			go.layer = layer;
			if (tag != null) go.tag = tag;
			Trigger(go, new Vector3(0, 10 - localPosition.y, 0), new Vector3(20, 30, 2));
			return go;
		}

		public static Transform FindDescendant(Transform parent, string name)
		{
			foreach (Transform child in parent) {
				if (child.name == name) return child;
				Transform found = FindDescendant(child, name);
				if (found != null) return found;
			}
			return null;
		}
	}
}
