/*
 * Runs a three-image slide carousel that previews the level buttons of one chapter and tracks
 * which button is highlighted. Keyboard input, polled through intervalManager only while IsActive,
 * and swipes forwarded to OnSwipe both just store a step of -1 or +1 in changeValue. Update
 * consumes that step once per frame by calling SelectButton, which wraps counter and starts
 * MoveLeft or MoveRight. The Animator's state-exit behaviour then calls OnAnimationEnd, which
 * moves the new sprite into the centre image and clears animating. Update reads buttons, so
 * SetPreviewControllerButtons has to supply the array first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PreviewController : MonoBehaviour
{
    public EventSystem eventSystem;
    public MenuAudio menuAudio;

    private InputIntervalManager intervalManager;

    private Animator animator;
    private SelectorButton[] buttons;
    private PreviewElement[] previews;
    private int counter;
    private bool animating;
    /// <summary>
    /// Set from outside: UIChapter and UILevelMenu.Setup make it true for playable chapters and
    /// false for locked ones, and Update reads it to allow or refuse steps.
    /// </summary>
    private bool _IsEnabled;
    private bool _IsActive;
    /// <summary>
    /// Pending step of -1, 0 or +1 written by the input handlers; Update resets it to 0 every
    /// frame, so a step arriving during an animation is dropped rather than queued.
    /// </summary>
    private int changeValue;

    public bool IsEnabled
    {
        get { return _IsEnabled; }
        set { _IsEnabled = value; }
    }

    public bool IsActive
    {
        get { return _IsActive; }

        set
        {
            // only show preview sprites if this UI is active
            if (value)
            {
                // The first two children are alternative views: child 0 for an enabled chapter,
                // child 1 for a disabled one. Both are hidden while inactive, so IsEnabled must
                // already be set when IsActive is assigned.
                if (IsEnabled)
                {
                    transform.GetChild(0).gameObject.SetActive(true);
                    transform.GetChild(1).gameObject.SetActive(false);
                }
                else
                {
                    transform.GetChild(0).gameObject.SetActive(false);
                    transform.GetChild(1).gameObject.SetActive(true);
                }
            }
            else
            {
                transform.GetChild(0).gameObject.SetActive(false);
                transform.GetChild(1).gameObject.SetActive(false);
            }

            _IsActive = value;
        }
    }

    public SelectorButton GetSelectedButton()
    {
        // Locked or unfocused chapters yield null, which
        // UILevelMenu.GetSelectedButtonFromActiveChapter passes straight on.
        if (IsActive && IsEnabled)
            return buttons[counter];
        return null;
    }

    private void SetButtonAnimation(int c)
    {
        // Exactly one button, index c, plays Highlighted; every other one is put back to Normal.
        for (var i = 0; i < buttons.Length; i++)
        {
            if (i != c)
                buttons[i].GetComponent<Animator>().Play("Normal");
            else
                buttons[i].GetComponent<Animator>().Play("Highlighted");
        }
    }

    public void SelectButton(int c, bool ShouldPlaySound = false)
    {
        // The direction comes from comparing the requested index with the old counter, before
        // wrapping. With 4 buttons and counter 3, SelectButton(4) wraps counter to 0 and slides
        // right; from counter 0, SelectButton(-1) sets counter to 3 and slides left. Any c above
        // the last index wraps to 0, and c equal to counter takes the left branch.
        if (c > counter)
        {
            if (c > buttons.Length - 1)
                counter = 0;
            else
                counter = c;
            MoveRight(ShouldPlaySound);
        }
        else
        {
            if (c < 0)
                counter = buttons.Length - 1;
            else
                counter = c;
            MoveLeft(ShouldPlaySound);
        }

        SetButtonAnimation(counter);
    }

    public void OnSwipe(SwipeGesture.Info info)
    {
        SwipeGesture.Info.Direction direction = info.intention;

        // Swipes are ignored while a slide is playing, and they only set a step while this
        // controller is the focused chapter.
        if (direction != SwipeGesture.Info.Direction.None && !animating)
        {
            // do not increase the counter when swiping to the left
            if (direction == SwipeGesture.Info.Direction.Left)
            {
                direction = SwipeGesture.Info.Direction.None;
                if (IsActive)
                    changeValue = -1;
            }
            // increase counter when swiping to the right
            else if (direction == SwipeGesture.Info.Direction.Right)
            {
                direction = SwipeGesture.Info.Direction.None;
                if (IsActive)
                    changeValue = 1;
            }
        }
    }

    private void Awake()
    {
        animator = GetComponent<Animator>();
        // Later code uses previews[0] as the left slot, [1] as the centre slot and [2] as the
        // right slot, so the child order of the PreviewElements matters.
        previews = GetComponentsInChildren<PreviewElement>();
        intervalManager = new InputIntervalManager();
        menuAudio = GetComponent<MenuAudio>();

        if (eventSystem == null)
        {
            eventSystem = FindObjectOfType<EventSystem>();
        }

        // Confirm loads the highlighted level and plays the select sound through the success
        // callback, or the error sound if the load is refused. A locked chapter plays only the
        // error sound.
        intervalManager.OnActionPressed = () =>
        {
            if (IsEnabled)
            {
                buttons[counter].LoadLevel(() => { menuAudio.PlaySelectRaw(); }, () => { menuAudio.PlayErrorRaw(); });
            }
            else
            {
                menuAudio.PlayErrorRaw();
            }
        };
        // Only the sign of v matters: any positive value steps right and any negative value steps
        // left.
        intervalManager.OnLeftRightPressed = (v) =>
        {
            // do nothing on 0
            if (v == 0)
            {
                return;
            }
            // Go to the right
            if (v > 0f)
            {
                changeValue = 1;
            }
            else // Go to the left
            {
                changeValue = -1;
            }
        };
    }

    public void SetPreviewControllerButtons(SelectorButton[] btns)
    {
        buttons = btns;
        // The first button's sprite seeds the centre image. An empty array leaves the previews
        // unchanged.
        if (buttons.Length > 0)
        {
            previews[1].sprite = buttons[0].levelSprite;
        }
    }

    public void MoveLeft(bool shouldPlaySound)
    {
        animating = true;
        // The incoming sprite goes into the left slot before the slide-in starts. counter is
        // copied into the Animator so OnAnimationEnd can later tell which sprite ended in the
        // centre. animating stays true until that callback.
        previews[0].sprite = buttons[counter].levelSprite;
        animator.SetInteger("counter", counter);
        animator.Play("A_ui_previewLeftIn");
        if (!shouldPlaySound)
        {
            return;
        }
        menuAudio.PlayDownRaw();
        
    }

    public void MoveRight(bool shouldPlaySound)
    {
        animating = true;
        // Mirror of MoveLeft: it uses the right slot, the right slide-in clip and the up sound.
        previews[2].sprite = buttons[counter].levelSprite;
        animator.SetInteger("counter", counter);
        animator.Play("A_ui_previewRightIn");
        if (!shouldPlaySound)
        {
            return;
        }
        menuAudio.PlayUpRaw();
    }

    private void Update()
    {
        // Polling comes first so that a step pressed this frame is applied in the same frame
        // below.
        if (IsActive)
        {
            intervalManager.Update();
        }

        if (IsAllowedToChange())
        {
            if (changeValue != 0)
            {
                SelectButton(counter + changeValue, true);

                UILockedNotification.Hide();
            }
        }
        else if (!IsEnabled && changeValue != 0)
        {
            menuAudio.PlayErrorRaw();
        }

        changeValue = 0;
        //reset button animation when disabled
        if (!IsEnabled || !IsActive)
        {
            // Highlights are reset every frame while the chapter is locked or unfocused, which
            // undoes SetButtonAnimation.
            for (var i = 0; i < buttons.Length; i++)
            {
                buttons[i].GetComponent<Animator>().Play("Normal");
            }
        }
    }

    private bool IsAllowedToChange()
    {
        // A change is allowed only when buttons are assigned, the chapter is enabled and no slide
        // is running.
        if (buttons == null)
            return false;
        if (!IsEnabled)
            return false;
        if (!animating)
            return true;

        return false;
    }

    //when the animation ends, the previewImages shift so we update their position
    public void OnAnimationEnd()
    {
        // The index comes from the Animator parameter stored by MoveLeft or MoveRight, not from
        // counter.
        var lastIndex = animator.GetInteger("counter");
        previews[1].sprite = buttons[lastIndex].levelSprite;

        animating = false;
    }
}
