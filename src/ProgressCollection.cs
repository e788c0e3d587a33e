using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The completed levels of each catalogue chapter. A chapter is enabled when it is the first, holds a
/// completed level, or the previous story level is done; its story is playable at storyProgress 1.
/// </summary>
public class ProgressCollection
{
	public List<LevelCollectionChapter> chapters = new List<LevelCollectionChapter>();
	public int[] enabled;
	public float[] progress;
	public float[] storyProgress;

	LevelCollectionContainer lCollection;
	HashSet<string> completed = new HashSet<string>();
	// The completed levels of every chapter, enabled or not.
	List<LevelCollectionChapter> done;

	public ProgressCollection(LevelCollectionContainer lCollection)
	{
		this.lCollection = lCollection;
		Refresh();
	}

	/// <summary>
	/// Marks the catalogue level with this GUID completed; other GUIDs are ignored.
	/// </summary>
	public void AddLevel(string guid)
	{
		if(lCollection.GetLevelByGUID(guid) != null && completed.Add(guid))
		{
			Refresh();
		}
	}

	void Refresh()
	{
		int count = lCollection.chapters.Count;
		enabled = new int[count];
		progress = new float[count];
		storyProgress = new float[count];
		done = new List<LevelCollectionChapter>();
		bool lastStoryDone = false;
		int lastEnabled = -1;
		for(int i = 0; i < count; i++)
		{
			LevelCollectionChapter source = lCollection.chapters[i];
			LevelCollectionChapter chapter = lCollection.GetChapterByGUID(source.guid);
			foreach(LevelCollectionLevel level in source.levels)
			{
				if(completed.Contains(level.guid))
				{
					chapter.levels.Add(level);
				}
			}
			progress[i] = (float)chapter.levelCount / source.levelCount;
			storyProgress[i] = source.gameplayLevelCount == 0 ? 1f : (float)chapter.gameplayLevelCount / source.gameplayLevelCount;
			if(i == 0 || chapter.levelCount > 0 || lastStoryDone)
			{
				enabled[i] = 1;
				lastEnabled = i;
			}
			LevelCollectionLevel story = source.levels.LastOrDefault(l => l.name.Contains("_story_"));
			lastStoryDone = story != null && completed.Contains(story.guid);
			done.Add(chapter);
		}
		chapters = completed.Count == 0 ? new List<LevelCollectionChapter>() : done.GetRange(0, lastEnabled + 1);
	}

	/// <summary>
	/// Gameplay levels still to complete in the chapter holding this story level.
	/// </summary>
	public int GetLevelsLeftCount(string storyGuid)
	{
		int i = lCollection.GetChapterIndicesByLevelGUID(storyGuid)[0];
		return lCollection.chapters[i].gameplayLevelCount - done[i].gameplayLevelCount;
	}

	/// <summary>
	/// Matched by chapter GUID, so a cloned chapter works too.
	/// </summary>
	public string[] GetCompletedLevelGUIDs(LevelCollectionChapter chapter)
	{
		foreach(LevelCollectionChapter done in chapters)
		{
			if(chapter != null && done.guid == chapter.guid)
			{
				return done.levels.Select(l => l.guid).ToArray();
			}
		}
		return new string[0];
	}
}
