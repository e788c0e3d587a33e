using UnityEngine;
using UnityEngine.UI;

public class ExposeScrollValue : MonoBehaviour {

    private ScrollRect srect;
    public Vector2 nScroll = Vector2.zero;

    // Use this for initialization
    private void Awake() {
        srect = GetComponent<ScrollRect>();
    }

    // Update is called once per frame
    private void Update() {
        // Forced every frame it differs, so user scrolling is undone; change the position through
        // nScroll.
        if (srect.normalizedPosition != nScroll) {
            srect.normalizedPosition = nScroll;
        }
    }
}
