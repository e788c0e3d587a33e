/*
 * Puts physics objects and players under this zone's gravity while they are inside a rectangle
 * taken from the attached 2D collider, and takes the zone's gravity away once they are outside it
 * or the zone is switched off. To enter, an object must be inside the padded inner rectangle. To
 * stay, it only needs to be inside the full bounds, so an object near the edge does not flip in
 * and out every step. OnTriggerStay2D adds objects to the shared set and FixedUpdate removes them
 * from it. The save and restore methods write and read the active flag, the trigger flag and the
 * set in the same order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class GravityZone : GravityController, ITriggerable, IResettable
{
    public bool stopObjects;

    public float enterZonePadding = 0.2f;

    bool isTriggered;
    public bool isActive = true;
    HashSet<PhysicsSimulatedObject> enteredObjects = new HashSet<PhysicsSimulatedObject>();

    Rect enterZoneBounds;
    Rect leaveZoneBounds;

    void Start()
    {
        var collider = GetComponent<Collider2D>();
        leaveZoneBounds = Rect.MinMaxRect(collider.bounds.min.x, collider.bounds.min.y, collider.bounds.max.x, collider.bounds.max.y);
        // Expand is called with the negated padding, so an object must be that much deeper inside
        // to enter than it has to be to stay.
        enterZoneBounds = leaveZoneBounds.Expand(-enterZonePadding);

        if (!isActive) SetVisuals(false);
    }

    public bool Contains(Vector3 point)
    {
        return isActive && leaveZoneBounds.Contains(point);
    }

    void Update()
    {
        Utilities.DebugRect(enterZoneBounds, Color.green);
        Utilities.DebugRect(leaveZoneBounds, Color.red);
    }

    public void Trigger(bool activated)
    {
        // This toggles rather than sets: only a change in the incoming signal flips isActive. A
        // zone that starts inactive turns on when triggered and off again when released, and
        // repeated calls with the same value do nothing.
        if (activated != isTriggered)
        {
            isActive = !isActive;
            isTriggered = !isTriggered;

            SetVisuals(isActive);
        }
    }

    void SetVisuals(bool onoff)
    {
        transform.Find("Base").gameObject.SetActive(onoff);
        transform.Find("Lines").gameObject.SetActive(onoff);
        transform.Find("Background").gameObject.SetActive(onoff);

        if (onoff)
        {
            transform.Find("Particles").GetComponent<ParticleSystem>().Play();
        }
        else
        {
            transform.Find("Particles").GetComponent<ParticleSystem>().Stop();
        }
    }

    void FixedUpdate()
    {
        // Destroyed objects compare as false in Unity, so they are dropped before the loop reads
        // their components.
        enteredObjects.RemoveWhere((phys) =>
        {
            return !phys;
        });

        foreach (var phys in enteredObjects)
        {
            var player = phys.GetComponent<Player>();
            if (player)
            {
                if (!isActive || !leaveZoneBounds.Contains(player.GetCenter()))
                {
                    player.LeaveGravityZone(this);
                }
            }
            else if (!isActive || !leaveZoneBounds.Contains(phys.transform.position))
            {
                phys.RemoveGravityController(this);
            }
        }

        // This second pass drops every object whose override is no longer this zone, whether it
        // was released above or taken over by another controller. Removing inside the foreach
        // would break its enumeration.
        enteredObjects.RemoveWhere((phys) =>
        {
            return !phys.HasGravityController(this);
        });
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (!isActive) return;

        var player = other.GetComponent<Player>();

        if (player)
        {
            if (enterZoneBounds.Contains(player.GetCenter()))
            {
                // The player is recorded only when EnterGravityZone reports that it accepted this
                // zone.
                if (player.EnterGravityZone(this))
                {
                    enteredObjects.Add(player);
                    if (stopObjects) player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                }
            }
        }
        else
        {
            var phys = other.GetComponent<PhysicsSimulatedObject>();
            if (phys && enterZoneBounds.Contains(phys.transform.position))
            {
                phys.SetGravityController(this);
                enteredObjects.Add(phys);
                if (stopObjects) phys.Rigidbody().velocity = Vector2.zero;
            }
        }
    }

    public void SaveObjectState(BinaryWriter writer)
    {
        writer.Write(isActive);
        writer.Write(isTriggered);
        writer.Write(enteredObjects.Count);
        foreach (var obj in enteredObjects)
        {
            writer.WriteReference(obj);
        }
    }

    public void RestoreObjectState(BinaryReader reader)
    {
        isActive = reader.ReadBoolean();
        isTriggered = reader.ReadBoolean();
        enteredObjects.Clear();
        var count = reader.ReadInt32();
        // References that no longer resolve are skipped, so the restored set can be smaller than
        // the stored count. SetVisuals then matches the child objects to the restored active flag.
        while (count-- > 0)
        {
            var go = reader.ReadReference();
            if (!go) continue;
            var phys = go.GetComponent<PhysicsSimulatedObject>();
            Utilities.Assert(phys);
            enteredObjects.Add(phys);
        }
        SetVisuals(isActive);
    }
}
