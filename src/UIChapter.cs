/*
 * Drives one chapter page. StartUpChapter looks up the chapter by index in UILevelManager's level
 * collection, passes its name to the header and its levels to the selectors, and sets up the
 * page's PreviewController. AnimateIn and AnimateOut play Animator clips and switch the cached
 * "Open" bool.
 */
using UnityEngine;

public class UIChapter : MonoBehaviour
{
    public Animator animator;

    [HideInInspector]
    public UISelectors selectors;

    [HideInInspector]
    public PreviewController previewController;

    [HideInInspector]
    public HeaderElement header;

    private LevelCollectionChapter chapter;
    private string chapterName;

    private int m_OpenParameterId;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        // The parameter id is hashed once so the Animator calls do not hash the string each time.
        m_OpenParameterId = Animator.StringToHash("Open");
    }

    private void OnEnable()
    {
        // The page starts in the deactivated pose each time it is enabled.
        animator.Play("A_ui_chapterDeactivated");
    }

    private void OnDisable()
    {
        animator.SetBool(m_OpenParameterId, false);
        animator.Play("A_ui_chapterDeactivated");
    }

    // Set up the chapter with the way it should look and function
    public void StartUpChapter(int index, int selectIndex = -1, bool active = true)
    {
        chapter = UILevelManager.instance.lCollection.chapters[index];
        chapterName = chapter.displayName;

        // Set up the header text
        header = GetComponentInChildren<HeaderElement>();
        // The header shows the chapter's display name in upper case.
        header.StartUpHeader(chapterName.ToUpper());

        // Set the buttons and their target level
        selectors = GetComponentInChildren<UISelectors>();
        selectors.StartUpSelectors(chapter.levels);

        // Set up the preview controller
        previewController = GetComponentInChildren<PreviewController>();
        previewController.IsEnabled = active;

        // A selectIndex of -1 means nothing is selected. A locked chapter ignores the index, and
        // SelectButton runs here without a sound.
        if (previewController.IsEnabled && selectIndex != -1)
        {
            previewController.SelectButton(selectIndex);
        }
    }

    public void AnimateIn()
    {
        animator.Play("A_ui_chapterDeactivated");
        animator.SetBool(m_OpenParameterId, true);
    }

    public void AnimateOut(float direction)
    {
        // UILevelMenu passes its vertical input here: a negative value plays the down clip, and
        // zero or positive plays the up clip.
        if (direction < 0f)
        {
            animator.Play("A_ui_chapterDown");
        }
        else
        {
            animator.Play("A_ui_chapterUp");
        }

        animator.SetBool(m_OpenParameterId, false);
    }
}
