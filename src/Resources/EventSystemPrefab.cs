using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The "EventSystem" prefab: an EventSystem run by the game's input module. Submit also answers the
/// game's own confirm button ("Fire": Return, Space, pad A), as the menu confirms with it elsewhere.
/// </summary>
public static class EventSystemPrefab
{
	public static GameObject Build()
	{
		GameObject root = new GameObject("EventSystem");
		root.AddComponent<EventSystem>();
		root.AddComponent<InBetweenInputModule>().submitButtons = new string[] { "Fire1", "Fire" };
		return root;
	}
}
