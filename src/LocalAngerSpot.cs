using System.IO;
using UnityEngine;

/// <summary>
/// A pulsing circular trigger whose radius feeds the shatter meter every frame.
/// </summary>
public class LocalAngerSpot : MonoBehaviour, ITriggerable, IResettable
{
    public enum AnimationBehavior
    {
        AlwaysPlay,
        PlayWhenTriggered,
        PauseWhenTriggered
    }

    public enum StartSize
    {
        FromCurrentTime, Small, Big, MediumAndGrowing, MediumAndShrinking
    }

    public float minRadius = 5.0f;
    public float maxRadius = 5.0f;
    // The time to go from max to min and back max
    public float pulsateCycleDuration = 1.0f;
    // How fast would the shatter meter reach 100% (max) if the player was sitting withing a Shatter Shield zone and none of the other borders around them was affecting the shatter meter?
    public float shatterStrength = 5.0f;

    public float currentTime;
    public StartSize simpleStartSize;
    public AnimationBehavior animationBehavior;

    bool isTriggered;
    CircleCollider2D circleCollider;
    Transform visuals;
    Material visualsMaterial;
    Animation myAnim;
    float storedAnimationTime = -1.0f;

    void Awake()
    {
        myAnim = GetComponent<Animation>();
        circleCollider = GetComponent<CircleCollider2D>();
        Utilities.Assert(circleCollider != null);
        circleCollider.isTrigger = true;
        visuals = transform.Find("Visuals_Radius");
        visualsMaterial = visuals.GetComponent<Renderer>().material;
    }

    void Start()
    {
        switch (simpleStartSize)
        {
            case StartSize.FromCurrentTime:
                // Nothing to do
                break;
            case StartSize.Small:
                // If we end the 4th quadrant of the cycle, we were just below the middle and are at the minimum
                currentTime = 3.0f * pulsateCycleDuration / 4.0f;
                break;
            case StartSize.Big:
                // If we end the 1st quadrant of the cycle, we were just above the middle and are at the maximum
                currentTime = pulsateCycleDuration / 4.0f;
                break;
            case StartSize.MediumAndGrowing:
                // If we are at the start of the cycle then we were just at the middle before and we growing 
                currentTime = 0.0f;
                break;
            case StartSize.MediumAndShrinking:
                // If we were at the middle of the cycle then we are at the middle then we are shrinking 
                currentTime = pulsateCycleDuration / 2.0f;
                break;
        }
        // Applies the starting radius to the visuals before the first frame. The collider radius
        // is only updated in Update.
        UpdateSize();
    }

    void Update()
    {
        // While frozen the radius stops advancing, but the meter still receives this spot's last
        // collider radius.
        var shatter = LevelManager.Instance().angerShatterizer;
        if (LevelManager.Instance().freezeObjects)
        {
            if (myAnim != null && !IsAnimationPaused())
            {
                PauseAnimation();
            }

            if (shatter != null)
            {
                shatter.UpdateLocally(circleCollider, transform.position, shatterStrength, circleCollider.radius);
            }
        }
        else
        {
            if (myAnim != null)
            {
                StartStopAnimation();
            }

            // Spins the visuals at 10 degrees per second.
            visuals.Rotate(Vector3.forward, Time.deltaTime * 10.0f);
            currentTime += Time.deltaTime;
            var currentRadius = UpdateSize();

            circleCollider.radius = currentRadius;
            if (shatter != null)
            {
                // Keep adding to the strongest one.
                shatter.UpdateLocally(circleCollider, transform.position, shatterStrength, currentRadius);
            }

            visualsMaterial.SetFloat("_NoiseMoveFactor", currentRadius);
        }
    }

    private float UpdateSize()
    {
        // Repeat keeps the phase in [0, 1), so currentTime can grow without bound.
        // pulsateCycleDuration must not be zero.
        var t = Mathf.Repeat(currentTime / pulsateCycleDuration, 1.0f) * 2 * Mathf.PI;
        // With min 2, max 6 and duration 1, a time of 0.25 gives sin 1 and radius 6. Times 0 and
        // 0.5 give 4, and 0.75 gives 2.
        var currentRadius = Mathf.Lerp(minRadius, maxRadius, Mathf.Sin(t) * 0.5f + 0.5f);

        visuals.localScale = Vector3.one * currentRadius * 2.0f;
        // The visual scale is the diameter plus a fixed 2.1, so a radius of 4 gives a scale of
        // 10.1.
        visuals.localScale += Vector3.one * 2.1f;
        return currentRadius;
    }

    /// <summary>
    /// Changes the playing state only on a transition. Speed 0 means paused.
    /// </summary>
    private void StartStopAnimation()
    {
        if (IsAnimationPaused())
        {
            switch (animationBehavior)
            {
                case AnimationBehavior.AlwaysPlay:
                    PlayAnimation();
                    break;
                case AnimationBehavior.PlayWhenTriggered:
                    if (isTriggered)
                    {
                        PlayAnimation();
                    }
                    break;
                case AnimationBehavior.PauseWhenTriggered:
                    if (!isTriggered)
                    {
                        PlayAnimation();
                    }
                    break;
            }
        }
        else
        {
            switch (animationBehavior)
            {
                case AnimationBehavior.AlwaysPlay:
                    // Do nothing. Anim should always be playing.
                    break;
                case AnimationBehavior.PlayWhenTriggered:
                    if (!isTriggered)
                    {
                        PauseAnimation();
                    }
                    break;
                case AnimationBehavior.PauseWhenTriggered:
                    if (isTriggered)
                    {
                        PauseAnimation();
                    }
                    break;
            }
        }
    }

    private void PlayAnimation()
    {
        myAnim[myAnim.clip.name].speed = 1.0f;
        myAnim.Play();
    }

    private void PauseAnimation()
    {
        // Sets the speed to 0 instead of stopping, so the clip time is kept and IsAnimationPaused
        // can detect the pause.
        myAnim[myAnim.clip.name].speed = 0.0f;
    }

    private bool IsAnimationPaused()
    {
        return myAnim[myAnim.clip.name].speed == 0.0f;
    }

    public void Trigger(bool activated)
    {
        isTriggered = activated;
    }


    void OnEnable()
    {
        // -1 means no time has been stored since the last restore.
        if (storedAnimationTime >= 0.0f)
        {
            myAnim[myAnim.clip.name].time = storedAnimationTime;
        }
    }

    void OnDisable()
    {
        if (myAnim != null)
        {
            storedAnimationTime = myAnim[myAnim.clip.name].time;
        }
    }

    public void SaveObjectState(BinaryWriter writer)
    {
        writer.Write(transform.position);
        writer.Write(currentTime);
        writer.Write(isTriggered);
    }

    public void RestoreObjectState(BinaryReader reader)
    {
        // Expects a Rigidbody2D on this object.
        GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        transform.position = reader.ReadVector3();
        currentTime = reader.ReadSingle();
        isTriggered = reader.ReadBoolean();

        // Restarts the clip and clears the stored time, so OnEnable won't jump back to a
        // pre-restore time.
        if (myAnim != null)
        {
            myAnim.Stop();
            myAnim.Rewind();
            storedAnimationTime = -1.0f;
        }
        UpdateSize();
    }
}
