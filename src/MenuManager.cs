/*
 * Keeps one child menu item selected in the UI event system and plays select and deselect
 * animation clips on the items, moving the selection from up/down or left/right input. OnEnable
 * gathers the items and raises a start flag. In each Update, the InputIntervalManager is polled
 * first; its callback runs SetIndex, which moves the public index and wraps at either end. After
 * that, the chosen item is pushed to EventSystem.current whenever the selection, the index,
 * regained focus or the start flag calls for it. Select sets the index directly from an item, and
 * OnDisable resets it to 0.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{

    public MenuManagerItem[] items;
    public int index = 0;
    public bool useLeftRight = false;
    public string clipToPlayOnSelect = "Highlighted";
    public string clipToPlayOnDeselect = "Normal";

    InputIntervalManager inputManager;
    /// <summary>
    /// The index last pushed to the event system; Update compares it with index to notice a change.
    /// </summary>
    private int _index;
    /// <summary>
    /// Set when the application regains focus so the next Update selects the current item again.
    /// </summary>
    private bool focus;
    /// <summary>
    /// Raised by OnEnable so the first Update after enabling always selects and animates the
    /// current item.
    /// </summary>
    private bool start = false;

    /// <summary>
    /// A positive value steps back and a negative one steps forward; zero changes nothing. With
    /// three items, index 0 and val 1 gives 2, and index 2 and val -1 gives 0. invert flips the
    /// sign before the test, so the same input moves the other way.
    /// </summary>
    void SetIndex(float val, bool invert = false)
    {
        if (invert)
            val = -val;
        if (val > 0)
        {
            if (index > 0)
            {
                index--;
            }
            else
            {
                index = items.Length - 1;
            }
        }
        else if (val < 0)
        {
            if (index < items.Length - 1)
                index++;
            else
                index = 0;
        }
    }

    void Awake()
    {
        inputManager = new InputIntervalManager();
        // Only one callback is assigned, so only one axis pair moves the selection.
        if (!useLeftRight)
        {
            //Arrow input

            inputManager.OnUpDownPressed = delegate (float val)
            {
                SetIndex(val);
            };
        }
        else
        {
            inputManager.OnLeftRightPressed = delegate (float val)
            {
                SetIndex(val, true);
            };
        }
    }

    public void Select(GameObject item)
    {
        // If the object has no MenuManagerItem or is not in items, index is left as it was.
        var it = item.GetComponent<MenuManagerItem>();
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] == it)
            {
                index = i;
                return;
            }
        }
    }

    // Use this for initialization
    void OnEnable()
    {
        // Replaces any inspector array on every enable; Update reads items[index], so the menu
        // needs at least one MenuManagerItem child.
        items = transform.GetComponentsInChildren<MenuManagerItem>();
        start = true;
    }

    void OnDisable()
    {
        index = 0;
    }

    private void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            focus = true;
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // Clears the selection while paused; the focus flag set on return makes Update select
            // the item again.
            EventSystem.current.SetSelectedGameObject(null);
        }
    }

    // Update is called once per frame
    void Update()
    {
        inputManager.Update();

        //Selection
        var currentItem = items[index];
        var currentAnimator = currentItem.animator;

        var currentObject = currentItem.gameObject;
        // Reselects when something else took the event system's selection, when the index moved,
        // after regained focus, or on the first frame after enabling.
        if (EventSystem.current.currentSelectedGameObject != currentObject || _index != index || focus || start)
        {
            start = false;
            focus = false;
            _index = index;
            EventSystem.current.SetSelectedGameObject(currentObject);
            if (currentAnimator != null)
            {
                // Checking layer 0's current state keeps the select clip from restarting when it
                // is already playing.
                if (!currentAnimator.GetCurrentAnimatorStateInfo(0).IsName(clipToPlayOnSelect))
                    currentAnimator.Play(clipToPlayOnSelect);
            }
        }

        //Deselection
        for (int i = 0; i < items.Length; i++)
        {
            // Each item other than the selected one, if it has an animator, has the deselect clip
            // played on it every frame.
            if (i != index)
            {
                var otherAnimator = items[i].animator;
                if (null == otherAnimator)
                    continue;
                {
                    items[i].animator.Play(clipToPlayOnDeselect);
                }
            }
        }

    }
}
