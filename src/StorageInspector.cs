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

	public static Repository repository
	{
		get { return instance; }
	}

	public static void InstantiateInspector()
	{
		if (instance == null) instance = new Repository();
	}
}
