using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The debug level list (L_menuDebug, loaded by F12): LevelSelection builds a header and a six-column
/// grid of level buttons per chapter inside a scroll view; its prefabs are kept under an inactive object.
/// The pad report shows beside it which pad is plugged in and what each of its buttons and sticks reads.
/// </summary>
public static class MenuDebugScene
{
	public static void Build()
	{
		new GameObject("PadReport").AddComponent<GetPS3Mapping>();
		GameObject templates = new GameObject("Prefabs");
		templates.SetActive(false);
		GameObject canvas = new GameObject("MenuDebug", typeof(RectTransform), typeof(Canvas));
		GameObject content = new GameObject("Content", typeof(RectTransform));
		content.transform.SetParent(canvas.transform, false);
		((RectTransform)content.transform).sizeDelta = new Vector2(1200f, 800f);
		ScrollRect scroll = canvas.AddComponent<ScrollRect>();
		scroll.content = (RectTransform)content.transform;
		LevelSelection selection = canvas.AddComponent<LevelSelection>();
		selection.scrollRect = scroll;
		selection.parent = content.transform;
		selection.chapterPanel = MainMenuPrefab.UI("ChapterPanel", templates.transform);
		selection.levelGrid = MainMenuPrefab.UI("LevelGrid", templates.transform, typeof(GridLayoutGroup));
		selection.levelButton = MainMenuPrefab.UI("LevelButton", templates.transform, typeof(Image), typeof(UnityEngine.UI.Button), typeof(EventTrigger));
		MainMenuPrefab.UI("Text", selection.chapterPanel.transform, typeof(Text));
		MainMenuPrefab.UI("Text", selection.levelButton.transform, typeof(Text));
	}
}
