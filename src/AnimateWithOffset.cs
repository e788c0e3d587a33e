using UnityEngine;

public class AnimateWithOffset : MonoBehaviour {

    private RectTransform rtrans;

    public Transform parent;

    [Range(0f, 100f)]
    public float maxRange = 0f;

    private float startParentPositionX;
    private float startPositionX;
    private float distanceX;

    private void Start () {
        startParentPositionX = parent.transform.localPosition.x;
        rtrans = transform as RectTransform;
        startPositionX = rtrans.anchoredPosition.x;
    }
	
	// Update is called once per frame
	void Update () {
        distanceX = Mathf.Abs(startParentPositionX - parent.transform.localPosition.x);
        // Anchored x shrinks to 0 as the parent moves from its start x, e.g. start 40, range 10,
        // moved 5 gives 20. Not moved keeps the start x, also with a range of 0.
        rtrans.anchoredPosition = new Vector2(
            startPositionX * (1f - (distanceX > 0f ? Mathf.Clamp01(distanceX / maxRange) : 0f)),
            rtrans.anchoredPosition.y
            );
	}
}
