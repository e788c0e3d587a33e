/*
 * Groups levels into a named chapter and counts them, treating any level whose name contains
 * "_story_" as a story level and the rest as gameplay levels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
/// <summary>
/// This is a chapter for the level collection with all levels sorted properly
/// </summary>
public class LevelCollectionChapter
{
	public string guid;
	public string displayName;
	public List<LevelCollectionLevel> levels;
	public LevelCollectionChapter ()
	{
		this.displayName = string.Empty;
		this.levels = new List<LevelCollectionLevel>();
	}
	public LevelCollectionChapter (string displayName)
	{
		this.displayName = displayName;
		this.levels = new List<LevelCollectionLevel>();
	}
	public LevelCollectionChapter(List<LevelCollectionLevel> levels, string displayName = "")
	{
		this.displayName = displayName;
		// Stores the caller's list itself, not a copy.
		this.levels = levels;
	}
	public int levelCount{
		get{
			return levels.Count;
		}
	}
	public int gameplayLevelCount{
		get{
			// For example, 10 levels of which 2 are story levels give 8.
			return levelCount-storyLevelCount;
		}
	}
	public int storyLevelCount{
		get{
			int count = 0;
			foreach(var level in levels){
				if(level.name.Contains("_story_")){
					count++;
				}
			}
			return count;
		}
	}
}
