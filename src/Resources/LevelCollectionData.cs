using System;
using UnityEngine;

/// <summary>
/// The level catalogue ("LevelCollection/LevelCollectionData"): chapters in play order, each with
/// two gameplay levels (one holding a mind image, "_m") and its story level last.
/// </summary>
public static class LevelCollectionData
{
	// Each chapter's name, then its levels.
	internal static readonly string[][] chapters =
	{
		new[] { "Denial", "L_denial_01", "L_denial_02_m", "L_denial_story_01" },
		new[] { "Anger", "L_anger_01", "L_anger_02_m", "L_anger_story_01" },
		new[] { "Bargaining", "L_bargaining_01", "L_bargaining_02_m", "L_bargaining_story_ending" }
	};

	public static GameObject Build()
	{
		GameObject root = new GameObject("LevelCollectionData");
		LevelCollectionContainer container = root.AddComponent<LevelCollectionContainer>();
		foreach(string[] names in chapters)
		{
			LevelCollectionChapter chapter = new LevelCollectionChapter(names[0]) { guid = "chapter-" + names[0].ToLowerInvariant() };
			for(int i = 1; i < names.Length; i++)
			{
				// The id is the scene's build index.
				chapter.levels.Add(new LevelCollectionLevel { name = names[i], guid = "level-" + names[i].Substring(2), id = Array.IndexOf(SceneList.names, names[i]) });
			}
			container.chapters.Add(chapter);
		}
		return root;
	}
}
