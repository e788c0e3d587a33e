using UnityEngine;
using UnityEngine.Assertions;
using System.IO;

/// <summary>
/// A kinematic platform moving between startPosition and endPosition with easing, ping-ponging when
/// loop is set.
/// </summary>
public class AutomatedPlatform : MonoBehaviour, ITriggerable, IResettable
{
    public enum TriggerBehavior
    {
        MoveForever, // Trigger(true) sets "activated" to true. Trigger(false) has no effect.
        StopForever, // Analogous to MoveForever.
        MoveWhileTriggered, // "activated" assumes the value of the function parameter.
        StopWhileTriggered, // Analogous to MoveWhileTriggered.
        Toggle // Trigger(true) toggles the value of "activated".
    }

    private const float wheelSpeed = 50f; // degrees per second

    public Vector2 startPosition;
    public Vector2 endPosition;

    public bool activated = true;
    public float currentTime;
    public float duration = 10f; // in seconds, time to go from start to end.
    public bool loop = true;
    public float easingParameter = 1.5f; //higher: slower ease-in and -out; lower: faster ease-in and -out.

    public TriggerBehavior triggerBehavior;
    public PhysicsMaterial2D materialNormal;
    public PhysicsMaterial2D materialLowFriction;

    private Transform wheel;
    private Rigidbody2D myRigidbody;
    private Collider2D myCollider;

    void Start()
    {
        // An exponent of 0 would make every eased value 0.5, so the exponent is kept at 0.1 or
        // above.
        easingParameter = Mathf.Max(0.1f, easingParameter);
        // Placing the platform from currentTime lets an inspector value set the starting phase.
        transform.position = PositionAtTime(currentTime);

        wheel = transform.Find("dyn_wheel");
        myRigidbody = GetComponent<Rigidbody2D>();
        myCollider = GetComponent<Collider2D>();
    }

    void FixedUpdate()
    {
        // Inactive or frozen platforms keep currentTime unchanged, so they resume from the same
        // phase.
        if (!activated || LevelManager.Instance().freezeObjects)
        {
            myRigidbody.velocity = Vector2.zero;
            return;
        }
        
        Utilities.Assert(myRigidbody.isKinematic);

        // The velocity must be taken before currentTime advances, because it aims at the position
        // for the next step.
        var velocity = GetVelocity();
        currentTime += Time.deltaTime;

        myRigidbody.velocity = velocity;

        // The wheel should rotate at a rate that is proportional to the 
        // automated platform's velocity in its rolling direction (and exactly zero in other directions).
        var velocityX = Vector2.Dot(velocity, -transform.right);
        var velocityY = Vector2.Dot(velocity, transform.up);
        wheel.Rotate(0, 0, (velocityX + velocityY) * wheelSpeed * Time.deltaTime);
    }

    public Vector2 GetVelocity()
    {
        if (!activated)
            return Vector2.zero;
        var nextPosition = PositionAtTime(currentTime + Time.deltaTime);
        // The velocity is measured from the actual transform, so the body is steered onto the
        // curve each step rather than drifting.
        return (nextPosition - (Vector2)transform.position)/Time.deltaTime;
    }

    Vector2 PositionAtTime(float time)
    {
        var t = time / duration;
        // With loop, t runs 0 to 1 to 0 over 2*duration. For example, duration 10 and time 15 give
        // t = 1.5, which becomes 0.5. Without loop, the platform stops at the end.
        t = loop ? Mathf.PingPong(t, 1f) : Mathf.Clamp01(t);
        t = EasedValue(t);

        return Vector2.Lerp(startPosition, endPosition, t);
    }

    float EasedValue(float t)
    {
        Utilities.Assert(0f <= t && t <= 1f);
        Utilities.Assert(easingParameter >= 0.1f);
        var tn = Mathf.Pow(t, easingParameter);
        // The curve is t^p/(t^p+(1-t)^p), with f(0)=0, f(0.5)=0.5 and f(1)=1. p=1 is linear. p=2
        // at t=0.25 gives 0.0625/0.625 = 0.1.
        return tn / (tn + Mathf.Pow((1f - t), easingParameter));
    }

    public void Trigger(bool signal)
    {
        switch (triggerBehavior)
        {
            case TriggerBehavior.MoveForever:
                if (signal) activated = true;
                break;
            case TriggerBehavior.StopForever:
                if (signal) activated = false;
                break;
            case TriggerBehavior.MoveWhileTriggered:
                activated = signal;
                break;
            case TriggerBehavior.StopWhileTriggered:
                activated = !signal;
                break;
            case TriggerBehavior.Toggle:
                if (signal) activated = !activated;
                break;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        OnTriggerStay2D(other);
    }

    void OnTriggerStay2D(Collider2D other)
    {
        var player = other.GetComponent<Player>();
        if (!player)
            return;
        
        // Only counts the player when the player's gravity lies mostly along the platform's up
        // axis (|dot| ≥ 0.5), not when it is sideways.
        if (Mathf.Abs(Vector2.Dot(player.GetGravityVector(), transform.up)) < 0.5f)
            return;

        player.RegisterPlatform(this);

        // Toggling the collider rebuilds its contacts so the changed material applies. The check
        // avoids doing this on every stay callback.
        if (myCollider.sharedMaterial != materialLowFriction)
        {
            myCollider.sharedMaterial = materialLowFriction;
            myCollider.enabled = false;
            myCollider.enabled = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        var player = other.GetComponent<Player>();
        if (!player)
            return;

        player.UnregisterPlatform(this);
        
        myCollider.sharedMaterial = materialNormal;
        myCollider.enabled = false;
        myCollider.enabled = true;
    }

    // This class' SaveState and RestoreState functions are called
    // deterministically during saving and ordinary loading, and so
    // they do not need to worry about recording extra information 
    // for that purpose.

    public void SaveObjectState(BinaryWriter writer)
    {
        // Write order must match RestoreObjectState.
        writer.Write(currentTime);
        writer.Write(activated);
    }

    public void RestoreObjectState(BinaryReader reader)
    {
        currentTime = reader.ReadSingle();
        activated = reader.ReadBoolean();
        // The transform is rebuilt from the restored time so position and phase agree.
        transform.position = PositionAtTime(currentTime);
    }
}
