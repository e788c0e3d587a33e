/*
 * Starts a fresh game from the first level of chapter 0. Create wipes stored progress and
 * last-played keys, seeds a new ProgressCollection with that level, closes the menu and loads its
 * scene. Submit calls Create directly when there is little progress. Otherwise it shows the
 * NewGame panel, whose answer arrives through CreateNewGame.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class UINewGame : MonoBehaviour
{
	public UIMenu menu;

	public void CreateNewGame(bool shouldCreate)
	{
		if (shouldCreate)
		{
			Create();
		}
		GoBack();
	}

	private void Create()
	{
		// With no chapter or level to start from, stored progress is left untouched.
		if (ProgressManager.lCollection.chapters.Count == 0 || ProgressManager.lCollection.chapters[0].levelCount == 0)
		{
			return;
		}
		StorageInspector.repository.SetString("HasDied", "false");
		ProgressManager.Delete();
		string lastPlayedLevelKey = "InBetween_InBetweenLastPlayedLevel";
		string progressKey = "InBetween_InBetweenProgress";
		if (PlayerPrefs.HasKey(lastPlayedLevelKey))
		{
			PlayerPrefs.DeleteKey(lastPlayedLevelKey);
		}
		if (PlayerPrefs.HasKey(progressKey))
		{
			PlayerPrefs.DeleteKey(progressKey);
		}
		LevelCollectionLevel levelCollectionLevel = ProgressManager.lCollection.chapters[0].levels[0];
		ProgressManager.pCollection = new ProgressCollection(ProgressManager.lCollection);
		ProgressManager.AddLevel(levelCollectionLevel.id);
		StorageInspector.repository.SetString("InBetweenLastPlayedLevel", levelCollectionLevel.guid);
		AudioManager.Instance().PlayMusic(null, 0f, false);
		MenuActivator.CloseMenu(false);
		SceneLoader.Loader.Load(levelCollectionLevel.id, Lighting2D.ReInitialize);
	}

	public void Submit()
	{
		// No chapters of progress, or exactly one level in the first, skips the confirmation
		// panel.
		if (ProgressManager.pCollection.chapters.Count == 0 || ProgressManager.pCollection.chapters[0].levelCount == 1)
		{
			Create();
		}
		else
		{
			UIMenu.activeState = (int)UIMenu.States.NewGame;
		}
	}

	private void GoBack()
	{
		menu.GoBack();
	}
}
