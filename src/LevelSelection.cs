using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Builds a chapter header and a six-column level grid for each chapter under parent, then wires
/// explicit navigation across all grids.
/// </summary>
public class LevelSelection : MonoBehaviour {

    private Vector2 sizeDelta = new Vector2();
    private LevelCollectionContainer lCollection;
    private UnityEngine.UI.Button firstButton;
    private RectTransform parentRect;

    public ScrollRect scrollRect;

    public Transform parent;
    public GameObject chapterPanel;
    public GameObject levelButton;
    public GameObject levelGrid;

    // Use this for initialization
    private void Start () {

        if (parent == null) {
            parent = transform;
        }

        lCollection = LevelCollectionContainer.LoadByPrefab();
        parentRect = parent.GetComponent<RectTransform>();

        foreach (LevelCollectionChapter c in lCollection.chapters) {
            GameObject chapter = InstantiateUI(chapterPanel, parent);
            GameObject grid = InstantiateUI(levelGrid, parent);
            GridLayoutGroup grid_lg = grid.GetComponent<GridLayoutGroup>();
            // Six cells per row: each cell is a sixth of the parent width, e.g. 1200 gives 200.
            // The navigation below assumes the same six.
            grid_lg.cellSize = new Vector2(parentRect.rect.width / 6f, grid_lg.cellSize.y);
            chapter.GetComponentInChildren<Text>().text = c.displayName;

            foreach (LevelCollectionLevel l in c.levels) {
                GameObject levelbtn = InstantiateUI(levelButton, grid.transform);
                UnityEngine.UI.Button _btn = levelbtn.GetComponent<UnityEngine.UI.Button>();
                if (firstButton == null) {
                    firstButton = _btn;
                }
                Text txt = levelbtn.GetComponentInChildren<Text>();
                txt.text = l.name;
                // Copied to a local so the listener keeps this level's id.
                int id = l.id;
                _btn.onClick.AddListener(() => {
                    SceneLoader.Loader.Load(id, Lighting2D.ReInitialize);
                });

                //add a trigger so that we change the eventsystem's currentselectedgo in a proper manner
                //we don't want "selectonup" behaviour.

                EventTrigger trigger = levelbtn.GetComponent<EventTrigger>();
                EventTrigger.Entry selectEvent = new EventTrigger.Entry();
                selectEvent.eventID = EventTriggerType.Select;
                selectEvent.callback = new EventTrigger.TriggerEvent();
                RectTransform bTrans = _btn.GetComponent<RectTransform>();
                selectEvent.callback.AddListener((eventData) => {
                    // Only keyboard or controller selection scrolls; a mouse click this frame or
                    // any touch leaves the scroll alone.
                    if (!Input.GetMouseButtonDown(0) && Input.touchCount == 0) {
                        RectTransform bottomRect = parent.transform.GetChild(0).GetComponent<RectTransform>();
                        RectTransform topRect = parent.transform.GetChild(parent.transform.childCount - 1).GetComponent<RectTransform>();
                        // Maps the button's y between parent's first and last child onto 0..1 and
                        // inverts it, e.g. first 0, last -1000, button -250 gives 0.75.
                        float value = 1f - Remap(
                                    bTrans.position.y,
                                    bottomRect.position.y,
                                    topRect.position.y,
                                    0, 1);
                        
                        // Equal first and last y make the divisor zero; a NaN result leaves the
                        // scroll position unchanged.
                        if (!float.IsNaN(value)) {
                         scrollRect.verticalNormalizedPosition = value;
                         }
                        
                    }
                });

                trigger.triggers.Add(selectEvent);
            }
        }

        //This for loop sets all the buttons' navigation.
        GridLayoutGroup[] allGrids = parent.GetComponentsInChildren<GridLayoutGroup>();

        // Grids are walked in hierarchy order, so each chapter's last button links to the next
        // chapter's first and back.
        for(int i = 0; i < allGrids.Length; i++) {
            GridLayoutGroup currentGrid = allGrids[i];
            UnityEngine.UI.Button[] allGridButtons = currentGrid.GetComponentsInChildren<UnityEngine.UI.Button>();

            for(int j = 0; j < allGridButtons.Length; j++) {
                UnityEngine.UI.Button currentButton = allGridButtons[j];
                Navigation lvlNav = new Navigation();
                //Change to explicit
                lvlNav.mode = Navigation.Mode.Explicit;

                #region Set Left
                if (j >= 1) {
                    lvlNav.selectOnLeft = allGridButtons[j - 1];
                } else if (i - 1 >= 0) {
                    //Set the current button's lefthand navigation to the last item in the grid to the left/above
                    UnityEngine.UI.Button[] btnsOnLeft = allGrids[i - 1].GetComponentsInChildren<UnityEngine.UI.Button>();
                    if (btnsOnLeft != null && btnsOnLeft.Length > 0)
                        lvlNav.selectOnLeft = btnsOnLeft[btnsOnLeft.Length - 1];
                }
#endregion
                #region Set Right
                if (j <= allGridButtons.Length - 2) {
                    //Set the current buttons righthand navigation to the next button in this grid
                    lvlNav.selectOnRight = allGridButtons[j + 1];
                } else if (i + 1 < allGrids.Length) {
                        //Set the current button's righthand navigation to the first item in the grid to the right/below
                        UnityEngine.UI.Button[] btnsOnRight = allGrids[i + 1].GetComponentsInChildren<UnityEngine.UI.Button>();
                        if (btnsOnRight != null && btnsOnRight.Length > 0)
                            lvlNav.selectOnRight = btnsOnRight[0];
                }
                #endregion
                #region Set Up
                if (j >= 6) {
                    //Set the current button's up-button to the one 6 indexes earlier than itself
                    lvlNav.selectOnUp = allGridButtons[j - 6];
                } else if (i - 1 >= 0) {
                    //Set the current button's up-button to the last button in the grid above
                    UnityEngine.UI.Button[] btnsAbove = allGrids[i - 1].GetComponentsInChildren<UnityEngine.UI.Button>();
                    if (btnsAbove != null && btnsAbove.Length > 0)
                        lvlNav.selectOnUp = btnsAbove[btnsAbove.Length - 1];
                }
                #endregion
                #region Set Down
                if (j <= allGridButtons.Length - 7) {
                    //Set the current button's name down-button to the one 6 indexes away from itself
                    lvlNav.selectOnDown = allGridButtons[j + 6];
                }else if(Mathf.Ceil(j / 6) != Mathf.Ceil((allGridButtons.Length - 1) / 6)) {
                    lvlNav.selectOnDown = allGridButtons[allGridButtons.Length - 1];
                }else if (i + 1 < allGrids.Length) {
                    //Set the current button's down-button to the first button in the grid below
                    UnityEngine.UI.Button[] btnsBelow = allGrids[i + 1].GetComponentsInChildren<UnityEngine.UI.Button>();
                    if (btnsBelow != null && btnsBelow.Length > 0)
                        lvlNav.selectOnDown = btnsBelow[0];
                }
                #endregion

                //Assign the new navigation layout to the current button
                currentButton.navigation = lvlNav;
            }
        }


        // Needs at least one level in total; otherwise firstButton is still null here.
        firstButton.Select();
    }

    /// <summary>
    /// Linear map from [from1, to1] onto [from2, to2]; equal from1 and to1 divide by zero.
    /// </summary>
    public static float Remap (float value, float from1, float to1, float from2, float to2) {
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }

    public GameObject InstantiateUI(Object obj, Transform parent) {
        GameObject go = Instantiate(obj as GameObject);
        // worldPositionStays false keeps the prefab's local layout under the new parent.
        go.transform.SetParent(parent, false);
        return go;
    }

    // Update is called once per frame
    void Update () {
        // Cell widths are recomputed only when the parent rect changes size, which keeps six per
        // row.
        if (parentRect.rect.width != sizeDelta.x || parentRect.rect.height != sizeDelta.y) {
            sizeDelta = new Vector2(parentRect.rect.width, parentRect.rect.height);
            GridLayoutGroup[] grids = parent.GetComponentsInChildren<GridLayoutGroup>();

            foreach (GridLayoutGroup g in grids) {
                g.cellSize = new Vector2(sizeDelta.x / 6f, g.cellSize.y);
            }
        }
	}
}
