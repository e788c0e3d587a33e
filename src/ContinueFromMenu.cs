/*
 * Continue button that ignores clicks for half a second after it is enabled, measured in unscaled
 * time so a zero time scale does not stall it. In scene index 0 it continues from the last played
 * level, or starts the first level of the first chapter when none is recorded (-1). In any other
 * scene it only closes the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueFromMenu : MonoBehaviour {

    private UnityEngine.UI.Button btn;
    private float delayedTime = 0f;

    private void OnEnable() {
        delayedTime = Time.unscaledTime + 0.5f;
    }

    private void Awake() {
        btn = GetComponent<UnityEngine.UI.Button>();
        btn.onClick.AddListener(() => {
            if (delayedTime < Time.unscaledTime) {
                Continue();
            }
        });
    }

    public static void Continue() {
        if (Application.loadedLevel == 0) {
            int levelID = ProgressManager.ContinueFromLastPlayed(false);
            if (levelID != -1) {
                AudioManager.Instance().PlayMusic(null);
                MenuActivator.CloseMenu(false);
                SceneLoader.Loader.Load(levelID, Lighting2D.ReInitialize);
            } else {
                AudioManager.Instance().PlayMusic(null);
                MenuActivator.CloseMenu(false);
                SceneLoader.Loader.Load(
                    ProgressManager.lCollection.chapters[0].levels[0].id,
                    Lighting2D.ReInitialize
                    );
            }
        } else {
            MenuActivator.CloseMenu(true);
        }
    }
}
