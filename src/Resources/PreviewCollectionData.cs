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
				Texture2D texture = new Texture2D(1, 1);
				texture.name = "preview_" + level.name;
				container.guids.Add(level.guid);
				container.sprites.Add(Sprite.Create(texture, new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f)));
			}
		}
		return root;
	}
}
