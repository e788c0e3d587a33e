/*
 * Wraps a Slider as a loading bar. It hides itself at Start, and SetLoadingBarValue shows it and
 * sets its value.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoadingBar : MonoBehaviour
{
    private Slider slider;

    public float Value { get { return slider.normalizedValue; } set { slider.normalizedValue = value; } }

    public void SetActive(bool active = true)
    {
        // Hiding the bar resets its value to 0, so it starts empty the next time it is shown.
        if (!active)
            Value = 0f;
        gameObject.SetActive(active);
    }

    // Use this for initialization
    private void Start()
    {
        slider = GetComponent<Slider>();
        SetActive(false);
    }

    public void SetLoadingBarValue(float v)
    {
        // The bar is made visible before the value is written.
        SetActive(true);
        Value = v;
    }
}
