using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button of the loading room (set up by UILoadingRoom): shows its level's name, marked when
/// completed, and loads that level when clicked, if playable.
/// </summary>
public class LoadingRoomButton : MonoBehaviour
{
	public LevelCollectionLevel level;
	public bool success;
	public bool playable = true;

	void Awake()
	{
		GetComponent<UnityEngine.UI.Button>().onClick.AddListener(LoadLevel);
	}

	void Start()
	{
		Text label = GetComponentInChildren<Text>();
		if(label != null)
		{
			Dictionary<string, string> values = LanguageSystem.Instance.languageValues;
			label.text = level.name + (success ? " (" + values["menu.loadingroom.done"] + ")" : "") + (playable ? "" : " (" + values["menu.loadingroom.locked"] + ")");
		}
	}

	public void LoadLevel()
	{
		if(playable)
		{
			SceneLoader.Loader.Load(level.id, Lighting2D.ReInitialize);
		}
	}
}
