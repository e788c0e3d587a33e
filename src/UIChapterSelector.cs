/*
 * Chapter indicator in the selector list. Its alpha marks the focused chapter, a lock image (child
 * 2) shows while the chapter is not playable, and a Slider shows progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChapterSelector : MonoBehaviour
{
    public float activeOpacity = 1f;
    public float inactiveOpacity = 0.2f;

    public bool _active;
    public bool _playable;

    private Slider slider;
    private GameObject image;
    private CanvasGroup canvasGroup;

    public bool isActive
    {
        get
        {
            return _active;
        }
        set
        {
            if (value)
            {
                canvasGroup.alpha = activeOpacity;
            }
            else
            {
                canvasGroup.alpha = inactiveOpacity;
            }
            _active = value;
        }
    }

    public bool isPlayable
    {
        get
        {
            return _playable;
        }
        set
        {
            // The lock image is the third child and is visible exactly when the chapter is not
            // playable.
            image.SetActive(!value);
            _playable = value;
            if (!_playable)
            {
                // Marking a chapter unplayable clears its progress to 0.
                slider.normalizedValue = 0f;
            }
        }
    }

    public float progress
    {
        get
        {
            return slider.normalizedValue;
        }
        set
        {
            // Progress writes are ignored unless the chapter is playable, so isPlayable has to be
            // set before progress, as UILevelMenu.Setup does.
            if(isPlayable)
                slider.normalizedValue = value;
        }
    }

    private void Awake()
    {
        slider = transform.GetComponent<Slider>();
        image = transform.GetChild(2).gameObject;
        canvasGroup = transform.GetComponent<CanvasGroup>();
        // Each indicator starts dimmed to inactiveOpacity.
        isActive = false;
    }

    private void Start()
    {

    }
}
