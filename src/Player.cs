using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Base of the level players: walks on "LeftRight" across its gravity, turns with gravity, carries
/// the velocity of the automated platforms it stands on, and dies once until the level is reset.
/// </summary>
public class Player : PhysicsSimulatedObject
{
    public enum CauseOfDeath
    {
        DeathTrigger,
        BlackWall,
        Depression
    }

    // How far below the feet the ground check reaches, and how much a turn may touch solids.
    const float groundDistance = 0.1f;
    const float rotationMargin = 0.05f;

    public float runSpeed = 6f;

    protected Animator myAnimator;
    protected Collider2D myCollider;
    protected bool grounded;
    // True only while walking on the ground.
    protected bool platformFlag;
    // The z rotation: 0 for gravity down, 90 right, 180 up, 270 left.
    protected int angle;
    protected Vector3 previousPosition;

    int facing = 1;
    List<AutomatedPlatform> platforms = new List<AutomatedPlatform>();

    public void Awake()
    {
        base.Awake();
        myAnimator = GetComponentInChildren<Animator>();
        myCollider = GetComponent<Collider2D>();
        angle = (Mathf.RoundToInt(transform.eulerAngles.z / 90f) * 90 % 360 + 360) % 360;
        previousPosition = transform.position;
    }

    public void Start()
    {
        PerimeterCheck();
        SpecialAnimationCheck();
    }

    public Animator GetAnimator()
    {
        return myAnimator;
    }

    public Vector3 GetCenter()
    {
        return myCollider.bounds.center;
    }

    public Vector2 GetFacing()
    {
        return transform.right * facing;
    }

    bool CanWalk()
    {
        return !LevelManager.Instance().freezeObjects;
    }

    /// <summary>
    /// Turns around the collider's centre to the given angle; a turn into a solid is taken back.
    /// </summary>
    protected bool TryRotatingTo(int degrees)
    {
        if (degrees == angle)
        {
            return true;
        }
        Vector3 position = transform.position;
        Quaternion rotation = transform.rotation;
        transform.RotateAround(GetCenter(), Vector3.forward, degrees - angle);

        Bounds bounds = myCollider.bounds;
        Vector2 inset = Vector2.one * rotationMargin;
        foreach (Collider2D other in Physics2D.OverlapAreaAll((Vector2)bounds.min + inset, (Vector2)bounds.max - inset))
        {
            if (!other.isTrigger && other.attachedRigidbody != myRigidbody)
            {
                transform.position = position;
                transform.rotation = rotation;
                return false;
            }
        }
        angle = degrees;
        previousPosition = transform.position;
        return true;
    }

    /// <summary>
    /// Grounded when a solid lies just beyond the feet, along gravity.
    /// </summary>
    protected void PerimeterCheck()
    {
        Vector2 gravity = GetGravityVector().normalized;
        Bounds bounds = myCollider.bounds;
        Vector2 along = new Vector2(Mathf.Abs(gravity.x), Mathf.Abs(gravity.y));
        Vector2 across = new Vector2(along.y, along.x);
        float depth = Vector2.Dot(along, bounds.extents);
        Vector2 center = (Vector2)bounds.center + gravity * (depth + groundDistance * 0.5f);
        Vector2 half = along * groundDistance * 0.5f + across * Vector2.Dot(across, bounds.extents) * 0.9f;

        grounded = false;
        foreach (Collider2D other in Physics2D.OverlapAreaAll(center - half, center + half))
        {
            if (!other.isTrigger && other.attachedRigidbody != myRigidbody)
            {
                grounded = true;
                break;
            }
        }
        platformFlag = grounded && CanWalk() && Mathf.Abs(InputManager.GetAxis("LeftRight")) > 0.01f;
    }

    protected void SpecialAnimationCheck()
    {
        Vector2 gravity = GetGravityVector().normalized;
        Vector2 right = new Vector2(-gravity.y, gravity.x);
        myAnimator.SetFloat("RunSpeed", Mathf.Abs(Vector2.Dot(myRigidbody.velocity, right)));
        myAnimator.SetBool("Grounded", grounded);
    }

    public virtual void OnChangeGravity()
    {
        grounded = false;
        platformFlag = false;
        platforms.Clear();
    }

    /// <summary>
    /// Keeps the velocity along gravity and sets the one across it from the input and the
    /// platforms underfoot. Gravity itself is added afterwards by PhysicsSimulatedObject.
    /// </summary>
    public override Vector2 PhysicsUpdate(Vector2 velocity)
    {
        Vector2 gravity = GetGravityVector().normalized;
        Vector2 right = new Vector2(-gravity.y, gravity.x);
        float input = CanWalk() ? InputManager.GetAxis("LeftRight") : 0f;
        if (Mathf.Abs(input) > 0.01f)
        {
            facing = input > 0f ? 1 : -1;
        }
        float walk = input * runSpeed;
        platforms.RemoveAll(p => !p);
        foreach (AutomatedPlatform platform in platforms)
        {
            walk += Vector2.Dot(platform.GetVelocity(), right);
        }
        previousPosition = transform.position;
        return gravity * Vector2.Dot(velocity, gravity) + right * walk;
    }

    public void Kill(CauseOfDeath cause)
    {
        if (LevelManager.Instance().freezeObjects)
        {
            return;
        }
        myAnimator.SetBool("Kill", true);
        SendMessage("OnPlayerDeath", SendMessageOptions.DontRequireReceiver);
        LevelManager.Instance().OnPlayerDeath(cause, this);
    }

    public void RegisterPlatform(AutomatedPlatform platform)
    {
        if (!platforms.Contains(platform))
        {
            platforms.Add(platform);
        }
    }

    public void UnregisterPlatform(AutomatedPlatform platform)
    {
        platforms.Remove(platform);
    }

    /// <summary>
    /// True when the zone's gravity now applies, after turning to it.
    /// </summary>
    public bool EnterGravityZone(GravityZone zone)
    {
        if (HasGravityController(zone))
        {
            return true;
        }
        if (!TryRotatingTo(GetGravityAngle(LevelManager.Instance().gravityVector, zone)))
        {
            return false;
        }
        SetGravityController(zone);
        OnChangeGravity();
        return true;
    }

    public void LeaveGravityZone(GravityZone zone)
    {
        if (TryRotatingTo(GetGravityAngle(LevelManager.Instance().gravityVector, null)))
        {
            RemoveGravityController(zone);
            OnChangeGravity();
        }
    }

    public virtual void OnLevelCompleted()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("DeathTrigger"))
        {
            Kill(CauseOfDeath.DeathTrigger);
        }
    }

    public virtual void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("DeathTrigger"))
        {
            Kill(CauseOfDeath.DeathTrigger);
        }
    }

    public override void SaveObjectState(BinaryWriter writer)
    {
        base.SaveObjectState(writer);
        writer.Write(angle);
        writer.Write(grounded);
        writer.Write(facing);
        writer.Write(previousPosition);
    }

    public override void RestoreObjectState(BinaryReader reader)
    {
        base.RestoreObjectState(reader);
        angle = reader.ReadInt32();
        grounded = reader.ReadBoolean();
        facing = reader.ReadInt32();
        previousPosition = reader.ReadVector3();
        platformFlag = false;
        platforms.Clear();
        myAnimator.SetBool("Kill", false);
    }
}
