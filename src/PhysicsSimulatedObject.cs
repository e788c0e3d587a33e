/*
 * Adds per-object gravity to a 2D rigidbody's velocity every physics step. The level gravity
 * vector is masked per axis by the gravity modes and may be changed by an override controller. It
 * is then scaled by the level amount and gravityFactor, added to velocity, and the result is
 * clamped to maxSpeed. Subclasses override PhysicsUpdate to change velocity before gravity is
 * added. The last non-zero gravity is remembered, so with rememberGravity set, an object whose
 * masked gravity drops to zero keeps falling the last way it did. GravityZone sets and clears the
 * override, and the freeze calls store and restore the simulated flag.
 */
using System.IO;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class PhysicsSimulatedObject : MonoBehaviour, IResettable
{
    // Multiplier to scale the base gravity with
    public float gravityFactor = 1.0f;
    public GlobalEnums.GravityMode gravityHorizontal = GlobalEnums.GravityMode.Regular;
    public GlobalEnums.GravityMode gravityVertical = GlobalEnums.GravityMode.Regular;
    public bool rememberGravity = true;

    public float maxSpeed = 1000.0f;

    protected bool activePhysics = true;
    protected GravityController gravityOverride;
    bool storeSimulated;

    Vector2 lastGravity = Vector2.zero;
    protected Rigidbody2D myRigidbody;

    public void Awake()
    {
        myRigidbody = this.RequireComponent<Rigidbody2D>();

        // Just so we don't have to remember giving them locked axes.
        if (gravityHorizontal == GlobalEnums.GravityMode.Locked)
        {
            Utilities.LockObjectOnAxis(gameObject, GlobalEnums.Axis.Vertical);
            gravityHorizontal = GlobalEnums.GravityMode.None;
        }
        if (gravityVertical == GlobalEnums.GravityMode.Locked)
        {
            Utilities.LockObjectOnAxis(gameObject, GlobalEnums.Axis.Horizontal);
            gravityVertical = GlobalEnums.GravityMode.None;
        }
    }

    public Rigidbody2D Rigidbody()
    {
        return myRigidbody;
    }

    public virtual void FixedUpdate()
    {
        PhysicsUpdateStart();
    }

    protected void PhysicsUpdateStart()
    {
        // While objects are frozen the whole step is skipped and velocity is left untouched.
        if (LevelManager.Instance().freezeObjects) return;

        var velocity = myRigidbody.velocity;
        if (activePhysics)
        {
            // NOTE - this may override the victim's velocity.
            velocity = PhysicsUpdate(velocity);
            // The subclass update runs first, so gravity is added to whatever velocity it
            // returned.
            ApplyGravity(ref velocity);
        }
        myRigidbody.velocity = velocity;
    }

    public virtual Vector2 PhysicsUpdate(Vector2 velocity)
    {
        return velocity;
    }

    public void ApplyGravity(ref Vector2 velocity)
    {
        Vector2 gravity = GetGravityVector();

        // Zero gravity never overwrites lastGravity, so the fallback below keeps the last real
        // direction.
        if (!Mathf.Approximately(gravity.magnitude, 0.0f))
        {
            lastGravity = gravity;
        }

        // For example, direction (0,-1) with gravityAmount 0.5 and gravityFactor 2 adds (0,-1) to
        // velocity every physics step. The value is not multiplied by deltaTime, so it is a
        // per-step change.
        gravity *= LevelManager.Instance().gravityAmount * gravityFactor;
        Debug.DrawRay(transform.position, gravity * 3.0f, Color.cyan);
        velocity += gravity;
        velocity = Vector2.ClampMagnitude(velocity, maxSpeed);
    }

    public Vector2 GetGravityVector()
    {
        return GetGravityVector(LevelManager.Instance().gravityVector, gravityOverride);
    }

    public Vector2 GetGravityVector(Vector2 levelGravity)
    {
        return GetGravityVector(levelGravity, gravityOverride);
    }

    public Vector2 GetGravityVector(Vector2 levelGravity, GravityController gravityController)
    {
        // Each mode's integer value acts as a multiplier on its axis before any controller sees
        // the vector.
        levelGravity.x *= (int)gravityHorizontal;
        levelGravity.y *= (int)gravityVertical;

        if (gravityController)
        {
            levelGravity = gravityController.ModifyGravity(levelGravity);
        }

        // lastGravity holds an unscaled direction and is only set once ApplyGravity has run with
        // non-zero gravity; until then it is zero.
        if (Mathf.Approximately(levelGravity.magnitude, 0.0f) && rememberGravity)
        {
            levelGravity = lastGravity;
        }

        return levelGravity;
    }

    public int GetGravityAngle()
    {
        return GetGravityAngle(LevelManager.Instance().gravityVector, gravityOverride);
    }

    public int GetGravityAngle(Vector2 levelGravity)
    {
        return GetGravityAngle(levelGravity, gravityOverride);
    }

    public int GetGravityAngle(Vector2 levelGravity, GravityController gravityController)
    {
        Vector2 gravityVector = GetGravityVector(levelGravity, gravityController);
        // The vector is snapped to one of four angles with 0.5 thresholds, checked in the order
        // down, right, up, left. So (0.6,-0.6) gives 0, and a zero vector also gives 0.
        if (gravityVector.y < -.5f)
        {
            return 0;
        }
        else if (gravityVector.x > .5f)
        {
            return 90;
        }
        else if (gravityVector.y > .5f)
        {
            return 180;
        }
        else if (gravityVector.x < -.5f)
        {
            return 270;
        }

        return 0;
    }

    public virtual void SetGravityController(GravityController controller)
    {
        gravityOverride = controller;
    }

    public virtual void RemoveGravityController(GravityController controller)
    {
        // The override is cleared only when the caller is the current override, so a zone
        // releasing an object that another controller already took over leaves it alone.
        if (gravityOverride == controller)
        {
            gravityOverride = null;
        }
    }

    public bool HasGravityController(GravityController controller)
    {
        return gravityOverride == controller;
    }

    public void OnLevelFreeze()
    {
        // The current flag is saved so that unfreezing restores the earlier value instead of
        // forcing true.
        storeSimulated = myRigidbody.simulated;
        myRigidbody.simulated = false;
    }

    public void OnLevelUnfreeze()
    {
        myRigidbody.simulated = storeSimulated;
    }

    public virtual void SaveObjectState(BinaryWriter writer)
    {
        writer.WriteTransform(transform);
        writer.Write(myRigidbody.velocity);
        writer.Write(myRigidbody.isKinematic);
        writer.Write(myRigidbody.simulated);
        // OnLevelFreeze / OnLevelUnfreeze
        writer.Write(storeSimulated);

        writer.Write(lastGravity);
        writer.Write(activePhysics);
        writer.WriteReference(gravityOverride);
    }

    public virtual void RestoreObjectState(BinaryReader reader)
    {
        // The fields must be read in exactly the order SaveObjectState writes them, or every later
        // value is misread.
        reader.ReadTransform(transform);
        myRigidbody.velocity = reader.ReadVector2();
        myRigidbody.isKinematic = reader.ReadBoolean();
        myRigidbody.simulated = reader.ReadBoolean();
        storeSimulated = reader.ReadBoolean();

        lastGravity = reader.ReadVector2();
        activePhysics = reader.ReadBoolean();
        gravityOverride = reader.ReadReference<GravityController>();
    }
}
