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

	// The touch sticks, kept across loads and found once by InputManager.SetupControls, are made on
	// the first start only.
	static void BuildStartup()
	{
		new GameObject("Startup").AddComponent<Startup>();
		if(UnityEngine.Object.FindObjectOfType<ScreenJoystick>() != null)
			return;
		foreach(ScreenJoystick.AutoTouchZone zone in new[] { ScreenJoystick.AutoTouchZone.Left, ScreenJoystick.AutoTouchZone.Right })
		{
			ScreenJoystick stick = new GameObject("Touchpad" + zone).AddComponent<ScreenJoystick>();
			stick.touchPad = true;
			stick.autoTouchZone = zone;
		}
	}

	// In the levels (the menu hides the start-up scene's objects): F12 opens the debug level list, and
	// the main camera takes the trailer keys, Keypad5 showing a black screen kept hidden till then.
	static void DebugKeys()
	{
		new GameObject("ListenForDebug").AddComponent<ListenForDebug>();
		GameObject blackWall = new GameObject("TrailerBlackWall");
		blackWall.SetActive(false);
		Camera.main.gameObject.AddComponent<TrailerCamera>().blackWall = blackWall;
	}

	static void Build(string name)
	{
		if(name == "L_Startup")
			BuildStartup();
		else if(name == "L_loadingRoom")
			LoadingRoomScene.Build();
		else if(name.Contains("_story_"))
			StoryScenes.Build(name);
		else if(name == "L_menuDebug")
			MenuDebugScene.Build();
		else
		{
			LevelScene.Build(name);
			DebugKeys();
		}
	}
}
