using System.Linq;

/// <summary>
/// Where the player stands in the chapter of the last played level (the first chapter when none).
/// </summary>
public class LastPlayedData
{
	public LevelCollectionChapter chapter;
	public bool isAllowedToPlayLastStoryLevel;
	public bool isLastStoryLevelPlayed;
	public int storyLevelId = -1;
	public int nextLevelId = -1;

	LevelCollectionContainer lCollection;
	int chapterIndex, levelIndex;

	public LastPlayedData(LevelCollectionContainer lCollection, ProgressCollection pCollection, string guid)
	{
		this.lCollection = lCollection;
		int[] at = guid == null ? null : lCollection.GetChapterIndicesByLevelGUID(guid);
		if(at == null)
		{
			at = new int[] { 0, -1 };
		}
		chapterIndex = at[0];
		levelIndex = at[1];
		chapter = lCollection.CloneChapter(chapterIndex);
		isAllowedToPlayLastStoryLevel = pCollection.storyProgress[chapterIndex] == 1f;
		LevelCollectionLevel story = chapter.levels.LastOrDefault(l => l.name.Contains("_story_"));
		if(story != null)
		{
			storyLevelId = story.id;
			isLastStoryLevelPlayed = pCollection.GetCompletedLevelGUIDs(chapter).Contains(story.guid);
		}
		nextLevelId = GetNextLevel().id;
	}

	/// <summary>
	/// The level after the last played one, going on to the next chapter (the first after the last).
	/// </summary>
	public LevelCollectionLevel GetNextLevel()
	{
		if(levelIndex + 1 < chapter.levelCount)
		{
			return chapter.levels[levelIndex + 1];
		}
		return lCollection.chapters[(chapterIndex + 1) % lCollection.chapters.Count].levels[0];
	}
}
