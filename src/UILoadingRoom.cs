/*
 * Builds the loading room for the last played chapter from LastPlayedContainer's data. Start
 * creates one row container and adds one button per chapter level, marking each as completed or
 * not and as playable or not. It then selects one button through the current EventSystem.
 * LateUpdate keeps the main container aligned in x with parent every frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class UILoadingRoom : MonoBehaviour {

    public Transform parent;
    public Transform mainContainer;

    [Header ("Button Prefabs")]
    public GameObject story;
    public GameObject level;
    public GameObject lastStoryLevel;
    public GameObject lastStoryLevelDoor;

    [Header ("Container Prefab")]
    public GameObject container;

    /// <summary>
    /// One button per level of the last played chapter; the chapter's last story level gets the
    /// door when it may be played, and is selected then.
    /// </summary>
    void Start() {
        LastPlayedData data = LastPlayedContainer.lastPlayedData;
        string[] completed = LastPlayedContainer.completedLevelGUIDs;
        Transform row = AddContainer().transform;
        GameObject selected = null;
        foreach (LevelCollectionLevel lvl in data.chapter.levels) {
            bool lastStory = lvl.id == data.storyLevelId;
            GameObject button;
            if (lastStory) {
                // The door goes straight into mainContainer, outside the row, while the locked
                // last-story button goes into the row like the others.
                button = data.isAllowedToPlayLastStoryLevel ? AddButton(lastStoryLevelDoor) : AddLastLevelButton(row);
            } else {
                // Levels whose name contains "_story_" get the story button; all other levels
                // before the last story level get the plain level button.
                button = lvl.name.Contains("_story_") ? AddStoryButton(row) : AddLevelButton(row);
            }
            LoadingRoomButton roomButton = button.GetComponent<LoadingRoomButton>();
            roomButton.level = lvl;
            roomButton.success = completed.Contains(lvl.guid);
            // Only the last story level can be unplayable, and only when
            // isAllowedToPlayLastStoryLevel is false.
            roomButton.playable = !lastStory || data.isAllowedToPlayLastStoryLevel;
            // The first button is selected by default, and a playable last story level takes over
            // the selection. E.g. with levels A, B and a playable last story C, C ends up
            // selected; a locked C leaves A selected.
            if (selected == null || (lastStory && roomButton.playable)) {
                selected = button;
            }
        }
        // With no levels in the chapter, selected stays null and the selection is cleared.
        EventSystem.current.SetSelectedGameObject(selected);
    }

	// Update is called once per frame
	void LateUpdate () {
        // Copies only x from parent and keeps the container's own y and z. Running in LateUpdate
        // means moves made in any Update this frame are already included.
        mainContainer.position = new Vector3 (parent.transform.position.x, mainContainer.position.y, mainContainer.position.z);
	}

    public GameObject AddContainer() {
        return InstantiateUI(container, mainContainer);
    }

    /// <summary>
    /// A null trans falls back to mainContainer.
    /// </summary>
    private GameObject AddButton(GameObject buttonPrefab, Transform trans = null) {
        if (trans == null) {
            trans = mainContainer;
        }
        return InstantiateUI(buttonPrefab, trans);
    }

    public GameObject AddStoryButton(Transform trans = null) {
        return AddButton(story, trans);
    }

    public GameObject AddLevelButton(Transform trans = null) {
        return AddButton(level, trans);
    }
    public GameObject AddLastLevelButton(Transform trans = null) {
        return AddButton(lastStoryLevel, trans);
    }

    public GameObject InstantiateUI(Object obj, Transform parent) {
        GameObject go = Instantiate(obj as GameObject);
        // SetParent with worldPositionStays false keeps the prefab's local layout rather than its
        // world position.
        go.transform.SetParent(parent, false);
        return go;
    }

}
