/*
 * Makes a Light2D flicker. Each physics step has a flickerChance-in-100 chance to drop its alpha
 * to zero, and the alpha then climbs back at reactivateSpeed per second until it reaches the
 * original value.
 */
using UnityEngine;

public class FlickerLight2D : MonoBehaviour
{

    public int flickerChance = 10;
    public float reactivateSpeed = 5f;

    float orgAlpha;
    Light2D _light;
    bool doFlicker;

    void Start()
    {
        _light = GetComponent<Light2D>();
        orgAlpha = _light.lightColor.a;
    }

    void FixedUpdate()
    {
        // The integer Random.Range excludes its maximum, so it yields 0..99, and a chance of 10
        // means 10 percent per step.
        if (Random.Range(0, 100) < flickerChance && !doFlicker)
        {
            doFlicker = true;
            _light.lightColor.a = 0.0f;
        }
    }

    void Update()
    {
        if (doFlicker)
        {
            _light.lightColor.a += Time.deltaTime * reactivateSpeed;
            if (_light.lightColor.a >= orgAlpha)
            {
                _light.lightColor.a = orgAlpha;
                doFlicker = false;
            }
        }
    }

}
