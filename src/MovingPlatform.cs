/*
 * Moves a platform along its locked axis by the distance the main player walked each physics step.
 * The distance is scaled by speedFactor and reversed when inverted is set. PlayerWalked marks the
 * platform as moving, makes its body non-kinematic and starts its sound. The next FixedUpdate that
 * sees no such call makes the body kinematic again and stops the sound. While a player is inside
 * the trigger, the collider uses the low-friction material.
 */
using System.IO;
using UnityEngine;

public class MovingPlatform : MonoBehaviour, IResettable
{
    public GlobalEnums.Axis axis;
    public bool inverted = true;

    public float speedFactor = 1.0f;
    bool isMovingThisFrame;

    public PhysicsMaterial2D materialNormal;
    public PhysicsMaterial2D materialLowFriction;

    Rigidbody2D myRigidbody;
    Collider2D myCollider;
    AudioSource myAudioSource;

    /// <summary>
    /// This array is indexed by (int)axis, so axis values 0 and 1 map to right and up.
    /// </summary>
    static readonly Vector3[] axisVector = new Vector3[2] { Vector3.right, Vector3.up };

    void Awake()
    {
        myRigidbody = this.RequireComponent<Rigidbody2D>();
        myCollider = this.RequireComponent<Collider2D>();
        myAudioSource = this.RequireComponent<AudioSource>();
    }

    void Start()
    {
        Utilities.LockObjectOnAxis(gameObject, axis);
    }

    void FixedUpdate()
    {
        if (!isMovingThisFrame)
        {
            myRigidbody.isKinematic = true;
            // Stop playing the audio when the platform has stopped moving
            if (myAudioSource.isPlaying)
            {
                myAudioSource.Stop();
            }
        }

        // The flag is cleared every step, so the platform keeps moving only if PlayerWalked is
        // called again before the next step.
        isMovingThisFrame = false;
    }

    public void PlayerWalked(float distance, GlobalEnums.Axis playerAxis)
    {
        if (playerAxis != axis) return;
        // Skipping near-zero distances keeps a standing player from holding the platform
        // non-kinematic or keeping its sound playing.
        if (Mathf.Approximately(distance, 0.0f)) return;

        // For example, a distance of 0.3 with speedFactor 2 and inverted set gives a move of -0.6
        // along the axis.
        var dest = axisVector[(int)axis] * distance * speedFactor * (inverted ? -1 : 1);
        myRigidbody.MovePosition(transform.position + dest);
        myRigidbody.isKinematic = false;
        isMovingThisFrame = true;
        // Start playing the audio when the platform has started moving
        if (!myAudioSource.isPlaying)
        {
            myAudioSource.Play();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<Player>())
        {
            myCollider.sharedMaterial = materialLowFriction;

            // OnCollisionXX doesn't like to get called when the material changes.
            myCollider.enabled = false;
            myCollider.enabled = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.GetComponent<Player>())
        {
            myCollider.sharedMaterial = materialNormal;

            // OnCollisionXX doesn't like to get called when the material changes.
            myCollider.enabled = false;
            myCollider.enabled = true;
        }
    }

    public void SaveObjectState(BinaryWriter writer)
    {
        writer.WriteTransform(transform);
        writer.Write(isMovingThisFrame);
    }

    public void RestoreObjectState(BinaryReader reader)
    {
        reader.ReadTransform(transform);
        isMovingThisFrame = reader.ReadBoolean();
        // The material goes back to normal whatever the player was touching when the state was
        // saved, and any animation restarts from its first frame.
        myCollider.sharedMaterial = materialNormal;

        var animation = GetComponent<Animation>();
        if (animation != null)
        {
            animation.Stop();
            animation.Rewind();
            animation.Play();
        }

    }
}
