/// <summary>
/// Enums shared by the level scripts.
/// </summary>
public class GlobalEnums
{
	// The value multiplies that axis of the gravity vector. Locked is turned into None by
	// PhysicsSimulatedObject after it locks the body on the other axis.
	public enum GravityMode
	{
		Inverted = -1,
		None = 0,
		Regular = 1,
		Locked = 2
	}

	// The value indexes a (right, up) pair of vectors.
	public enum Axis
	{
		Horizontal = 0,
		Vertical = 1,
		X = 0,
		Y = 1
	}

	// The first four index GravityController's fixed vectors: (0,-1), (-1,0), (0,1), (1,0).
	public enum GravityDirection
	{
		Down,
		Left,
		Up,
		Right,
		NoDirection
	}
}
