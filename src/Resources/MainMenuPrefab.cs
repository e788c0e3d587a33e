/*
 * Assembles the menu prefab in code. Build makes the root, BuildWorld lays out a small physics
 * scene with the player, floor, camera and two more boxes, and the UIMenu canvas then gets its
 * pages in creation order: Main, LevelSelection, Options, NewGame. The UINewGame returned by
 * BuildMain is passed to BuildConfirm, which wires the confirmation buttons to it. The helpers at
 * the end hold the shared rules: every UI object gets a RectTransform and keeps its local values
 * when parented. Every menu control also turns off Unity's own navigation and gets a
 * MenuManagerItem.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The menu ("Prefabs/MainMenu"): a small world where the player stands at the menu's collider (so the menu
/// opens in menu mode), and the UIMenu canvas with its pages in the order of UIMenu.States.
/// </summary>
public static class MainMenuPrefab
{
	public static GameObject Build()
	{
		GameObject root = new GameObject("MainMenu");
		root.AddComponent<EnableInput>();
		BuildWorld(root.transform);

		GameObject canvas = UI("UIMenu", root.transform, typeof(Canvas));
		UIMenu menu = canvas.AddComponent<UIMenu>();
		MenuAudio audio = canvas.AddComponent<MenuAudio>();
		menu.menuAudio = audio;

		UINewGame newGame = BuildMain(canvas.transform, menu);
		LevelMenuPrefab.BuildPage(canvas.transform, audio);
		BuildOptions(canvas.transform, audio);
		// BuildConfirm wires its Yes and No buttons to the UINewGame that BuildMain returned, so
		// it must run after BuildMain.
		BuildConfirm(canvas.transform, newGame);
		return root;
	}

	static void BuildWorld(Transform root)
	{
		GameObject world = new GameObject("MenuWorld");
		world.transform.SetParent(root, false);

		// The player box spans x -0.5 to 0.5 and y -1 to 1, so its bottom meets the floor's top at
		// y -1.
		GameObject player = Solid("StoryPlayer", world.transform, new Vector2(0f, 0f), new Vector2(1f, 2f));
		// Frozen rotation keeps the box upright when it collides or slides.
		player.AddComponent<Rigidbody2D>().freezeRotation = true;
		StoryPlayer storyPlayer = player.AddComponent<StoryPlayer>();
		GameObject gfx = new GameObject("gfx");
		gfx.transform.SetParent(player.transform, false);
		gfx.AddComponent<Animator>();
		gfx.AddComponent<ProceduralAnimationMenu>();

		// The floor is 40 units wide, from x -20 to 20, long enough to reach both side boxes.
		Solid("Floor", world.transform, new Vector2(0f, -1.5f), new Vector2(40f, 1f));

		GameObject cameraGO = new GameObject("MenuCamera");
		cameraGO.transform.SetParent(world.transform, false);
		// At z -10 the camera sits in front of the z 0 plane where the colliders lie.
		cameraGO.transform.localPosition = new Vector3(0f, 0f, -10f);
		cameraGO.AddComponent<Camera>();
		StoryCamera storyCamera = cameraGO.AddComponent<StoryCamera>();
		storyCamera.target = player.transform;

		GameObject stick = new GameObject("controllStick");
		stick.transform.SetParent(world.transform, false);

		// The menu's collider touches the player's right side; it grows to the right in menu mode.
		GameObject goToMenuGO = Solid("GoToMenu", world.transform, new Vector2(1f, 0f), new Vector2(1f, 4f));
		// Centred at x 1 with width 1, the box spans 0.5 to 1.5 and meets the player's right edge
		// at 0.5.
		GoToMenu goToMenu = goToMenuGO.AddComponent<GoToMenu>();
		goToMenu.boxCollider = goToMenuGO.GetComponent<BoxCollider2D>();
		goToMenu.expandDirection = GoToMenu.ExpandTo.RightSide;
		goToMenu.storyPlayer = storyPlayer;
		goToMenu.storyCamera = storyCamera;
		goToMenu.controllStick = stick;

		// Walking out of the menu world to the left leaves the game.
		GameObject leaveGO = Solid("LeaveGame", world.transform, new Vector2(-8f, 0f), new Vector2(1f, 4f));
		// Centred at x -8, the box spans -8.5 to -7.5, leaving 7 units of floor between it and the
		// player's left edge.
		LeaveGame leave = leaveGO.AddComponent<LeaveGame>();
		leave.player = storyPlayer;
		leave.ui = new GameObject("LeaveGameUI");
		leave.ui.transform.SetParent(leaveGO.transform, false);
		// leave.ui starts as an empty, inactive child of the box.
		leave.ui.SetActive(false);
	}

	static UINewGame BuildMain(Transform canvas, UIMenu menu)
	{
		GameObject page = UI("Main", canvas, typeof(UIMainMenu));
		MenuManager manager = page.AddComponent<MenuManager>();
		// Continue and Leave get their behaviour from the ContinueFromMenu and LeaveMenu
		// components rather than from an onClick listener.
		MenuButton("Continue", page.transform, manager, "menu.main.continue").AddComponent<ContinueFromMenu>();
		GameObject newGameGO = MenuButton("NewGame", page.transform, manager, "menu.main.newgame");
		UINewGame newGame = newGameGO.AddComponent<UINewGame>();
		newGame.menu = menu;
		// The method is named by a string, so renaming Submit on UINewGame needs this string
		// changed too.
		newGameGO.GetComponent<UnityEngine.UI.Button>().onClick.AddPersistentListener(newGame, "Submit");
		// SetState gets the UIMenu.States value as an int argument: LevelSelection here and
		// Options on the next line.
		MenuButton("LevelSelection", page.transform, manager, "menu.main.levelselection").GetComponent<UnityEngine.UI.Button>().onClick.AddPersistentListener(menu, "SetState", (int)UIMenu.States.LevelSelection);
		MenuButton("Options", page.transform, manager, "menu.main.options").GetComponent<UnityEngine.UI.Button>().onClick.AddPersistentListener(menu, "SetState", (int)UIMenu.States.Options);
		MenuButton("Leave", page.transform, manager, "menu.main.leave").AddComponent<LeaveMenu>();
		page.SetActive(false);
		return newGame;
	}

	static void BuildOptions(Transform canvas, MenuAudio audio)
	{
		GameObject page = UI("Options", canvas, typeof(UIOptions));
		MenuManager manager = page.AddComponent<MenuManager>();
		Selector<UILanguageSelector>("Language", page.transform, manager, audio, "menu.options.language");
		Selector<UIKeyLayoutSelector>("KeyLayout", page.transform, manager, audio, "menu.options.keylayout");
		UIResolutionSelector resolution = Selector<UIResolutionSelector>("Resolution", page.transform, manager, audio, "menu.options.resolution");
		GameObject fix = new GameObject("resolutionFix");
		fix.transform.SetParent(resolution.transform, false);
		resolution.resolutionFix = fix.AddComponent<MeshRenderer>();
		resolution.resolutionFix.enabled = false;

		GameObject fullScreen = Row("FullScreen", page.transform, typeof(Toggle));
		Label(fullScreen.transform, "menu.options.fullscreen");
		// The windowed selector and the resolution selector refer to each other, so both links are
		// set here, after both exist.
		UIWindowedSelector windowed = fullScreen.AddComponent<UIWindowedSelector>();
		windowed.resolutionSelector = resolution;
		windowed.menuManager = manager;
		resolution.windowedSelector = windowed;

		// These three slider rows differ only in the UISoundVolume.Type each one controls.
		Volume("SoundVolume", page.transform, manager, audio, UISoundVolume.Type.Sound, "menu.options.sound");
		Volume("MusicVolume", page.transform, manager, audio, UISoundVolume.Type.Music, "menu.options.music");
		Volume("VoiceVolume", page.transform, manager, audio, UISoundVolume.Type.Voice, "menu.options.voice");
		GameObject subtitles = Row("Subtitles", page.transform, typeof(Toggle));
		subtitles.AddComponent<UIShowSubtitlesToggle>().menuManager = manager;
		Label(subtitles.transform, "menu.options.subtitles");
		page.SetActive(false);
	}

	static void BuildConfirm(Transform canvas, UINewGame newGame)
	{
		GameObject page = UI("NewGame", canvas);
		MenuManager manager = page.AddComponent<MenuManager>();
		Label(page.transform, "menu.newgame.question");
		// Both answers call the same method and are told apart only by the bool argument.
		MenuButton("No", page.transform, manager, "menu.newgame.no").GetComponent<UnityEngine.UI.Button>().onClick.AddPersistentListener(newGame, "CreateNewGame", false);
		MenuButton("Yes", page.transform, manager, "menu.newgame.yes").GetComponent<UnityEngine.UI.Button>().onClick.AddPersistentListener(newGame, "CreateNewGame", true);
		page.SetActive(false);
	}

	// A main-menu style button: MenuManager moves the focus, so the UI's own navigation is off.
	static GameObject MenuButton(string name, Transform page, MenuManager manager, string key)
	{
		GameObject go = UI(name, page);
		go.AddComponent<UnityEngine.UI.Button>().navigation = new Navigation { mode = Navigation.Mode.None };
		// The same Animator is added and handed to MenuManagerItem in one step.
		go.AddComponent<MenuManagerItem>().animator = go.AddComponent<Animator>();
		UIMainMenuButton label = go.AddComponent<UIMainMenuButton>();
		label.key = key;
		label.shouldListenToEvents = true;
		label.useMenuManager = true;
		label.menuManager = manager;
		// The Text child is created blank; only the key is set here.
		UI("Text", go.transform, typeof(Text));
		return go;
	}

	// An options row: the control and its MenuManager focus.
	static GameObject Row(string name, Transform page, Type control)
	{
		GameObject go = UI(name, page, control);
		// GetComponent<Selectable> finds Toggle and Slider but not EventTrigger, so selector rows
		// have no Selectable and skip this step.
		Selectable selectable = go.GetComponent<Selectable>();
		if (selectable != null)
			selectable.navigation = new Navigation { mode = Navigation.Mode.None };
		go.AddComponent<MenuManagerItem>();
		return go;
	}

	// The value text comes first, as UISelector shows it in its first Text.
	static T Selector<T>(string name, Transform page, MenuManager manager, MenuAudio audio, string key) where T : UISelector
	{
		// A selector row's components are added in the order EventTrigger, MenuManagerItem, T. Its
		// children come in the order value text, positive arrow, negative arrow, label.
		GameObject go = Row(name, page, typeof(EventTrigger));
		T selector = go.AddComponent<T>();
		selector.menuManager = manager;
		selector.menuAudio = audio;
		UI("value", go.transform, typeof(Text));
		selector.positive = Arrow("positive", go.transform);
		selector.negative = Arrow("negative", go.transform);
		Label(go.transform, key);
		return selector;
	}

	static void Volume(string name, Transform page, MenuManager manager, MenuAudio audio, UISoundVolume.Type type, string key)
	{
		GameObject go = Row(name, page, typeof(Slider));
		UISoundVolume volume = go.AddComponent<UISoundVolume>();
		volume.type = type;
		volume.menuManager = manager;
		volume.menuAudio = audio;
		volume.positive = Arrow("positive", go.transform);
		volume.negative = Arrow("negative", go.transform);
		Label(go.transform, key);
	}

	static UnityEngine.UI.Button Arrow(string name, Transform parent)
	{
		// An arrow is one object with an Image and a Button; unlike the rows, its navigation stays
		// at Unity's default.
		return UI(name, parent, typeof(Image)).AddComponent<UnityEngine.UI.Button>();
	}

	internal static void Label(Transform parent, string key)
	{
		// The label Text gets a ChangeText holding the language key; no visible text is set here.
		UI("label", parent, typeof(Text)).AddComponent<ChangeText>().key = key;
	}

	public static GameObject UI(string name, Transform parent, params Type[] components)
	{
		// The object gets a RectTransform from the start so UI layout applies to it. Passing false
		// to SetParent keeps its local values instead of its world position.
		GameObject go = new GameObject(name, typeof(RectTransform));
		// A null parent leaves the object at the scene root, as the templates in LevelMenuPrefab
		// need.
		if (parent != null)
			go.transform.SetParent(parent, false);
		foreach (Type type in components)
			go.AddComponent(type);
		return go;
	}

	static GameObject Solid(string name, Transform parent, Vector2 position, Vector2 size)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		// The Vector2 becomes a local position with z 0.
		go.transform.localPosition = position;
		go.AddComponent<BoxCollider2D>().size = size;
		return go;
	}

	internal static Sprite Blank(string name)
	{
		Texture2D texture = new Texture2D(1, 1);
		texture.name = name;
		// Makes a 1 by 1 texture, a sprite covering all of it and a centred pivot; the texture
		// carries the given name.
		return Sprite.Create(texture, new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
	}
}
