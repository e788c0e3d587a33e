/*
 * Slides this RectTransform horizontally by one rect width per button so it follows whichever
 * SelectorButton the EventSystem has selected. counter is the target index and _counter is the
 * index the slide started from. The motion is eased by curve over the time of its last key, and it
 * snaps exactly to the target when that time has passed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PreviewSlider : MonoBehaviour
{
    private RectTransform rTrans;

    public AnimationCurve curve;
    public int counter;
    private int _counter;
    private float timer;
    private bool animating;
    private float startTime;
    public EventSystem eventSystem;

    private SelectorButton[] buttons;

    private void Start()
    {
        rTrans = GetComponent<RectTransform>();
        // The buttons are gathered from two levels up, and their order defines the index each one
        // maps to.
        buttons = transform.parent.parent.GetComponentsInChildren<SelectorButton>();
    }

    private void FixedUpdate()
    {
        var selected = eventSystem.currentSelectedGameObject;
        if (selected != null)
            Debug.Log(selected.name);
        if (selected != null)
            if (selected.GetComponent<SelectorButton>())
            {
                var button = selected.GetComponent<SelectorButton>();
                for (var i = 0; i < buttons.Length; i++)
                {
                    if (button == buttons[i])
                    {
                        if (i != counter)
                        {
                            _counter = counter;
                            counter = i;
                            animating = true;
                            startTime = Time.time;
                            timer = 0f;
                        }
                        break;
                    }
                }
            }

        // This also starts a slide when counter is changed from outside, since it is a public
        // field.
        if (_counter != counter && !animating)
        {
            animating = true;
            startTime = Time.time;
            timer = 0f;
        }

        if (animating)
        {
            // dir is the signed number of widths to travel. For example, going from _counter 1 to
            // counter 3 gives dir -2, so x runs from -w toward -w + curve(t)·(-2w), which is -3w
            // when the curve ends at 1.
            var dir = 0;
            if (counter > _counter)
                dir = -(counter - _counter);
            else if (counter < _counter)
                dir = _counter - counter;

            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so timer advances by that
            // step while the elapsed Time.time sets the duration.
            if (Time.time - startTime < curve.keys[curve.keys.Length - 1].time)
            {
                var pos = rTrans.anchoredPosition;
                pos.x = -_counter * rTrans.rect.width + curve.Evaluate(timer) * (dir * rTrans.rect.width);
                rTrans.anchoredPosition = pos;
                timer += Time.deltaTime;
            }
            else
            {
                // The final snap puts the rect at -counter·width whatever value the curve ends on.
                rTrans.anchoredPosition = new Vector2(-counter * rTrans.rect.width, rTrans.anchoredPosition.y);
                animating = false;
                _counter = counter;
            }
        }
    }
}
