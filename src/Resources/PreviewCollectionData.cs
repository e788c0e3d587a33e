using UnityEngine;

/// <summary>
/// The level previews ("LevelCollection/PreviewCollectionData"): a blank sprite for each level of the catalogue.
/// </summary>
public static class PreviewCollectionData
{
	public static GameObject Build()
	{
		GameObject root = new GameObject("PreviewCollectionData");
		PreviewCollectionContainer container = root.AddComponent<PreviewCollectionContainer>();
		GameObject catalogue = Resources.Load(LevelCollectionContainer.LEVELPREFABPATH, typeof(GameObject)) as GameObject;
		foreach (LevelCollectionChapter chapter in catalogue.GetComponent<LevelCollectionContainer>().chapters)
		{
			foreach (LevelCollectionLevel level in chapter.levels)
			{
				container.guids.Add(level.guid);
				container.sprites.Add(MainMenuPrefab.Blank("preview_" + level.name));
			}
		}
		return root;
	}
}
