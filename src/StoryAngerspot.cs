/*
 * Shows a pulsating anger zone. The "Visuals_Radius" child spins and is scaled to a radius that
 * grows from zero by 0.2 per call. Once the radius reaches maxRadius, it swings between minRadius
 * and maxRadius along a sine wave over each pulsateCycleDuration. The same radius also drives the
 * material's noise movement.
 */
using UnityEngine;

public class StoryAngerspot : MonoBehaviour {
    public enum StartSize {
        FromCurrentTime,
        Small,
        Big,
        MediumAndGrowing,
        MediumAndShrinking,
    }

    public float minRadius = 5;
    public float maxRadius = 5;
    public float pulsateCycleDuration = 1f;

    public float currentTime = 0;

    public StartSize simpleStartSize;

    private float growRadius = 0.0f;

    private Transform visuals;
    private Material visualsMaterial;

    private void Awake() {
        visuals = transform.Find("Visuals_Radius");
        visualsMaterial = visuals.GetComponent<Renderer>().material;
    }

    private void Start() {
        // Picks a starting phase on the sine: a quarter cycle is the peak (Big), three quarters is
        // the trough (Small), and zero and half are the midpoint while rising and falling.
        switch (simpleStartSize) {
        case StartSize.FromCurrentTime:
            break;
        case StartSize.Small:
            currentTime = 3f * pulsateCycleDuration / 4f;
            break;
        case StartSize.Big:
            currentTime = pulsateCycleDuration / 4f;
            break;
        case StartSize.MediumAndGrowing:
            currentTime = 0;
            break;
        case StartSize.MediumAndShrinking:
            currentTime = pulsateCycleDuration / 2f;
            break;
        }
        UpdateSize();
    }

    private void Update() {
        visuals.Rotate(Vector3.forward, Time.deltaTime * 10);
        currentTime += Time.deltaTime;
        float noiseMoveFactor = UpdateSize();
        visualsMaterial.SetFloat("_NoiseMoveFactor", noiseMoveFactor);
    }

    private float UpdateSize() {
        float radius;
        // Growth is counted per call, not per second: with maxRadius 5, the pulse begins after
        // about 25 calls, including the one from Start.
        if (growRadius >= maxRadius) {
            float currentCycleTime = Mathf.Repeat(currentTime/pulsateCycleDuration, 1f) * 2 * Mathf.PI;
            radius = Mathf.Lerp(minRadius, maxRadius, Mathf.Sin(currentCycleTime)*0.5f + 0.5f);
        } else {
            radius = growRadius;
            growRadius += 0.2f; // grow by 1 every 5 frames
        }
        // The scale is the diameter plus a fixed 2.1, so a radius of 5 gives a scale of 12.1 on
        // each axis.
        visuals.localScale = Vector3.one * radius * 2;
        visuals.localScale += Vector3.one * 2.1f;
        return radius;
    }
}
