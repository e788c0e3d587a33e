/*
 * Chapter button with a progress slider and a glow image. When pressed, it either opens the
 * chapter's level or reports how many levels are still locked. Setting progress moves the slider
 * and unlocks the button once the value reaches 1; the progress setter never sets isPlayable back
 * to false. Awake must run before progress is used, because Awake finds the slider and resets
 * progress to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChapterSelectorButton : SelectorButton {
    private bool _playable = false;
    private Slider slider;
    
    public Image glowImage;

    public float progress {
        get {
           return slider.normalizedValue;
        }
        set {
            slider.normalizedValue = value;
            // Only an exact 1 unlocks. A value such as 0.999 leaves isPlayable unchanged, and a
            // lower value does not clear it.
            if(value == 1f) {
                isPlayable = true;
            }
        }
    }

    public bool isPlayable {
        get {
            return _playable;
        }
        set {
            _playable = value;
        }
    }

    public void SetGlow(bool active) {
        glowImage.gameObject.SetActive(active);
    }

    protected override void Awake () {
        Image[] images = GetComponentsInChildren<Image>();
        this.image = GetComponent<Image>();
        defaultSprite = this.image.sprite;
        // Takes the third Image found on this object and its children (index 2), so the prefab's
        // hierarchy order decides which image glows. With fewer than three images this index
        // throws.
        glowImage = images[2];
        SetGlow(false);
        slider = transform.GetComponentInChildren<Slider>();
        progress = 0f;
    }

    protected override void OnEnable () {
        base.OnEnable();
    }

    public override void LoadLevel(System.Action callbackSuccess = null, System.Action callbackFail = null) {
        if(level.name != null) {
            if(isPlayable) {
                if (callbackSuccess != null) {
                    callbackSuccess();
                }
                // The success callback runs before the menu closes and the scene load starts.
                MenuActivator.CloseMenu(false);
                SceneLoader.Loader.Load(level.id, Lighting2D.ReInitialize);
            } else {
                if(callbackFail != null) {
                    callbackFail();
                }
                //show popup "you must beat X more levels to unlock this"
                UILockedNotification.Show(ProgressManager.pCollection.GetLevelsLeftCount(level.guid));
            }
        }
    }
}
