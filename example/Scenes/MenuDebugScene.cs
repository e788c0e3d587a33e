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
		selection.chapterPanel = Template(templates, "ChapterPanel");
		selection.levelGrid = Template(templates, "LevelGrid", typeof(GridLayoutGroup));
		selection.levelButton = Template(templates, "LevelButton", typeof(Image), typeof(UnityEngine.UI.Button), typeof(EventTrigger));
		AddText(selection.chapterPanel);
		AddText(selection.levelButton);
	}

	internal static GameObject Template(GameObject templates, string name, params System.Type[] components)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(templates.transform, false);
		foreach (System.Type type in components)
			go.AddComponent(type);
		return go;
	}

	internal static void AddText(GameObject parent)
	{
		GameObject label = new GameObject("Text", typeof(RectTransform), typeof(Text));
		label.transform.SetParent(parent.transform, false);
	}
}
