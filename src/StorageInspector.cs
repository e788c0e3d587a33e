using UnityEngine;

/// <summary>
/// The game's save storage: string values kept in PlayerPrefs under "InBetween_" + key.
/// </summary>
public static class StorageInspector
{
	public class Repository
	{
		const string prefix = "InBetween_";

		public string GetString(string key, string defaultValue)
		{
			return PlayerPrefs.GetString(prefix + key, defaultValue);
		}

		public void SetString(string key, string value)
		{
			PlayerPrefs.SetString(prefix + key, value);
			PlayerPrefs.Save();
		}
	}

	static Repository instance;

	// Made on first use too, so a level started without L_Startup can still save.
	public static Repository repository
	{
		get
		{
			InstantiateInspector();
			return instance;
		}
	}

	public static void InstantiateInspector()
	{
		if (instance == null) instance = new Repository();
	}
}
