/*
 * Turns an incoming gravity vector into this object's own gravity. A set fixed direction replaces
 * the vector outright; otherwise each axis is multiplied by the integer value of its mode.
 */
using UnityEngine;

public class GravityController : MonoBehaviour
{
    /// <summary>
    /// Indexed by the integer value of fixedGravityDirection: entry 0 points down, 1 left, 2 up, 3
    /// right.
    /// </summary>
    private static readonly Vector2[] fixedVectors = new Vector2[4] {
        new Vector2(0, -1),
        new Vector2(-1, 0),
        new Vector2(0, 1),
        new Vector2(1, 0)
    };


    public GlobalEnums.GravityDirection fixedGravityDirection = GlobalEnums.GravityDirection.NoDirection;
    public GlobalEnums.GravityMode       gravityHorizontal      = GlobalEnums.GravityMode.Regular;
    public GlobalEnums.GravityMode       gravityVertical        = GlobalEnums.GravityMode.Regular;


    public Vector2 ModifyGravity( Vector2 gVector )
    {
        if ( fixedGravityDirection != GlobalEnums.GravityDirection.NoDirection )
        {
            return fixedVectors[(int)fixedGravityDirection];
        }

        // The mode enum's integer value is the per-axis multiplier, so the result depends on how
        // GravityMode numbers its members.
        gVector.x *= ( int ) gravityHorizontal;
        gVector.y *= ( int ) gravityVertical;
        return gVector;
    }

}
