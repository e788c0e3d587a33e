/*
 * Quit button that ignores clicks until 0.2 unscaled seconds after it was enabled, so a click
 * arriving right as the menu appears does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaveMenu : MonoBehaviour {

    private UnityEngine.UI.Button btn;
    private float delayedTime = 0f;

    private void OnEnable() {
        delayedTime = Time.unscaledTime + 0.2f;
    }

    private void Awake() {
        btn = GetComponent<UnityEngine.UI.Button>();
        btn.onClick.AddListener(() => {
            if(Time.unscaledTime > delayedTime) {
                Application.Quit();
            }
        });
    }
}
