using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The loading room (L_loadingRoom), where a level goes when its chapter's last story level is
/// open but not next: UILoadingRoom with its LastPlayedContainer, a camera whose x the buttons
/// follow, and the button prefabs (kept under an inactive object, copied by UILoadingRoom).
/// </summary>
public static class LoadingRoomScene
{
	public static void BuildLoadingRoom()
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
		room.container = Template(templates, "Row", false);
		room.level = Template(templates, "LevelButton", true);
		room.story = Template(templates, "StoryButton", true);
		room.lastStoryLevel = Template(templates, "LastStoryButton", true);
		room.lastStoryLevelDoor = Template(templates, "LastStoryDoor", true);
		canvas.AddComponent<LastPlayedContainer>();
	}

	static GameObject Template(GameObject templates, string name, bool button)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(templates.transform, false);
		if(button)
		{
			go.AddComponent<Image>();
			go.AddComponent<UnityEngine.UI.Button>();
			go.AddComponent<LoadingRoomButton>();
			GameObject label = new GameObject("Label", typeof(RectTransform));
			label.transform.SetParent(go.transform, false);
			label.AddComponent<Text>();
		}
		return go;
	}
}
