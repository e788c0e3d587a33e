/*
 * Button that loads the level of the selected button in UILevelMenu's active chapter. It does
 * nothing while that menu is swiping or when nothing is selected. The last instance to wake is
 * kept in a static field.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadLevelFromSelected : MonoBehaviour {

    public static LoadLevelFromSelected instance;

    // Use this for initialization
    void Awake () {
        UnityEngine.UI.Button btn = GetComponent<UnityEngine.UI.Button>();
        btn.onClick.AddListener(Click);
        instance = this;
    }

	void Click () {
        if (!UILevelMenu.swiping) {
            //get currentselectedgameobject, try to load it!
            SelectorButton currSelected = UILevelMenu.GetSelectedButtonFromActiveChapter();
            if (currSelected != null) {
                 // LoadLevel runs with no success or fail callbacks.
                 currSelected.LoadLevel();
            }
        }
    }

    void Update() {
    }
}
