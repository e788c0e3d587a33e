/*
 * Tracks the furthest chapter level reached, stored as an index into the level collection's
 * ordered name list under the "levelProgress" key. CheckLevel loads the collection and the name
 * list on first use, then raises the stored index only when the given level lies further on.
 */
using UnityEngine;
using System.Collections.Generic;

//Has to be stored using PlayerPrefs. Does not belong in Save-/Load-Game since it needs to be accessed from Main Menu.

public static class GameProgress {

    private static LevelCollectionContainer lCollection;
    private static List<string> levelNames;

    public static void CheckLevel(string inLevelName)
    {
        if (lCollection == null)
        {
            lCollection = LevelCollectionContainer.LoadByPrefab();
        }
        if (levelNames == null)
        {
            levelNames = lCollection.GetChapterLevelNamesList();
        }

        if (levelNames.Contains(inLevelName))
        {
            // Progress never goes down: revisiting the level at index 2 while progress is 5 leaves
            // progress at 5.
            if (GetLevelProgress() < levelNames.IndexOf(inLevelName))
            {
                SetLevelProgress(levelNames.IndexOf(inLevelName));
            }
        }
        else
        {
            Debug.LogWarning("LEVEL DOES NOT EXIST IN LevelCollectionContainer.cs! Y u no fix!?");
        }
    }

    public static int GetLevelProgress()
    {
        return PlayerPrefs.GetInt("levelProgress", 0);
    }

    public static void SetLevelProgress(int inLevelProgress)
    {
        PlayerPrefs.SetInt("levelProgress", inLevelProgress);
    }

}
