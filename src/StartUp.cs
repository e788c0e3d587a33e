using UnityEngine;
using System.IO;
using SmartLocalization;

public class Startup : MonoBehaviour 
{
	public enum GFXQuality
	{
		Mobile,
		Desktop
	}
	
	public static GFXQuality gfxQuality = GFXQuality.Desktop;

	// Determines if upon opening the game, all levels are reported as completed (even if they are untouched)
	public bool markAllLevelsAsDone = false;
	
	/////////////////////
	///Initialization ///
	/////////////////////
	void Awake () 
	{
 		// Runs in Awake so the input, storage and language managers exist before any Start method
 		// uses them.
 		Setup();
	}
	
	// Attempt to set up everything when the game begins
	private void Setup () 
	{
		// Required to do basic touch screen operations
		EventSystemInstance.Create();
		
		// Necessary for localized text returns
		LanguageManager.Instantiate();

		// Create a static accessor to check button usage, axis usage (and numerically what input they are doing),
		// key layout, controller layout, etc
		KeyLayoutInspector.Initialize();
		
		// Set up game saves and global settings
		StorageInspector.InstantiateInspector();
		
		// Locks Win8 game to be landscape only (does nothing on other platforms)
		Win8ScreenOrientation.SetScreenOrientationToLandscape();
		
		// Force resolution on PC (does nothing on mobile)
		Screen.SetResolution(Screen.width,Screen.height,Screen.fullScreen);
		
		// Quick test of various platform-based information toggling (loaded only on debug builds)
		// Provides easy access for application id, application version, resolution, environment, whether or not the platform is being emulated, info about the environment, etc
		if(Debug.isDebugBuild)
			DebugBuildInfo.Initialize();
		
		// Toggle VSync
		QualitySettings.vSyncCount = 1;
	
		// Default to hiding the cursor
		SetMouseCursor(false);
		
		// Set up the world before the player sees anything
		MenuActivator.Initialize(true);
		
		// Makes sure inputs are created and tied to identifiers in the InputManager
		InputManager.SetupControls();
		
		
		// A player with no last-played level or no recorded progress goes straight into the first
		// level of the first chapter. Everyone else gets the menu.
		if(ProgressManager.GetLastPlayedGUID() == null || ProgressManager.pCollection.chapters.Count == 0)
		{
			if(ProgressManager.lCollection.chapters.Count > 0)
			{
				if(ProgressManager.lCollection.chapters[0].levels.Count > 0)
				{
					// Lighting2D.ReInitialize is handed to the loader as a callback rather than
					// called here.
					SceneLoader.Loader.Load(ProgressManager.lCollection.chapters[0].levels[0].id, Lighting2D.ReInitialize);
				}
				else
				{
					Debug.LogError("The level collection does not contain any levels in the first chapter");
				}
			}
			else
			{
				Debug.LogError("The level collection does not contain any chapters");
			}
		}
		else
		{
			// Set up the world before the player sees anything
			MenuActivator.OpenMenu();	
		}
	}
	
	/// Quick toggle for mouse cursor hide/show
	public static void SetMouseCursor(bool activate = true)
	{
		if(!activate)
		{
			Cursor.visible = false;
			// Locked keeps the pointer hidden and pinned. Passing true restores both.
			Cursor.lockState = CursorLockMode.Locked;
		}
		else
		{
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
		}
	}
}
