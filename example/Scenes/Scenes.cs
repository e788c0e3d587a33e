using System;
using System.Collections.Generic;
using UnityEngine;

/// The build's scene list with a builder for each scene: only the objects the game's code looks up.
public static class Scenes
{
	public static IList<KeyValuePair<string, Action>> All()
	{
		var scenes = new List<KeyValuePair<string, Action>>();
		foreach(string name in SceneList.names)
		{
			string scene = name;
			scenes.Add(new KeyValuePair<string, Action>(scene, () => Build(scene)));
		}
		return scenes;
	}

	static void Build(string name)
	{
		if(name == "L_Startup")
			new GameObject("Startup").AddComponent<Startup>();
		else if(name == "L_loadingRoom")
			LoadingRoomScene.BuildLoadingRoom();
		else if(name.Contains("_story_"))
			StoryScenes.Build(name);
		else if(name == "L_menuDebug")
			MenuDebugScene.Build();
		else
			LevelScene.Build(name);
	}
}
