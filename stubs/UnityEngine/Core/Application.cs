// Stand-in for the Unity engine's Time, Application, Screen, Cursor and QualitySettings, written for this project: values advanced or kept by the host.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)(EngineHost.inFixed ? EngineHost.fixedTime : EngineHost.time); } }
		public static float deltaTime { get { return EngineHost.inFixed ? fixedDeltaTime : EngineHost.deltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static float unscaledTime { get { return (float)EngineHost.unscaledTime; } }
		public static float unscaledDeltaTime { get { return EngineHost.unscaledDeltaTime; } }
		public static float timeSinceLevelLoad { get { return (float)(EngineHost.time - EngineHost.levelLoadTime); } }
	}

	public enum RuntimePlatform
	{
		WindowsPlayer = 2
	}

	public enum SystemLanguage
	{
		English, French
	}

	public static class Application
	{
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Always WindowsPlayer here, whatever system runs the program.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		/// <summary>
		/// Always English here, unlike Unity, which reports the operating system's language.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		/// <summary>
		/// Fixed at "1.0" here, unlike Unity, which returns the version set for the build.
		/// </summary>
		public static string version { get { return "1.0"; } }
		public static string bundleIdentifier { get { return "com.game.player"; } }
		public static int loadedLevel { get { return EngineHost.loadedLevel; } }
		public static string loadedLevelName { get { return EngineHost.loadedLevel >= 0 ? EngineHost.scenes[EngineHost.loadedLevel].Key : ""; } }

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= EngineHost.scenes.Count)
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
			else
				EngineHost.pendingLevel = index;
		}
		public static void LoadLevel(string name) { LoadLevel(IndexOf(name)); }
		static int IndexOf(string name)
		{
			for (int i = 0; i < EngineHost.scenes.Count; i++)
				if (EngineHost.scenes[i].Key == name)
					return i;
			return -1;
		}

		public static void Quit() { EngineHost.Quit(); }
		/// <summary>
		/// Only prints the URL; Unity opens it with the system's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.Print("url: " + url); }
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	// Kept in PlayerPrefs under the keys a Unity player uses, so a restart keeps the window settings.
	public static class Screen
	{
		const string widthKey = "Screenmanager Resolution Width", heightKey = "Screenmanager Resolution Height", fullKey = "Screenmanager Is Fullscreen mode";
		static readonly Resolution monitor = new Resolution { width = 1920, height = 1080 };
		static bool full;
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get { return full; } set { full = value; PlayerPrefs.SetInt(fullKey, value ? 1 : 0); } }
		/// <summary>
		/// Fixed at 1920 by 1080 here; Unity reports the display's actual current mode.
		/// </summary>
		public static Resolution currentResolution { get { return monitor; } }
		// The display modes of the stand-in's monitor, smallest first as Unity lists them.
		public static Resolution[] resolutions
		{
			get
			{
				int[] sizes = { 800, 600, 1024, 768, 1280, 720, 1280, 1024, 1366, 768, 1600, 900, 1920, 1080 };
				var list = new Resolution[sizes.Length / 2];
				for (int i = 0; i < list.Length; i++)
					list[i] = new Resolution { width = sizes[i * 2], height = sizes[i * 2 + 1] };
				return list;
			}
		}
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			PlayerPrefs.SetInt(widthKey, width);
			PlayerPrefs.SetInt(heightKey, height);
			fullScreen = fullscreen;
		}
		internal static void Restore()
		{
			width = PlayerPrefs.GetInt(widthKey, monitor.width);
			height = PlayerPrefs.GetInt(heightKey, monitor.height);
			full = PlayerPrefs.GetInt(fullKey, 1) != 0;
		}
		static Screen() { Restore(); }
	}

	public enum CursorLockMode
	{
		None,
		Locked
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
		public static CursorLockMode lockState { get; set; }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}
}
