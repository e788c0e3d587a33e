/*
 * Makes a Light2D pulse: its range swings around its starting range by up to sizeChange, and its
 * colour can swing between color1 and color2 over time.
 */
using UnityEngine;

public class AnimateLight2D : MonoBehaviour
{

    public float sizeChangeSpeed = 1f;
    public float sizeChange;
    public float colorChangeSpeed;
    public Color color1;
    public Color color2;

    Light2D _light;
    float orgRange;

    void Start()
    {
        _light = GetComponent<Light2D>();
        orgRange = _light.lightRange;
    }

    void Update()
    {
        _light.lightRange = orgRange + Mathf.Sin(Time.time * sizeChangeSpeed) * sizeChange;
        if (colorChangeSpeed != 0.0f)
        {
            // Color.Lerp clamps t to 0..1, so the colour holds at color1 for the half of each
            // cycle where the sine is negative.
            _light.lightColor = Color.Lerp(color1, color2, Mathf.Sin(Time.time * colorChangeSpeed));
        }
    }

}
