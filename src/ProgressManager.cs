using System.Linq;
using UnityEngine;

/// <summary>
/// The player's progress over the level catalogue, kept through StorageInspector.repository: the
/// completed level GUIDs (comma separated) and the GUID of the last played level.
/// </summary>
public static class ProgressManager
{
	const string progressKey = "InBetweenProgress";
	const string lastPlayedKey = "InBetweenLastPlayedLevel";

	static LevelCollectionContainer _lCollection;
	public static LevelCollectionContainer lCollection
	{
		get
		{
			if(_lCollection == null)
			{
				_lCollection = LevelCollectionContainer.LoadByPrefab();
			}
			return _lCollection;
		}
	}

	/// <summary>
	/// Read back from the repository on each get; setting saves it.
	/// </summary>
	public static ProgressCollection pCollection
	{
		get
		{
			ProgressCollection collection = new ProgressCollection(lCollection);
			foreach(string guid in StorageInspector.repository.GetString(progressKey, "").Split(','))
			{
				collection.AddLevel(guid);
			}
			return collection;
		}
		set
		{
			StorageInspector.repository.SetString(progressKey, string.Join(",", value.chapters.SelectMany(c => c.levels).Select(l => l.guid)));
		}
	}

	public static void Delete()
	{
		StorageInspector.repository.SetString(progressKey, "");
		StorageInspector.repository.SetString(lastPlayedKey, "");
	}

	/// <summary>
	/// Marks a level completed; -1 is the loaded scene. Scenes outside the catalogue are ignored.
	/// </summary>
	public static void AddLevel(int sceneId = -1)
	{
		string guid = lCollection.GetSceneGUIDById(sceneId == -1 ? Application.loadedLevel : sceneId);
		if(guid != null)
		{
			ProgressCollection collection = pCollection;
			collection.AddLevel(guid);
			pCollection = collection;
		}
	}

	public static void SetLastPlayedLevel(int sceneId = -1)
	{
		string guid = lCollection.GetSceneGUIDById(sceneId == -1 ? Application.loadedLevel : sceneId);
		if(guid != null)
		{
			StorageInspector.repository.SetString(lastPlayedKey, guid);
		}
	}

	public static string GetLastPlayedGUID()
	{
		string guid = StorageInspector.repository.GetString(lastPlayedKey, "");
		return string.IsNullOrEmpty(guid) ? null : guid;
	}

	public static LastPlayedData GetLastPlayedData()
	{
		return new LastPlayedData(lCollection, pCollection, GetLastPlayedGUID());
	}

	public static int[] GetLastPlayedChapterIndices()
	{
		string guid = GetLastPlayedGUID();
		return guid == null ? null : lCollection.GetChapterIndicesByLevelGUID(guid);
	}

	/// <summary>
	/// Scene id of the last played level, or -1; with load set it also loads that level.
	/// </summary>
	public static int ContinueFromLastPlayed(bool load)
	{
		string guid = GetLastPlayedGUID();
		LevelCollectionLevel level = guid == null ? null : lCollection.GetLevelByGUID(guid);
		if(level == null)
		{
			return -1;
		}
		if(load)
		{
			SceneLoader.Loader.Load(level.id, Lighting2D.ReInitialize);
		}
		return level.id;
	}

	/// <summary>
	/// The first level not yet completed after the given scene in its chapter (wrapping round),
	/// leaving out story levels when skipStoryLevels is set; with all done, the next one in order.
	/// </summary>
	public static LevelCollectionLevel GetNextLevel(int sceneId, bool skipStoryLevels)
	{
		int[] at = lCollection.GetChapterIndicesByLevelGUID(lCollection.GetSceneGUIDById(sceneId));
		if(at == null)
		{
			return lCollection.chapters[0].levels[0];
		}
		LevelCollectionChapter chapter = lCollection.chapters[at[0]];
		string[] done = pCollection.GetCompletedLevelGUIDs(chapter);
		LevelCollectionLevel next = null;
		for(int k = 1; k <= chapter.levelCount; k++)
		{
			LevelCollectionLevel level = chapter.levels[(at[1] + k) % chapter.levelCount];
			if(skipStoryLevels && level.name.Contains("_story_"))
			{
				continue;
			}
			if(!done.Contains(level.guid))
			{
				return level;
			}
			if(next == null)
			{
				next = level;
			}
		}
		return next ?? chapter.levels[at[1]];
	}
}
