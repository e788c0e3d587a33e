/*
 * Caches the last-played progress record and the completed level GUIDs of its chapter in static
 * fields. Each is loaded on first read, and both are reloaded whenever an instance is enabled.
 */
using UnityEngine;

public class LastPlayedContainer : MonoBehaviour
{
	public static LastPlayedData lastPlayedData
	{
		get
		{
			if(_lastPlayedData == null)
			{
				_lastPlayedData = ProgressManager.GetLastPlayedData();
			}
			return _lastPlayedData;
		}
	}
	private static LastPlayedData _lastPlayedData = null;
	public static string[] completedLevelGUIDs
	{
		get
		{
			if(_completedLevelGUIDs == null)
			{
				// Reading lastPlayedData first means the chapter record is loaded on demand too.
				_completedLevelGUIDs = ProgressManager.pCollection.GetCompletedLevelGUIDs(lastPlayedData.chapter);
			}
			return _completedLevelGUIDs;
		}
	}
	private static string[] _completedLevelGUIDs;
	void OnEnable()
	{
        _lastPlayedData = ProgressManager.GetLastPlayedData();
        _completedLevelGUIDs = ProgressManager.pCollection.GetCompletedLevelGUIDs(_lastPlayedData.chapter);
    }
}
