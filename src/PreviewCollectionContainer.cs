using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level preview images, one sprite per level GUID, kept on the Resources prefab at PREVIEWPREFABPATH.
/// </summary>
public class PreviewCollectionContainer : MonoBehaviour
{
	public static string PREVIEWPREFABPATH = "LevelCollection/PreviewCollectionData";
	public List<string> guids = new List<string>();
	public List<Sprite> sprites = new List<Sprite>();

	/// <summary>
	/// The component on the loaded prefab asset; an empty collection when the prefab is missing.
	/// </summary>
	public static PreviewCollectionContainer LoadByPrefab()
	{
		GameObject prefab = Resources.Load(PREVIEWPREFABPATH, typeof(GameObject)) as GameObject;
		if (prefab != null && prefab.GetComponent<PreviewCollectionContainer>())
		{
			return prefab.GetComponent<PreviewCollectionContainer>();
		}
		return new PreviewCollectionContainer();
	}

	/// <summary>
	/// Null when no preview is stored for the GUID; SelectorButton then shows its default sprite.
	/// </summary>
	public Sprite GetSpriteByGUID(string guid)
	{
		int index = guids.IndexOf(guid);
		return index >= 0 ? sprites[index] : null;
	}
}
