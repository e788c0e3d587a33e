// Stand-in for the Steamworks SteamManager behaviour, written for this project: one persistent
// "SteamManager" object; the stand-in's Steam client counts as running once it exists.
using UnityEngine;

public class SteamManager : MonoBehaviour
{
	static SteamManager instance;

	static SteamManager() { EngineHost.onReset += () => instance = null; }

	public static bool Initialized { get { return instance != null; } }

	public static void InstantiateManager()
	{
		if (instance != null)
			return;
		GameObject go = new GameObject("SteamManager");
		instance = go.AddComponent<SteamManager>();
		DontDestroyOnLoad(go);
	}
}
