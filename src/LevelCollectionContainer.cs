/*
 * Holds the campaign's chapters of levels, plus levels outside any chapter, loaded from a prefab
 * under Resources, and answers lookups by name, id or guid. Load and LoadByPrefab refill the lists
 * from the prefab; both drop chapters without levels and make the first level of the first chapter
 * the startup level when none is set. Lookups scan chapters in order, return the first match and
 * ignore unboundLevels; only GetAllLevels can include them. Two methods return chapter copies with
 * cloned levels, so edits to those copies leave the stored levels unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class LevelCollectionContainer:MonoBehaviour
{
	/// <summary>
	/// Resources path of the prefab that both loaders read; it has no file extension, as
	/// Resources.Load expects.
	/// </summary>
	public static string LEVELPREFABPATH = "LevelCollection/LevelCollectionData";
	public List<LevelCollectionChapter> chapters = new List<LevelCollectionChapter>();
	public List<LevelCollectionLevel> unboundLevels = new List<LevelCollectionLevel>();
	
	/// <summary>
	/// Null until a loader falls back to the first level of the first chapter.
	/// </summary>
	public LevelCollectionLevel startupLevel = null;
	
	/// <summary>
	/// Returns the guid of the level scene found by name
	/// </summary>
	/// <param name="levelName">Level name.</param>
	public string GetSceneGUIDByName(string levelName)
	{
		// Compares against level.name, which reads the linked scene's name when a scene is set.
		foreach(var chapter in chapters)
		{
			foreach(var level in chapter.levels)
			{
				if(level.name == levelName)
				{
					return level.guid;
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Returns the guid of the level scene found by id
	/// </summary>
	/// <param name="id">Level id.</param>
	public string GetSceneGUIDById(int id)
	{
		// Levels default to id -1, so searching for -1 can match any level whose id was never set.
		foreach(var chapter in chapters)
		{
			foreach(var level in chapter.levels)
			{
				if(level.id == id)
				{
					return level.guid;
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Gets the level object by finding the object bound by guid
	/// </summary>
	/// <returns>The by GUID.</returns>
	/// <param name="guid">Unique Identifier.</param>
	public LevelCollectionLevel GetLevelByGUID(string guid)
	{
		foreach(var chapter in chapters){
			foreach(var level in chapter.levels){
				if(level.guid == guid){
					return level;
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Returns a copy of the matching chapter with cloned levels and the level's index in it, so
	/// the third level gives index 2; no match gives (null, -1).
	/// </summary>
	public KeyValuePair<LevelCollectionChapter, int> GetLevelAndChapterByLevelGUID(string guid){
		foreach(var chapter in chapters){
			for(int i = 0; i < chapter.levels.Count;i++){
				var level = chapter.levels[i];
				if(level.guid == guid){
					return new KeyValuePair<LevelCollectionChapter, int>(new LevelCollectionChapter(){
						displayName = chapter.displayName,
						guid = chapter.guid,
						levels = chapter.levels.Select((LevelCollectionLevel item)=>item.Clone()).ToList()
					}, i);
				}
			}
		}
		return new KeyValuePair<LevelCollectionChapter, int>(null, -1);
	}
	/// <summary>
	/// Throws for an index outside chapters; the copy's levels are clones.
	/// </summary>
	public LevelCollectionChapter CloneChapter(int index) {
		var chapter = chapters[index];
		return new LevelCollectionChapter(){
			displayName = chapter.displayName,
			guid = chapter.guid,
			levels = chapter.levels.Select((LevelCollectionLevel level)=>level.Clone()).ToList()
		};
	}
	/// <summary>
	/// Returns {chapterIndex, levelIndex}, e.g. {1, 0} for the first level of the second chapter,
	/// or null; the indices refer to the list after empty chapters were dropped.
	/// </summary>
	public int[] GetChapterIndicesByLevelGUID(string guid){
		for(int i = 0; i < chapters.Count;i++){
			var chapter = chapters[i];
			for(int j = 0; j < chapter.levels.Count;j++){
				var level = chapter.levels[j];
				if(level.guid == guid){
					return new int[]{i,j};
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Returns the level inside a given chapter
	/// </summary>
	/// <returns>The level in the chapter with the given guid.</returns>
	/// <param name="chapter">chapter.</param>
	/// <param name="guid">Unique Identifier.</param>
	public LevelCollectionLevel GetLevelInChapterByGUID(LevelCollectionChapter chapter, string guid)
	{
		foreach(var level in chapter.levels){
			if(level.guid == guid){
				return level;
			}
		}
		return null;
	}
	/// <summary>
	/// Gets the chapter using only the guid as the identifier
	/// </summary>
	/// <returns>The chapter with the given guid.</returns>
	/// <param name="guid">Unique Identifier.</param>
	public LevelCollectionChapter GetChapterByGUID(string guid,bool hollowCopy = true){
		foreach(var chapter in chapters){
			if(chapter.guid == guid){
				// With hollowCopy the result carries only name and guid, plus the empty level list
				// from the default constructor; otherwise the stored chapter itself is returned.
				if(hollowCopy){
					return new LevelCollectionChapter(){
						displayName = chapter.displayName,
						guid = chapter.guid
					};
				}
				return chapter;
			}
		}
		return null;
	}
	public string[] GetChapterLevelNames(){
		// The first pass sizes the array and the second fills it in chapter order.
		int cnt = 0;
		foreach(var chapter in chapters){
			cnt += chapter.levels.Count;
		}
		var arr = new string[cnt];
		
		cnt = 0;
		foreach(var chapter in chapters){
			foreach(var level in chapter.levels){
				arr[cnt] = level.name;
				cnt++;
			}
		}
		return arr;
	}
	public List<string> GetChapterLevelNamesList(){
		var list = new List<string>();
		foreach(var chapter in chapters){
			foreach(var level in chapter.levels){
				list.Add(level.name);
			}
		}
		return list;
	}
	/// <summary>
	/// With onlyChapters false, unbound levels follow all chapter levels.
	/// </summary>
	public List<LevelCollectionLevel> GetAllLevels(bool onlyChapters = true){
		var list = new List<LevelCollectionLevel>();
		foreach(var chapter in chapters){
			foreach(var level in chapter.levels){
				list.Add(level);
			}
		}
		if(!onlyChapters) {
			foreach(var level in unboundLevels){
				list.Add(level);
			}
		}
		return list;
	}
	
	public static LevelCollectionContainer LoadByPrefab() {
		// The prefab is the asset itself, not an instance, so the lists set below are written back
		// onto its component.
		GameObject levelCollectionContainerPrefab = Resources.Load(LEVELPREFABPATH, typeof(GameObject)) as GameObject;
		LevelCollectionContainer levelCollectionContainer = null;
		if(levelCollectionContainerPrefab != null && levelCollectionContainerPrefab.GetComponent<LevelCollectionContainer>()){
			levelCollectionContainer = levelCollectionContainerPrefab.GetComponent<LevelCollectionContainer>();

			var chapters = new List<LevelCollectionChapter>();
			var unboundLevels = new List<LevelCollectionLevel>();
			for(int i = 0; i < levelCollectionContainer.unboundLevels.Count; i++){
				unboundLevels.Add(levelCollectionContainer.unboundLevels[i]);
			}
			for(int i = 0; i < levelCollectionContainer.chapters.Count; i++) {
				var chapter = levelCollectionContainer.chapters[i];
				List<LevelCollectionLevel> levels = new List<LevelCollectionLevel>();
				for(int j = 0; j < chapter.levels.Count; j++) {
					levels.Add(chapter.levels[j]);
				}
				// Chapters with no levels are dropped, so level counts of 3, 0 and 2 leave two
				// chapters.
				if(levels.Count > 0){
					chapter.levels = levels;
					chapters.Add(chapter);
				}
			}
			levelCollectionContainer.unboundLevels = unboundLevels;
			levelCollectionContainer.chapters = chapters;

			
			if(levelCollectionContainer.startupLevel == null && levelCollectionContainer.chapters.Count > 0 && levelCollectionContainer.chapters[0].levels.Count > 0){
				levelCollectionContainer.startupLevel = levelCollectionContainer.chapters[0].levels[0];
			}
		}else{
		    // Without the prefab or its component, a container with empty lists is returned.
		    levelCollectionContainer = new LevelCollectionContainer();
			levelCollectionContainer.chapters = new List<LevelCollectionChapter>();
			levelCollectionContainer.unboundLevels = new List<LevelCollectionLevel>();
		}
		return levelCollectionContainer;
	}
	/// <summary>
	/// Filters the same way as LoadByPrefab but copies into this instance; the chapter objects are
	/// still shared with the prefab's component, which also gets their new level lists.
	/// </summary>
	public void Load() {
		GameObject levelCollectionContainerPrefab = Resources.Load(LEVELPREFABPATH, typeof(GameObject)) as GameObject;
		if(levelCollectionContainerPrefab != null && levelCollectionContainerPrefab.GetComponent<LevelCollectionContainer>()){
			var levelCollectionContainer = levelCollectionContainerPrefab.GetComponent<LevelCollectionContainer>();
			
			var chapters = new List<LevelCollectionChapter>();
			var unboundLevels = new List<LevelCollectionLevel>();
			for(int i = 0; i < levelCollectionContainer.unboundLevels.Count; i++){
				unboundLevels.Add(levelCollectionContainer.unboundLevels[i]);
			}
			for(int i = 0; i < levelCollectionContainer.chapters.Count; i++) {
				var chapter = levelCollectionContainer.chapters[i];
				List<LevelCollectionLevel> levels = new List<LevelCollectionLevel>();
				for(int j = 0; j < chapter.levels.Count; j++) {
					levels.Add(chapter.levels[j]);
				}
				if(levels.Count > 0){
					chapter.levels = levels;
					chapters.Add(chapter);
				}
			}
			this.unboundLevels = unboundLevels;
			this.chapters = chapters;
			// The prefab's startup level is kept when set; otherwise the first level of the first
			// kept chapter is used.
			this.startupLevel = levelCollectionContainer.startupLevel;
			
			if(this.startupLevel == null && this.chapters.Count > 0 && this.chapters[0].levels.Count > 0){
				this.startupLevel = this.chapters[0].levels[0];
			}
		}else{
			// Without the prefab the lists are emptied, and startupLevel keeps its old value.
			this.chapters = new List<LevelCollectionChapter>();
			this.unboundLevels = new List<LevelCollectionLevel>();
		}
	}
}
