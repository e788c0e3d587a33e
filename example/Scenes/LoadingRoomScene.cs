using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The loading room (L_loadingRoom), where a level goes when its chapter's last story level is
/// open but not next: UILoadingRoom with its LastPlayedContainer, a camera whose x the buttons
/// follow, and the button prefabs (kept under an inactive object, copied by UILoadingRoom).
/// </summary>
public static class LoadingRoomScene
{
	public static void Build()
	{
		GameObject camera = new GameObject("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		GameObject templates = new GameObject("Prefabs");
		templates.SetActive(false);
		GameObject canvas = new GameObject("LoadingRoom", typeof(RectTransform), typeof(Canvas));
		GameObject buttons = new GameObject("Buttons", typeof(RectTransform));
		buttons.transform.SetParent(canvas.transform, false);
		UILoadingRoom room = canvas.AddComponent<UILoadingRoom>();
		room.parent = camera.transform;
		room.mainContainer = buttons.transform;
		room.container = MainMenuPrefab.UI("Row", templates.transform);
		room.level = Button(templates, "LevelButton");
		room.story = Button(templates, "StoryButton");
		room.lastStoryLevel = Button(templates, "LastStoryButton");
		room.lastStoryLevelDoor = Button(templates, "LastStoryDoor");
		canvas.AddComponent<LastPlayedContainer>();
	}

	static GameObject Button(GameObject templates, string name)
	{
		GameObject go = MainMenuPrefab.UI(name, templates.transform, typeof(Image), typeof(UnityEngine.UI.Button), typeof(LoadingRoomButton));
		MainMenuPrefab.UI("Text", go.transform, typeof(Text));
		return go;
	}
}
