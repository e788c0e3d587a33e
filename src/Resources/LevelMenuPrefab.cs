/*
 * Builds the level selection page under the menu canvas and the templates its components copy
 * from. BuildPage creates the page and hands UILevelMenu the chapter selector and chapter
 * templates. It then adds the sidebar, chapter container, play button and locked notification, and
 * hides the page. Chapter builds its level and story buttons through LevelButton and gets its
 * preview animator from PreviewSlides. Inside each template, creation order sets the child indices
 * named in the comments below.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's level selection page: UILevelMenu with its chapter sidebar and chapter pages, the play
/// button and the locked notification.
/// </summary>
public static class LevelMenuPrefab
{
	public static void BuildPage(Transform canvas, MenuAudio audio)
	{
		// SwipeGesture sits on the same object as UILevelMenu, so its SendMessage calls reach the
		// page's own components, UILevelMenu among them.
		GameObject page = MainMenuPrefab.UI("LevelSelection", canvas, typeof(SwipeGesture));
		UILevelMenu levelMenu = page.AddComponent<UILevelMenu>();
		levelMenu.menuAudio = audio;
		// Both templates are built with no parent, so they stay at the scene root rather than
		// under the canvas.
		levelMenu.chapterSelector = ChapterSelector();
		levelMenu.chapterUI = Chapter();
		MainMenuPrefab.UI("ChapterSelectors", page.transform, typeof(UIChapterSelectors));
		levelMenu.chapterContainer = MainMenuPrefab.UI("Chapters", page.transform);

		GameObject play = MainMenuPrefab.UI("Play", page.transform, typeof(UnityEngine.UI.Button), typeof(LoadLevelFromSelected));
		// Navigation mode None means Unity's UI navigation never moves focus away from the play
		// button.
		play.GetComponent<UnityEngine.UI.Button>().navigation = new Navigation { mode = Navigation.Mode.None };
		MainMenuPrefab.Label(play.transform, "menu.level.play");

		UILockedNotification notification = MainMenuPrefab.UI("LockedNotification", page.transform, typeof(Text), typeof(CanvasGroup)).AddComponent<UILockedNotification>();
		notification.keyClear = "menu.locked.clear";
		notification.keySingular = "menu.locked.singular";
		notification.keyPlural = "menu.locked.plural";
		// The page is hidden last, so every child is built and wired before the page starts
		// inactive.
		page.SetActive(false);
	}

	// A sidebar entry: progress slider, and child 2 covering a locked chapter.
	static GameObject ChapterSelector()
	{
		GameObject selector = MainMenuPrefab.UI("ChapterSelector", null, typeof(Slider), typeof(CanvasGroup), typeof(UIChapterSelector));
		// Background, Fill and Lock in this order make Lock child 2.
		foreach (string part in new[] { "Background", "Fill", "Lock" })
			MainMenuPrefab.UI(part, selector.transform, typeof(Image));
		return selector;
	}

	// A chapter page: header, level buttons and the preview (child 0 unlocked view, child 1 locked view).
	static GameObject Chapter()
	{
		GameObject chapter = MainMenuPrefab.UI("Chapter", null, typeof(Animator), typeof(UIChapter));
		MainMenuPrefab.UI("Header", chapter.transform, typeof(Text), typeof(HeaderElement));
		UISelectors selectors = MainMenuPrefab.UI("Selectors", chapter.transform).AddComponent<UISelectors>();
		selectors.levelSelector = LevelButton("LevelButton", typeof(SelectorButton));
		// The story and end-of-chapter selectors share one template object.
		selectors.storySelector = selectors.endChapterSelector = LevelButton("StoryButton", typeof(ChapterSelectorButton));

		GameObject preview = MainMenuPrefab.UI("Preview", chapter.transform, typeof(Animator), typeof(MenuAudio), typeof(PreviewController));
		preview.GetComponent<Animator>().runtimeAnimatorController = PreviewSlides();
		GameObject unlocked = MainMenuPrefab.UI("Unlocked", preview.transform);
		// Left, Centre and Right become children 0 to 2 of Unlocked.
		foreach (string slot in new[] { "Left", "Centre", "Right" })
			MainMenuPrefab.UI(slot, unlocked.transform, typeof(Image), typeof(PreviewElement));
		GameObject locked = MainMenuPrefab.UI("Locked", preview.transform);
		MainMenuPrefab.Label(locked.transform, "menu.level.locked");
		// The locked view starts hidden, so a new chapter page shows the unlocked view.
		locked.SetActive(false);
		return chapter;
	}

	// Child 1 is the mind image mark; a story button also holds its progress slider and, third of its
	// Images, the glow.
	static GameObject LevelButton(string name, System.Type type)
	{
		GameObject button = MainMenuPrefab.UI(name, null, typeof(Image), typeof(Animator));
		button.GetComponent<Image>().sprite = MainMenuPrefab.Blank(name);
		// The cast needs type to be SelectorButton or derived from it; any other component type
		// throws InvalidCastException.
		SelectorButton selector = (SelectorButton)button.AddComponent(type);
		selector.successSprite = MainMenuPrefab.Blank(name + "_success");
		selector.defaultLevelSprite = MainMenuPrefab.Blank("preview_default");
		// Child 0 is a Slider named Progress on a story button and an Image named Frame on a level
		// button, which leaves MindImage as child 1 in both.
		MainMenuPrefab.UI(type == typeof(ChapterSelectorButton) ? "Progress" : "Frame", button.transform, type == typeof(ChapterSelectorButton) ? typeof(Slider) : typeof(Image));
		MainMenuPrefab.UI("MindImage", button.transform, typeof(Image)).GetComponent<Image>().enabled = false;
		if (type == typeof(ChapterSelectorButton))
			MainMenuPrefab.UI("Glow", button.transform, typeof(Image));
		return button;
	}

	// The preview slides; PreviewControllerBehavior ends each one on leaving its state.
	static RuntimeAnimatorController PreviewSlides()
	{
		RuntimeAnimatorController controller = new RuntimeAnimatorController();
		controller.states.Add(new RuntimeAnimatorController.State { name = "Idle", loop = true });
		foreach (string slide in new[] { "A_ui_previewLeftIn", "A_ui_previewRightIn" })
		{
			// Each slide lasts 0.25 seconds, then returns to the looping Idle state.
			RuntimeAnimatorController.State state = new RuntimeAnimatorController.State { name = slide, length = 0.25f, next = "Idle" };
			// Every slide state gets its own behaviour instance.
			state.behaviours.Add(new PreviewControllerBehavior());
			controller.states.Add(state);
		}
		return controller;
	}
}
