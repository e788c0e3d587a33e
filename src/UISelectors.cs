/*
 * Builds one selector button per level under this transform, choosing the prefab by level name.
 * Story levels use storySelector, or endChapterSelector when last in the list; others use
 * levelSelector. Each SelectorButton gets its level and mind-image flag. The list is then passed
 * to the PreviewController found under the parent, and SelectButton forwards to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISelectors : MonoBehaviour
{
	public GameObject levelSelector;

	public GameObject storySelector;

	public GameObject endChapterSelector;

	public List<GameObject> buttons;

	public PreviewController pController;

	public void StartUpSelectors(List<LevelCollectionLevel> levels)
	{
		buttons = new List<GameObject>();
		for (int i = 0; i < levels.Count; i++)
		{
			LevelCollectionLevel levelCollectionLevel = levels[i];
			GameObject button = null;
			bool isStory = IsStoryLevel(levelCollectionLevel);
			button = ((!isStory) ? UILevelMenu.Instantiate(levelSelector, base.transform) : ((i == levels.Count - 1) ? UILevelMenu.Instantiate(endChapterSelector, base.transform) : UILevelMenu.Instantiate(storySelector, base.transform)));
			SelectorButton selectorButton = button.GetComponent<SelectorButton>();
			selectorButton.level = levelCollectionLevel;
			// The mind-image flag is set only for non-story levels.
			if (!isStory && HasMindImage(levelCollectionLevel))
			{
				selectorButton.hasMindimage = true;
			}
			buttons.Add(button);
		}
		pController = base.transform.parent.GetComponentInChildren<PreviewController>();
		pController.SetPreviewControllerButtons(ButtonsAsSelectorButtons());
	}

	public void SelectButton(int index)
	{
		pController.SelectButton(index, false);
	}

	/// <summary>
	/// A name containing "_story_" marks a story level; one ending in "_m" marks a mind image.
	/// </summary>
	public bool IsStoryLevel(LevelCollectionLevel level)
	{
		return level.name.Contains("_story_");
	}

	public bool HasMindImage(LevelCollectionLevel level)
	{
		return level.name.EndsWith("_m");
	}

	public SelectorButton[] ButtonsAsSelectorButtons()
	{
		List<SelectorButton> list = new List<SelectorButton>();
		foreach (GameObject button in buttons)
		{
			list.Add(button.GetComponent<SelectorButton>());
		}
		return list.ToArray();
	}
}
