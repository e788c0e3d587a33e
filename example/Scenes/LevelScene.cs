using UnityEngine;
using State = UnityEngine.RuntimeAnimatorController.State;

/// <summary>
/// The gameplay levels of the catalogue: LevelManager, the player at x=0 on the floor (y=0), a room
/// with floor, walls and ceiling, an exit gate to the right, the camera with its bounds, and the
/// level's puzzle objects between them. The "_m" levels are a low corridor whose mirror player
/// hangs from the ceiling and walks towards the player; they also hold a mind image.
/// </summary>
public static class LevelScene
{
	const float left = -11f, right = 21f, height = 6f, corridor = 2.4f;
	static readonly Vector2 playerSize = new Vector2(0.8f, 1.2f);

	public static void Build(string name)
	{
		bool mirror = name.EndsWith("_m");
		float top = mirror ? corridor : height;
		LevelManager manager = new GameObject("LevelManager").AddComponent<LevelManager>();
		MainPlayer player = Player<MainPlayer>("MainPlayer", new Vector2(0f, playerSize.y * 0.5f), 0f);
		player.transform.Find("Visuals").gameObject.AddComponent<AudioListener>();
		player.gameObject.AddComponent<PlayerDestroyBackground>();
		Camera camera = MainCamera(player.gameObject, top);
		if (mirror)
		{
			MirrorPlayer mirrorPlayer = Player<MirrorPlayer>("MirrorPlayer", new Vector2(10f, top - playerSize.y * 0.5f), 180f);
			mirrorPlayer.gravityHorizontal = mirrorPlayer.gravityVertical = GlobalEnums.GravityMode.Inverted;
			StoryScenes.AddMindImage(new Vector3(3f, top * 0.5f, 0f), System.Array.IndexOf(new[] { "L_denial_02_m", "L_anger_02_m", "L_bargaining_02_m" }, name));
		}
		switch (name)
		{
			case "L_denial_01":
				// Walk left into the spikes, or right over the plate that holds the door open.
				Room(top, 5.7f, 6.3f);
				Spikes(new Vector2(-6f, 0.25f), new Vector2(1f, 0.5f));
				Plate(3f, Door(6f).gameObject, false);
				Exit<ExitGate>(9f, player);
				manager.shatterObjects.Add(Background());
				break;
			case "L_denial_02_m":
				// A platform ferries the player over a pit of spikes.
				Room(top, 3f, 6f);
				Pit(3f, 6f);
				AutomatedPlatform ferry = Body(Solid("AutomatedPlatform", new Vector2(3.75f, -0.25f), new Vector2(1.5f, 0.5f)), true).AddComponent<AutomatedPlatform>();
				Trigger(ferry.gameObject, new Vector2(1.5f, 0.9f), new Vector2(0f, 0.2f));
				Child(ferry.gameObject, "dyn_wheel");
				ferry.startPosition = new Vector2(3.75f, -0.25f);
				ferry.endPosition = new Vector2(5.25f, -0.25f);
				ferry.duration = 2f;
				Exit<ExitGate>(14f, player);
				break;
			case "L_anger_01":
				// Left: a zone of upward gravity; a plate on its ceiling turns it off for good, over spikes.
				// Right: a plate drops a new box in place of the one lying below the spawner; an anger
				// spot pulses over the backdrop.
				Room(top);
				Button off = Plate(-8f, GravityZone(new Vector2(-8f, height * 0.5f), new Vector2(6f, height)), true);
				off.transform.position = new Vector3(-8f, height, 0f);
				off.transform.eulerAngles = new Vector3(0f, 0f, 180f);
				Spikes(new Vector2(-10.5f, 0.25f), new Vector2(1f, 0.5f));
				BoxSpawner spawner = new GameObject("BoxSpawner").AddComponent<BoxSpawner>();
				spawner.transform.position = new Vector3(5f, 3f, 0f);
				spawner.templateBox = Box(spawner.transform.position);
				spawner.existingBox = Box(new Vector3(5f, 0.5f, 0f));
				spawner.existingBox.gameObject.SetActive(true);
				camera.GetComponent<CameraController>().autoTrackedObjects.Add(spawner.gameObject);
				Plate(2f, spawner.gameObject, false);
				AngerSpot(new Vector2(6f, 4f));
				Exit<ExitGate>(9f, player);
				manager.shatterObjects.Add(Background());
				break;
			case "L_anger_02_m":
				// The plate raises a hidden bridge over a pit; a platform below moves against each step;
				// spikes lie to the left.
				Room(top, 4f, 5f);
				Pit(4f, 5f);
				Spikes(new Vector2(-8f, 0.25f), new Vector2(1f, 0.5f));
				GameObject bridge = Solid("HiddenPlatform", new Vector2(4.5f, -0.25f), new Vector2(1f, 0.5f));
				Animator(bridge, Loop("Shown"), Loop("Hidden"), Once("Spawn", 0.5f, "Shown"), Once("Despawn", 0.5f, "Hidden"));
				bridge.AddComponent<HiddenPlatform>().startHidden = true;
				Plate(2f, bridge, true);
				GameObject moving = Body(Solid("MovingPlatform", new Vector2(0f, -4f), new Vector2(2f, 0.5f), "Solid Objects"), true);
				AudioSource whirr = moving.AddComponent<AudioSource>();
				whirr.clip = AudioResources.Clip("platform-move", 1f);
				whirr.playOnAwake = false;
				moving.AddComponent<MovingPlatform>();
				Exit<ExitGate>(14f, player);
				break;
			case "L_bargaining_01":
				// A black wall comes from the left; a gate carries the player on; a block hangs from the ceiling.
				Room(top);
				BlackWall wall = new GameObject("BlackWall").AddComponent<BlackWall>();
				wall.gameObject.AddComponent<MeshRenderer>();
				AudioSource hum = wall.gameObject.AddComponent<AudioSource>();
				hum.clip = AudioResources.Clip("blackwall-loop", 4f);
				hum.loop = true;
				wall.transform.position = new Vector3(-12f, height * 0.5f, 0f);
				wall.player = player;
				wall.maxVolume = 1f;
				ExitGateAcceptanceAlternative gate = Exit<ExitGateAcceptanceAlternative>(4f, player);
				gate.mainCamera = camera;
				gate.gameObject.AddComponent<AchievementAcceptanceLoops>();
				gate.teleportPos = StoryScenes.Marker("TeleportPosition", new Vector3(7f, playerSize.y * 0.5f, 0f));
				gate.nextCameraPos = new Vector2(7f, height * 0.5f);
				GameObject block = Body(Solid("BigBlockElevator", new Vector2(15f, height - 1f), new Vector2(2f, 2f), "Solid Objects"), false);
				PhysicsSimulatedObject body = block.AddComponent<PhysicsSimulatedObject>();
				body.gravityHorizontal = body.gravityVertical = GlobalEnums.GravityMode.Inverted;
				block.GetComponent<Rigidbody2D>().mass = 10f;
				block.AddComponent<BigBlockElevator>();
				Exit<ExitGate>(11f, player);
				break;
			case "L_bargaining_02_m":
				// Only inside the lights is the player safe.
				Room(top);
				new GameObject("PlayerDepression").AddComponent<PlayerDepression>();
				for (int i = 0; i < 3; i++)
				{
					GameObject light = new GameObject("DepressionLight");
					light.transform.position = new Vector3(i * 5f, top * 0.5f, 0f);
					light.AddComponent<MeshRenderer>();
					Light2D light2D = light.AddComponent<Light2D>();
					light2D.lightRange = 8f;
					light2D.castShadow = i == 0;
					light.AddComponent<DepressionLight>();
				}
				Exit<ExitGate>(14f, player);
				break;
		}
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	internal static GameObject Solid(string name, Vector2 center, Vector2 size, string layer = "Static Level")
	{
		GameObject go = new GameObject(name);
		go.transform.position = center;
		go.layer = LayerMask.NameToLayer(layer);
		go.AddComponent<BoxCollider2D>().size = size;
		return go;
	}

	static void Trigger(GameObject go, Vector2 size, Vector2 offset)
	{
		BoxCollider2D trigger = go.AddComponent<BoxCollider2D>();
		trigger.size = size;
		trigger.offset = offset;
		trigger.isTrigger = true;
	}

	// A body moved by the game's code, never by the engine's gravity.
	static GameObject Body(GameObject go, bool kinematic)
	{
		Rigidbody2D body = go.GetComponent<Rigidbody2D>() ?? go.AddComponent<Rigidbody2D>();
		body.gravityScale = 0f;
		body.isKinematic = kinematic;
		body.freezeRotation = true;
		return go;
	}

	static T Player<T>(string name, Vector2 position, float angle) where T : Player
	{
		GameObject go = Solid(name, position, playerSize, "Player");
		go.transform.eulerAngles = new Vector3(0f, 0f, angle);
		T player = go.AddComponent<T>();
		Body(go, false);
		Animator(Child(go, "Visuals"), Loop("Idle"));
		return player;
	}

	// Floor with gaps (pairs of x), ceiling and walls; the floor's top is y=0.
	static void Room(float top, params float[] gaps)
	{
		float from = left;
		for (int i = 0; i <= gaps.Length; i += 2)
		{
			float to = i < gaps.Length ? gaps[i] : right;
			Solid("Floor", new Vector2((from + to) * 0.5f, -0.5f), new Vector2(to - from, 1f));
			from = i + 1 < gaps.Length ? gaps[i + 1] : right;
		}
		Solid("Ceiling", new Vector2((left + right) * 0.5f, top + 0.5f), new Vector2(right - left, 1f));
		Solid("WallLeft", new Vector2(left - 0.5f, top * 0.5f), new Vector2(1f, top + 2f));
		Solid("WallRight", new Vector2(right + 0.5f, top * 0.5f), new Vector2(1f, top + 2f));
	}

	static void Spikes(Vector2 center, Vector2 size)
	{
		GameObject spikes = new GameObject("dyn_spikes");
		spikes.tag = "DeathTrigger";
		spikes.transform.position = center;
		Trigger(spikes, size, Vector2.zero);
	}

	static void Pit(float from, float to)
	{
		Spikes(new Vector2((from + to) * 0.5f, -2.5f), new Vector2(to - from, 1f));
		Solid("PitBottom", new Vector2((from + to) * 0.5f, -3.5f), new Vector2(to - from, 1f));
	}

	static Camera MainCamera(GameObject player, float top)
	{
		GameObject bounds = Solid("CameraBounds", new Vector2((left + right) * 0.5f, top * 0.5f), new Vector2(right - left + 2f, top + 2f), "Default");
		GameObject go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0f, top * 0.5f, -20f);
		Camera camera = go.AddComponent<Camera>();
		go.AddComponent<Lighting2DApplyLightingToCamera>();
		CameraController controller = go.AddComponent<CameraController>();
		controller.cameraBounds = bounds.GetComponent<BoxCollider2D>();
		controller.mainTarget = player;
		return camera;
	}

	static T Exit<T>(float x, Player player) where T : ExitGate
	{
		GameObject go = new GameObject("ExitGate");
		go.transform.position = new Vector3(x, 1f, 0f);
		Trigger(go, new Vector2(1f, 2f), Vector2.zero);
		T gate = go.AddComponent<T>();
		gate.activate = ExitGate.ActivationType.Touch;
		gate.player = player.gameObject;
		return gate;
	}

	// A pressure plate lying on the floor at x.
	static Button Plate(float x, GameObject target, bool once)
	{
		GameObject go = new GameObject("Button");
		go.transform.position = new Vector3(x, 0f, 0f);
		Trigger(go, new Vector2(1.2f, 0.4f), new Vector2(0f, 0.2f));
		Child(go, "trigger").transform.localPosition = new Vector3(0f, 0.55f, 0f);
		Child(go, "dyn_buttonLight");
		Button button = go.AddComponent<Button>();
		button.triggeredObject = target;
		button.triggerOnce = once;
		return button;
	}

	// A gate standing in a gap of the floor, sliding down into it when open.
	static Door Door(float x)
	{
		GameObject go = new GameObject("Door");
		go.transform.position = new Vector3(x, 0.5f, 0f);
		go.transform.eulerAngles = new Vector3(0f, 0f, 90f);
		Body(Solid("gate", Vector2.zero, new Vector2(3f, 0.5f), "Solid Objects"), true).transform.SetParent(go.transform, false);
		Child(go, "gear_left");
		Child(go, "gear_right");
		go.AddComponent<ParticleSystem>().playOnAwake = false;
		go.AddComponent<Animator>();
		go.AddComponent<AudioSource>().playOnAwake = false;
		Door door = go.AddComponent<Door>();
		door.waitClose = 3f;
		// The gap in the floor fits the gate only at its own thickness.
		door.dynamicCollider = false;
		return door;
	}

	static FaceBox Box(Vector3 position)
	{
		GameObject go = Solid("FaceBox", position, Vector2.one, "Solid Objects");
		go.SetActive(false);
		State idle = Loop("Idle");
		idle.on["Reset"] = "Idle";
		RuntimeAnimatorController controller = Animator(go, idle, Once("Spawn", 0.5f, "Idle", "OnFinishRespawn"),
			Once("Killed", 0.5f, "Gone", "OnFinishKilled"), Loop("Gone"), Loop("Stuck")).runtimeAnimatorController;
		controller.anyState["Stuck"] = "Stuck";
		controller.anyState["Reset"] = "Idle";
		FaceBox box = go.AddComponent<FaceBox>();
		Body(go, false);
		return box;
	}

	static GameObject GravityZone(Vector2 center, Vector2 size)
	{
		GameObject go = new GameObject("GravityZone");
		go.transform.position = center;
		Trigger(go, size, Vector2.zero);
		foreach (string part in new[] { "Base", "Lines", "Background" })
		{
			Child(go, part);
		}
		Child(go, "Particles").AddComponent<ParticleSystem>();
		go.AddComponent<GravityZone>().fixedGravityDirection = GlobalEnums.GravityDirection.Up;
		return go;
	}

	static void AngerSpot(Vector2 center)
	{
		GameObject go = Body(new GameObject("LocalAngerSpot"), true);
		go.transform.position = center;
		go.AddComponent<CircleCollider2D>();
		Child(go, "Visuals_Radius").AddComponent<MeshRenderer>();
		LocalAngerSpot spot = go.AddComponent<LocalAngerSpot>();
		spot.minRadius = 1.5f;
		spot.maxRadius = 3f;
		spot.pulsateCycleDuration = 4f;
	}

	// The level's backdrop, which the player's death cracks (PlayerDestroyBackground) and the level's shatter takes.
	static GameObject Background()
	{
		GameObject go = new GameObject("SM_env_plane");
		go.transform.position = new Vector3((left + right) * 0.5f, height * 0.5f, 1f);
		go.AddComponent<MeshFilter>().sharedMesh = MeshFactory.CreatePlane(right - left, height + 2f, 1, 1);
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("InBetween/LevelBackground"));
		go.AddComponent<BackgroundPlane>();
		return go;
	}

	static State Loop(string name)
	{
		return new State { name = name, loop = true };
	}

	static State Once(string name, float length, string next, params string[] events)
	{
		State state = new State { name = name, length = length, next = next };
		state.events.AddRange(events);
		return state;
	}

	// The first state is where each run starts; a trigger named as a state leads there from any other.
	static Animator Animator(GameObject go, params State[] states)
	{
		RuntimeAnimatorController controller = new RuntimeAnimatorController();
		controller.states.AddRange(states);
		foreach (State state in states)
		{
			if (!state.loop)
			{
				controller.anyState[state.name] = state.name;
			}
		}
		Animator animator = go.AddComponent<Animator>();
		animator.runtimeAnimatorController = controller;
		return animator;
	}
}
