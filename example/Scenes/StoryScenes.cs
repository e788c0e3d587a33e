using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using State = UnityEngine.RuntimeAnimatorController.State;

/// <summary>
/// The story scenes, with only the objects their scripts look up: the intro and the menu world
/// (L_denial_story_01), the demo's end (L_anger_story_01), the timelapse and the ending
/// (L_bargaining_story_ending); and the mind image that gameplay levels hold.
/// </summary>
public static class StoryScenes
{
	public static void Build(string name)
	{
		if(name == "L_denial_story_01")
			BuildIntro();
		else if(name == "L_anger_story_01")
			BuildDemoEnd();
		else if(name == "L_bargaining_story_ending")
			BuildEnding();
	}

	// The intro: a black wall shatters while four silhouettes flash, then the player in the
	// wheelchair walks right into the menu world, which shows once the wall is gone.
	static void BuildIntro()
	{
		StoryPlayer player = Player(new Vector3(-2f, 0f, 0f), "Idle", StoryPlayerGFX.GFXID.Denial, StoryPlayerGFX.GFXID.Anger, StoryPlayerGFX.GFXID.Bargaining, StoryPlayerGFX.GFXID.Depression);
		StoryCamera camera = Camera(player);
		Solid("Floor", new Vector3(10f, -1.5f, 0f), new Vector2(60f, 1f));
		Solid("WallLeft", new Vector3(-6f, 1f, 0f), new Vector2(1f, 6f));

		Beginning beginning = new GameObject("Beginning").AddComponent<Beginning>();
		beginning.blackWall = Quad("BlackWall", null, new Vector3(0f, 0f, -1f), 30f, 16f).transform;
		beginning.playerStartPosition = Marker("PlayerStartPosition", new Vector3(0f, 0.05f, 0f));
		beginning.shatterizerPosition = Marker("ShatterizerPosition", Vector3.zero);

		GameObject menuWorld = new GameObject("MenuWorld");
		beginning.enableObjects.Add(menuWorld);
		GameObject backdrop = Quad("IntroBackdrop", null, new Vector3(0f, 0f, 1f), 30f, 16f);
		beginning.disableObjects.Add(backdrop);

		// Touching the menu collider enters menu mode; the in-world menu leaves it.
		GameObject goToMenu = Solid("GoToMenu", new Vector3(10f, 1f, 0f), new Vector2(1f, 4f));
		goToMenu.transform.SetParent(menuWorld.transform, true);
		GoToMenu menu = goToMenu.AddComponent<GoToMenu>();
		menu.boxCollider = goToMenu.GetComponent<BoxCollider2D>();
		menu.expandDirection = GoToMenu.ExpandTo.RightSide;
		menu.storyCamera = camera;
		menu.storyPlayer = player;
		menu.newCameraOffsetX = 4f;
		menu.controllStick = new GameObject("ControllStick");
		menu.controllStick.transform.SetParent(menuWorld.transform, false);
		// The intro counts as a played level (LeaveGame's disguise), as the demo's end does.
		LeaveGame leave = new GameObject("LeaveGame").AddComponent<LeaveGame>();
		leave.player = player;
		leave.disguiseAsLevel = true;
		leave.ui = new GameObject("LeaveGameUI");
		leave.ui.transform.SetParent(leave.transform, false);

		GameObject canvas = new GameObject("MenuWorldCanvas", typeof(RectTransform), typeof(Canvas));
		canvas.transform.SetParent(menuWorld.transform, false);
		GameObject pages = new GameObject("UIMenu", typeof(RectTransform));
		pages.transform.SetParent(canvas.transform, false);
		UIMenu uiMenu = pages.AddComponent<UIMenu>();
		uiMenu.menuAudio = pages.AddComponent<MenuAudio>();
		foreach(string page in new[] { "Main", "LevelSelection", "Options", "NewGame" })
		{
			Label(page, pages.transform, page).gameObject.SetActive(false);
		}
	}

	// The demo's end: thanks, and buttons to quit, go on from the start or open the store page.
	static void BuildDemoEnd()
	{
		GameObject canvas = new GameObject("DemoEnd", typeof(RectTransform), typeof(Canvas));
		EndDemo endDemo = canvas.AddComponent<EndDemo>();
		canvas.AddComponent<EndOfDemo>();
		Label("Title", canvas.transform, "Thank you for playing the demo");
		UnityEngine.UI.Button quit = UIButton("Quit", canvas.transform, -60f, "Quit");
		quit.onClick.AddListener(endDemo.QuitGame);
		UnityEngine.UI.Button go = UIButton("Continue", canvas.transform, 0f, "Continue");
		go.onClick.AddListener(endDemo.Continue);
		UnityEngine.UI.Button support = UIButton("SupportUs", canvas.transform, 60f, "Support us");
		support.onClick.AddListener(endDemo.SupportUs);
		// The scene's first selection.
		EventSystem.current.SetSelectedGameObject(go.gameObject);
	}

	// Holding right lets the hours fly by on the wall clock until the event; the player then goes
	// on to the bed, where the ending runs its stages, then the credits.
	static void BuildEnding()
	{
		StoryPlayer player = Player(new Vector3(0f, 0.05f, 0f), "Working");
		player.runSpeed = 1.5f;
		Camera(player);
		Solid("Floor", new Vector3(30f, -1.5f, 0f), new Vector2(80f, 1f));
		Solid("WallLeft", new Vector3(-3f, 1f, 0f), new Vector2(1f, 6f));
		Solid("WallRight", new Vector3(70f, 1f, 0f), new Vector2(1f, 6f));

		GameObject clockObject = new GameObject("Clock");
		clockObject.transform.position = new Vector3(1f, 3f, 0f);
		AnalogClockAnimator clock = clockObject.AddComponent<AnalogClockAnimator>();
		clock.hourHand = Quad("HourHand", clockObject.transform, clockObject.transform.position, 0.1f, 0.5f).transform;
		clock.minuteHand = Quad("MinuteHand", clockObject.transform, clockObject.transform.position, 0.05f, 0.8f).transform;
		ControllTimelapseByInput timelapse = new GameObject("Timelapse").AddComponent<ControllTimelapseByInput>();
		timelapse.clock = clock;
		timelapse.hoursUntilEvent = 1;
		timelapse.eventTriggerName = "TimeUp";
		timelapse.deactivateScriptOnEvent = true;
		timelapse.musicLayer01 = AudioResources.Clip("music-timelapse-1", 20f);
		timelapse.musicLayer02 = AudioResources.Clip("music-timelapse-2", 20f);
		timelapse.musicLayer03 = AudioResources.Clip("music-timelapse-3", 20f);
		timelapse.aftermathLoop = AudioResources.Clip("music-aftermath", 15f);

		// Walking up to the bed widens the shatter around it.
		Vector3 bed = new Vector3(64f, 0f, 0f);
		EndingMovingShatterizer approach = new GameObject("ApproachShatter").AddComponent<EndingMovingShatterizer>();
		approach.position = Marker("BedPosition", bed);
		approach.leftEnd = Marker("ApproachStart", new Vector3(54f, 0f, 0f));
		approach.startRadius = 1f;
		approach.strength = 1f;
		approach.alphaFalloffFactor = 1f;
		approach.shatterObjects.Add(Quad("Room", null, bed + new Vector3(0f, 1f, 2f), 24f, 10f));

		GameObject endingObject = new GameObject("Ending");
		endingObject.transform.position = new Vector3(60f, 1f, 0f);
		endingObject.AddComponent<BoxCollider2D>().isTrigger = true;
		endingObject.GetComponent<BoxCollider2D>().size = new Vector2(1f, 4f);
		GameObject stages = new GameObject("Stages");
		Ending ending = endingObject.AddComponent<Ending>();
		endingObject.AddComponent<AchievementDeathless>();
		ending.stagesContainer = stages;
		ending.deadClip = AudioResources.Clip("music-dead", 12f);
		ending.creditsClip = AudioResources.Clip("music-credits", 10f);
		ending.lightFader = LightFader("Light", bed + new Vector3(0f, 5f, 0f));
		ending.lightFaderDark = LightFader("LightDark", bed + new Vector3(0f, -3f, 0f));

		// Stage 1: the bed comes together, the patient dies, and its pieces drift off with a new gravity.
		GameObject charBed = Character("CharBed", bed, EndingCharacterAniTrigger.CharacterType.CharBed, "Die");
		charBed.AddComponent<EndingShatterGravity>();
		charBed.AddComponent<EndingChangeShatterGravity>().newGravity = new Vector3(0f, 6f, 0f);
		EndingStageData first = Stage("Stage01", stages, bed, 1f, EndingStageData.ShatterType.ZeroOneWaitZero);
		first.shatterObjects.Add(charBed);
		first.changeLightColor = true;
		first.lightColor = new Color(1f, 0.8f, 0.6f, 1f);
		// Stage 2: the wife turns away and the oscilloscope flatlines as it falls apart.
		GameObject wife = Character("Wife", bed + new Vector3(-2f, 0f, 0f), EndingCharacterAniTrigger.CharacterType.Wife, "End");
		GameObject scope = Oscilloscope(bed + new Vector3(2f, 1f, 0f));
		EndingStageData second = Stage("Stage02", stages, bed, 4f, EndingStageData.ShatterType.OneZero);
		second.shatterObjects.Add(scope);
		second.triggerObjects.Add(wife);
		second.triggerObjects.Add(scope);
		// Stage 3: the credits rise out of the room, the shatter centre moving up with them.
		GameObject credits = new GameObject("Credits");
		credits.transform.position = bed + new Vector3(0f, -4f, 0f);
		Quad("CreditsText", credits.transform, credits.transform.position, 6f, 3f);
		credits.AddComponent<EndingCredits>().shatterPosition = Marker("CreditsShatter", bed + new Vector3(0f, 2f, 0f));
		EndingStageData third = Stage("Stage03", stages, bed, 7f, EndingStageData.ShatterType.ZeroOneWaitZero);
		third.shatterObjects.Add(credits);
		third.shatterPos = Marker("Stage03Shatter", bed);
		third.gameObject.AddComponent<EndingChangeShatterPos>().newPos = bed + new Vector3(0f, 6f, 0f);
	}

	/// <summary>
	/// A mind image for a gameplay level ("_m"): entering it reveals the picture and its background,
	/// plays the sting, its local sound and the level's "mind" voice line, and counts toward A08/A09.
	/// </summary>
	public static GameObject AddMindImage(Vector3 position, int mindImageID)
	{
		GameObject go = new GameObject("MindImage");
		go.transform.position = position;
		go.AddComponent<CircleCollider2D>().radius = 1.5f;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = AudioResources.Clip("mindimage-ambience", 8f);
		source.loop = true;
		source.playOnAwake = false;
		MindImage image = go.AddComponent<MindImage>();
		image.callbacks = new MindImage.TriggerCallback();
		image.mindImageID = mindImageID;
		image.shatterObjects.Add(Quad("MindImageGFX", go.transform, position + new Vector3(0f, 0f, -0.5f), 3f, 3f));
		image.backgroundPlanes.Add(Quad("MindImageBackground", go.transform, position + new Vector3(0f, 0f, 1f), 6f, 6f).AddComponent<BackgroundPlane>());
		return go;
	}

	// The story player: body, collider and one look per id, each with its own Animator; the
	// wheelchair look (the one left at the end) holds the walking and menu parts.
	static StoryPlayer Player(Vector3 position, string firstState, params StoryPlayerGFX.GFXID[] introLooks)
	{
		GameObject go = new GameObject("StoryPlayer");
		go.transform.position = position;
		go.AddComponent<Rigidbody2D>().freezeRotation = true;
		go.AddComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
		StoryPlayer player = go.AddComponent<StoryPlayer>();
		StoryPlayerGFX gfx = go.AddComponent<StoryPlayerGFX>();
		string[] introStates = { "Intro01", "Intro02", "Intro03", "Intro04" };
		foreach(StoryPlayerGFX.GFXID id in introLooks)
		{
			Look(gfx, id, State(introStates[(int)id], 1f, true, null));
		}

		State idle = State("Idle", 2f, true, null);
		idle.on["RunSpeed"] = "Run";
		idle.on["LookAround"] = "LookAround";
		idle.behaviours.Add(new StopPlayerStep());
		State run = State("Run", 0.5f, true, null);
		run.on["!RunSpeed"] = "Idle";
		run.events.Add("PlayerStep");
		State working = State("Working", 2f, true, null);
		working.on["TimeUp"] = "WorkingStandup";
		var states = new List<State> { idle, run, working, State("WorkingStandup", 2f, false, "Idle"), State("Intro", 2f, false, "Idle"),
			State("Menu", 2f, true, null), State("LookAround", 1.5f, false, "Idle") };
		states.Sort((a, b) => (b.name == firstState).CompareTo(a.name == firstState));
		GameObject wheelchair = Look(gfx, StoryPlayerGFX.GFXID.Wheelchair, states.ToArray());
		wheelchair.AddComponent<PlayerSoundEvents>().stepClip = AudioResources.Clip("player-step", 0.3f);
		wheelchair.AddComponent<StoryPlayerWheelchairSpeed>();
		wheelchair.AddComponent<ProceduralAnimationMenu>().bone = wheelchair.transform.GetChild(0);
		wheelchair.AddComponent<RandomAnimation>().triggers.Add("LookAround");
		return player;
	}

	static GameObject Look(StoryPlayerGFX gfx, StoryPlayerGFX.GFXID id, params State[] states)
	{
		GameObject look = new GameObject("GFX_" + id);
		look.transform.SetParent(gfx.transform, false);
		look.AddComponent<Puppet2D_GlobalControl>();
		Animator(look, states);
		Quad("Body", look.transform, gfx.transform.position, 1f, 2f).AddComponent<Puppet2D_SortingLayer>();
		gfx.looks.Add(new StoryPlayerGFX.Look { id = id, gfx = look });
		return look;
	}

	static State State(string name, float length, bool loop, string next)
	{
		return new State { name = name, length = length, loop = loop, next = next };
	}

	static Animator Animator(GameObject go, params State[] states)
	{
		RuntimeAnimatorController controller = new RuntimeAnimatorController();
		controller.states.AddRange(states);
		Animator animator = go.AddComponent<Animator>();
		animator.runtimeAnimatorController = controller;
		return animator;
	}

	static StoryCamera Camera(StoryPlayer player)
	{
		GameObject go = new GameObject("Main Camera", typeof(Camera));
		go.tag = "MainCamera";
		go.GetComponent<Camera>().orthographic = true;
		go.transform.position = player.transform.position + new Vector3(0f, 0f, -10f);
		StoryCamera camera = go.AddComponent<StoryCamera>();
		camera.target = player.transform;
		return camera;
	}

	static GameObject Solid(string name, Vector3 position, Vector2 size)
	{
		return LevelScene.Solid(name, position, size, "Default");
	}

	internal static Transform Marker(string name, Vector3 position)
	{
		Transform t = new GameObject(name).transform;
		t.position = position;
		return t;
	}

	// A flat piece of art: a mesh the shatter shaders can split, with a blank texture.
	static GameObject Quad(string name, Transform parent, Vector3 position, float width, float height)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		if(parent != null)
			go.transform.SetParent(parent, true);
		go.AddComponent<MeshFilter>().sharedMesh = MeshFactory.CreatePlane(width, height, 1, 1);
		Material material = new Material(Shader.Find("Sprites/Default"));
		material.mainTexture = new Texture2D(64, 64);
		go.AddComponent<MeshRenderer>().sharedMaterial = material;
		return go;
	}

	static EndingLightFader LightFader(string name, Vector3 position)
	{
		GameObject go = Quad(name, null, position, 8f, 2f);
		EndingLightFader fader = go.AddComponent<EndingLightFader>();
		fader.lightRenderer = go.GetComponent<Renderer>();
		fader.fadeSpeed = 50f;
		return fader;
	}

	static GameObject Character(string name, Vector3 position, EndingCharacterAniTrigger.CharacterType type, string trigger)
	{
		GameObject go = Quad(name, null, position, 2f, 1f);
		GameObject rig = new GameObject(name + "Rig");
		rig.transform.SetParent(go.transform, false);
		State alive = State("Alive", 2f, true, null);
		alive.on[trigger] = trigger;
		Animator(rig, alive, State(trigger, 2f, false, null));
		EndingCharacterAniTrigger aniTrigger = go.AddComponent<EndingCharacterAniTrigger>();
		aniTrigger.character = type;
		aniTrigger.wait = 0.5f;
		return go;
	}

	// A 2x2 sprite sheet: a beating trace on cells 1-3 and the flat line on cell 4.
	static GameObject Oscilloscope(Vector3 position)
	{
		GameObject go = Quad("Oscilloscope", null, position, 1f, 1f);
		AnimateTiledTextureAdvanced sheet = go.AddComponent<AnimateTiledTextureAdvanced>();
		sheet.spriteAnimations.Add(new AnimateTiledTexture.SpriteAnimation { name = "beat", start = 1, end = 4 });
		sheet.spriteAnimations.Add(new AnimateTiledTexture.SpriteAnimation { name = "dead", start = 4, end = 4 });
		go.AddComponent<EndingCharacterAniTrigger>().character = EndingCharacterAniTrigger.CharacterType.Oscilloscope;
		return go;
	}

	static EndingStageData Stage(string name, GameObject container, Vector3 position, float start, EndingStageData.ShatterType type)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(container.transform, false);
		go.transform.position = position;
		EndingStageData stage = go.AddComponent<EndingStageData>();
		stage.startTimeStamp = start;
		stage.type = type;
		stage.shatterRadius = 6f;
		stage.shatterTime = 1.5f;
		stage.wait = 1f;
		return stage;
	}

	static Text Label(string name, Transform parent, string text)
	{
		Text label = MainMenuPrefab.UI(name, parent, typeof(Text)).GetComponent<Text>();
		label.text = text;
		return label;
	}

	static UnityEngine.UI.Button UIButton(string name, Transform parent, float y, string text)
	{
		GameObject go = MainMenuPrefab.UI(name, parent, typeof(Image));
		go.transform.localPosition = new Vector3(0f, -y, 0f);
		UnityEngine.UI.Button button = go.AddComponent<UnityEngine.UI.Button>();
		Label("Label", go.transform, text);
		return button;
	}
}
