/*
 * Fades a CanvasGroup as a parent transform moves horizontally away from the x position it had at
 * Awake. The first minDistanceX units of travel change nothing. Over the next maxRange units the
 * alpha changes linearly: it rises with onezero and falls with zeroone.
 */
using UnityEngine;

public class FadeByDistance : MonoBehaviour {

    public enum FadeType {
        onezero,
        zeroone
    }

    [Range (0f, 100f)]
    public float maxRange = 0f;

    [Range(0f, 100f)]
    public float minDistanceX = 0f;

    public Transform parent;
    public CanvasGroup cGroup;

    public FadeType fadetype = FadeType.onezero;

    private float startParentPositionX;
    private float distanceX;
    private float normalizedDistanceX;

    // Use this for initialization
    void Awake () {
        startParentPositionX = parent.transform.localPosition.x;
    }

    private float Remap(float value, float from1, float to1, float from2, float to2) {
        // Linear map of value from [from1, to1] onto [from2, to2]; e.g. value 15 from [10, 30]
        // onto [0, 1] gives 0.25. Equal from1 and to1 divides by zero.
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }
	
	// Update is called once per frame
	void Update () {
        distanceX = Mathf.Abs(startParentPositionX - parent.transform.localPosition.x);

        // Within minDistanceX the alpha is not touched, so moving back keeps the last value set.
        // E.g. min 10, range 20, distance 15 gives alpha 0.25 for onezero and 0.75 for zeroone.
        if (distanceX > minDistanceX) {
            normalizedDistanceX = Mathf.Clamp01(
                Remap(distanceX, minDistanceX, minDistanceX + maxRange, 0f, 1f)
                );

            if (fadetype == FadeType.onezero) {
                cGroup.alpha = normalizedDistanceX;
            } else {
                cGroup.alpha = 1f - normalizedDistanceX;
            }
        }
	}
}
