/*
 * Sets the sibling ScrollRect's horizontal position to the public value on every physics step,
 * starting centred at 0.5, so dragging cannot hold it anywhere else.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreviewScroller : MonoBehaviour
{
    public float horizontalNormalizedPosition;
    private ScrollRect scroller;

    private void Awake()
    {
        scroller = GetComponent<ScrollRect>();
        horizontalNormalizedPosition = 0.5f;
    }

    private void FixedUpdate()
    {
        scroller.horizontalNormalizedPosition = horizontalNormalizedPosition;
    }
}
