using UnityEngine;
using UnityEngine.Assertions;

/// <summary>
/// A heavy block whose mass drops while its gravity opposes the player's, so it can carry the
/// player like an elevator.
/// </summary>
public class BigBlockElevator : MonoBehaviour
{
    private PhysicsSimulatedObject physBody;
    private Player player;

    public float regularMass = 10f;
    public float elevatorMass = 1.1f;

    // Use this for initialization
    void Start()
    {
        physBody = this.RequireComponent<PhysicsSimulatedObject>();
        player = FindObjectOfType<MainPlayer>();
    }

    void FixedUpdate()
    {
        var capturedGravity = physBody.GetGravityVector();
        var playerGravity = player.GetGravityVector();

        // A dot below -0.5 means the gravities are roughly opposite.
        if (Vector2.Dot(capturedGravity, playerGravity) < -0.5f)
        {
            physBody.Rigidbody().mass = elevatorMass;
        }
        else
        {
            physBody.Rigidbody().mass = regularMass;
        }
    }
    
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject != player.gameObject)
            return;
        var capturedGravity = physBody.GetGravityVector();
        var playerGravity = player.GetGravityVector();

        if (Vector2.Dot(capturedGravity, playerGravity) >= -0.5f)
            return; // E.g. upward-traveling elevator and falling player

        var blockCollider = physBody.GetComponent<Collider2D>();
        var playerCollider = player.GetComponent<Collider2D>();
        var rb2D = player.GetComponent<Rigidbody2D>();

        if (!Utilities.DoObjectsTouchInDirection(playerCollider, blockCollider, playerGravity))
            return; // The Distance () function has some funny behaviour when slanted collision are involved

        // We're in a bad situation at this point. In the case that the elevator is moving
        // downwards, or the player is falling faster, the player can become fused with the 
        // elevator, even if the latter moves downward. The way we handle this situation is
        // by eliminating the velocity components that are not in the direction of the penetration.
        // A drawback of this implementation is that if the player is falling diagonal onto the elevator,
        // the player's velocity is completely eliminated.
        var dirMask = new Vector2(Mathf.Abs(playerGravity.y), Mathf.Abs(playerGravity.x));
        // For gravity (0,-1), the mask is (1,0): sideways velocity is kept and the part along
        // gravity is removed. This assumes axis-aligned gravity.
        rb2D.velocity = Vector2.Scale(rb2D.velocity, dirMask);

        // We also want the elevator to remain completely motionless, because we don't want
        // the player to gain velocity if there is a collision with the elevator.
        if (Vector2.Dot(playerGravity, physBody.Rigidbody().velocity) > 0.0f)
        {
            physBody.Rigidbody().velocity = Vector2.zero;
        }
    }
}
