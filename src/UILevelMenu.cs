/*
 * Level-select menu. In Start it instantiates one selector indicator and one chapter page per
 * chapter in the level collection, then calls OnEnable. OnEnable restores the last played chapter
 * and level, and Setup applies saved progress: unlocking chapters, marking completed levels and
 * preparing story buttons. Update turns vertical axis input or up/down swipes into chapter
 * switches that wrap around and are throttled by InBetweenInputModule.actionsPerSecond. Left and
 * right swipes are passed to the focused chapter's PreviewController. The static chapterItems,
 * chapterIndex and swipe are shared with other code.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class UILevelMenu : MonoBehaviour
{
    public GameObject chapterSelector;
    public GameObject chapterUI;
    public GameObject chapterContainer;
    public MenuAudio menuAudio;

    // The Chapter Items
    public static UIChapter[] chapterItems;
    /// <summary>
    /// This array runs parallel to chapterItems, and both are indexed by chapter.
    /// </summary>
    public UIChapterSelector[] chapterSelectorItems;

    private Transform selectorContainer;
    /// <summary>
    /// It stays false until Start, so the OnEnable that runs before the chapters exist skips Setup.
    /// Start then sets it and calls OnEnable itself.
    /// </summary>
    private bool activate;
    public static bool swiping;
    public static int chapterIndex;

    /// <summary>
    /// Update consumes Up and Down and clears them. Left and Right are left as they are and matter
    /// only to the PreviewController.
    /// </summary>
    public static SwipeGesture.Info.Direction swipe = SwipeGesture.Info.Direction.None;
    public int levelIndex;

    public int lastActiveCounter;
    //catch end of the swiping motion
    private float swipeEnded;
    private bool endSwipe;
    /// <summary>
    /// Unscaled time before which vertical input is ignored.
    /// </summary>
    private float nextAction;


    /// <summary>
    /// Gets the selected button from active chapter. Returns null if it's invalid
    /// </summary>
    /// <returns>The selected button from active chapter.</returns>
    public static SelectorButton GetSelectedButtonFromActiveChapter()
    {
        // This returns null whenever the chapter at chapterIndex is locked or not focused.
        return chapterItems[chapterIndex].previewController.GetSelectedButton();
    }

    private void OnEnable()
    {
        swiping = false;

        int[] lastPlayedIndices = ProgressManager.GetLastPlayedChapterIndices ();
        if (lastPlayedIndices == null)
        {
            // Without saved indices, the menu falls back to chapter 0 and level 0.
            lastPlayedIndices = new int[2];
        }
         
        chapterIndex = lastPlayedIndices[0];
        levelIndex = lastPlayedIndices [1];

        if (activate)
        {
            Setup();
            ActivateSelectedChapter();
        }
    }

    #region swipe
    private void OnSwipeStart()
    {
        swiping = true;
    }

    private void OnNotHandlingSwipes()
    {
        swipeEnded = Time.unscaledTime;
        endSwipe = true;
    }

    private void OnSwipe(SwipeGesture.Info info)
    {
        swipe = info.intention;
        // The message goes to the focused chapter's PreviewController. DontRequireReceiver means
        // no error is raised if nothing handles it.
        chapterItems[chapterIndex].GetComponentInChildren<PreviewController>().SendMessage("OnSwipe", info, SendMessageOptions.DontRequireReceiver);
    }
    #endregion

    // Make sure only the selected chapter is activated
    // so the input doesn't behave unexpectedly
    private void ActivateSelectedChapter(bool selectFirstButton = false)
    {
        for (int i = 0; i < chapterItems.Length; i++)
        {
            PreviewController controller = chapterItems[i].gameObject.GetComponentInChildren<UISelectors>().pController;

            if (i != chapterIndex)
            {
                controller.IsActive = false;
            }
            else
            {
                // The first button is selected only in enabled chapters, and without a sound.
                if (selectFirstButton && controller.IsEnabled)
                {
                    controller.SelectButton(0);
                }

                // IsActive is set after selection. Its setter picks the visible child view
                // according to IsEnabled.
                controller.IsActive = true;
            }
        }
    }

    private void Awake()
    {
        selectorContainer = GetComponentInChildren<UIChapterSelectors>().transform;
    }

    // Update is called once per frame
    private void Update()
    {
        float currTime = Time.unscaledTime;

        //swiping motion ended
        if (endSwipe && currTime > swipeEnded + 0.1f)
        {
            swiping = false;
            endSwipe = false;
        }

        //get input
        float vertical =  InBetweenInputModule.GetAxesRaw(InBetweenInputModule.vAxes);
        bool shouldAct = false;
        // An up or down swipe overrides the axis value, with up counting as +1 and down as -1.
        if (swipe != SwipeGesture.Info.Direction.None)
            switch (swipe)
            {
                case SwipeGesture.Info.Direction.Up:
                    vertical = 1f;
                    swipe = SwipeGesture.Info.Direction.None;
                    break;
                case SwipeGesture.Info.Direction.Down:
                    vertical = -1f;
                    swipe = SwipeGesture.Info.Direction.None;
                    break;
            }

        if (vertical != 0f)
        {
            // Holding the axis repeats at actionsPerSecond. At 4 per second, the next switch comes
            // 0.25 s after the previous one.
            shouldAct = currTime > nextAction;
        }

        //act
        if (shouldAct)
        {
            // The old chapter is dimmed and animated out before the index changes, and the new one
            // is activated after.
            chapterSelectorItems[chapterIndex].isActive = false;
            chapterItems[chapterIndex].AnimateOut(vertical);
            if (vertical > 0f) //up
            {
                UILockedNotification.Hide();
                menuAudio.PlayUpRaw();
                // Up moves to the previous chapter and down to the next, both wrapping. With 3
                // chapters, up from 0 goes to 2 and down from 2 goes to 0.
                if (chapterIndex > 0)
                    chapterIndex--;
                else
                    chapterIndex = chapterItems.Length - 1;
            }
            else
            {
                UILockedNotification.Hide();

                menuAudio.PlayDownRaw();
                if (chapterIndex < chapterItems.Length - 1)
                    chapterIndex++;
                else
                    chapterIndex = 0;
            }
            ActivateSelectedChapter(true);
            chapterSelectorItems[chapterIndex].isActive = true;
            chapterItems[chapterIndex].AnimateIn();

            // The next allowed action is one action interval after now.
            nextAction = (currTime + 1f / InBetweenInputModule.actionsPerSecond);
        }
    }

    // Use this for initialization
    private void Start()
    {
        activate = true;

        var chapterCount = UILevelManager.instance.lCollection.chapters.Count;
        chapterItems = new UIChapter[chapterCount];
        chapterSelectorItems = new UIChapterSelector[chapterCount];

        for (int i = 0; i < chapterCount; i++)
        {
            // This uses the static Instantiate overload below, which keeps the prefab's local
            // layout values.
            UIChapterSelector chapterSelectorItem = Instantiate(chapterSelector, selectorContainer).GetComponent<UIChapterSelector>();
            GameObject chapterUIGameObject = Instantiate(chapterUI, chapterContainer.transform);
            UIChapter chapterUIScript = chapterUIGameObject.GetComponent<UIChapter>();
            
            chapterSelectorItem.isActive = true;
            // Each chapter starts disabled with nothing selected. Setup enables the playable
            // chapters later.
            chapterUIScript.StartUpChapter(i, -1, false);
            chapterSelectorItems[i] = chapterSelectorItem;
            chapterItems[i] = chapterUIScript;
        }


        // OnEnable is called by hand now that activate is true, so the first opening runs Setup
        // and activation.
        OnEnable();
    }

	//loads success marks and activates playable levels
	public void Setup()
	{
		ProgressCollection pCollection = ProgressManager.pCollection;

		for (int i = 0; i < chapterItems.Length; i++) {
			// Get the chapter selector for this chapter
			UIChapterSelector chapterSelector = chapterSelectorItems [i];
			UIChapter chapter = chapterItems [i];
			PreviewController pController = chapter.GetComponentInChildren<PreviewController> ();

			// The saved chapter gets its saved level selected and is animated in. Every other
			// indicator is dimmed.
			if (i == UILevelMenu.chapterIndex) {
				// If this chapter is the same as the one saved in playerprefs
				chapter.GetComponentInChildren<UISelectors> ().SelectButton (levelIndex);
				chapterSelector.isActive = true;
				chapter.AnimateIn();
			} else {
				chapterSelector.isActive = false;
			}

			// A chapter is playable only if the progress collection covers its index and its
			// enabled flag is 1.
			if (i < pCollection.chapters.Count && pCollection.enabled[i] == 1) {
				chapter.header.text = pCollection.chapters [i].displayName;
				chapterSelector.isPlayable = true;
				// isPlayable is set first, because progress writes are ignored while a chapter is
				// unplayable.
				chapterSelector.progress = pCollection.progress [i];

				pController.IsEnabled = true;
				// Every chapter is made inactive here. ActivateSelectedChapter, run after Setup in
				// OnEnable, focuses the right one.
				pController.IsActive = false;;
                ChapterSelectorButton storyButton = null;

				foreach (GameObject levelButton in chapter.selectors.buttons) {
					SelectorButton button = levelButton.GetComponent<SelectorButton> ();
					// Success is cleared and then set again only if the button's level guid
					// appears among the chapter's levels in the progress collection.
					button.success = false;
					
                    // The exact type is compared, so only plain ChapterSelectorButton instances
                    // count as the story button.
                    if(button.GetType() == typeof(ChapterSelectorButton))
                    {
                        storyButton = button as ChapterSelectorButton;
                        storyButton.progress = pCollection.storyProgress[i];

                        // The story button becomes playable only when the story progress is
                        // exactly 1.
                        if(pCollection.storyProgress[i] == 1f)
                        {
                            storyButton.isPlayable = true;
                        }
                        else
                        {
                            storyButton.isPlayable = false;
                        }
                    }
					foreach (LevelCollectionLevel level in pCollection.chapters[i].levels) {
						if (level.guid == button.level.guid) {
							button.success = true;
							break;
						}
					}
				}

                if(storyButton != null)
                {
                    // Glow marks a story button whose story is complete but whose level is not yet
                    // a success.
                    if(storyButton.success == false && pCollection.storyProgress[i] == 1f)
                    {
                        storyButton.SetGlow(true);
                    }
                    else
                    {
                        storyButton.SetGlow(false);
                    }
                    
                }

			} else {
				// Locked chapters get a fixed header, zero progress and a disabled controller.
				// Their story buttons are reset too.
				chapter.header.text = "[LOCKED]";
				chapterSelector.isPlayable = false;
				chapterSelector.progress = 0f;

				pController.IsEnabled = false;
				pController.IsActive = false;

				foreach( GameObject levelButton in chapter.selectors.buttons)
				{ 
					SelectorButton button = levelButton.GetComponent<SelectorButton> ();
					button.success = false;
                    if(button.GetType() == typeof(ChapterSelectorButton))
                    {
                        ChapterSelectorButton storyButton = button as ChapterSelectorButton;
                        storyButton.progress = 0f;
                        storyButton.isPlayable = false;
                    }
				}
			}
		}
	}

    public static GameObject Instantiate(Object obj, Transform parent)
    {
        GameObject GO = Instantiate(obj as GameObject);
        // worldPositionStays is false, so the instance keeps its prefab-local position, scale and
        // anchors under the new parent.
        GO.transform.SetParent(parent, false);
        return GO;
    }
}
