using UnityEngine;

/// <summary>
/// On debug builds, logs once what build is running and where.
/// </summary>
public static class DebugBuildInfo
{
	static bool initialized;

	public static void Initialize()
	{
		if (initialized) return;
		initialized = true;
		Debug.Log("Build " + Application.bundleIdentifier + " " + Application.version + ", " + Screen.width + "x" + Screen.height + ", " + Application.platform);
	}
}
