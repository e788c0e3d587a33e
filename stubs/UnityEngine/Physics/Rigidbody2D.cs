// Stand-in for the Unity engine's Rigidbody2D, written for this project: Physics2D.Simulate moves it each fixed step.
namespace UnityEngine
{
	[System.Flags]
	public enum RigidbodyConstraints2D
	{
		None = 0,
		FreezePositionX = 1,
		FreezePositionY = 2,
		FreezeRotation = 4
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool simulated { get; set; } = true;
		public float mass { get; set; } = 1f;
		public float gravityScale { get; set; } = 1f;
		public RigidbodyConstraints2D constraints { get; set; }
		bool hasTarget;
		Vector2 target;

		public bool freezeRotation
		{
			get { return (constraints & RigidbodyConstraints2D.FreezeRotation) != 0; }
			set { constraints = value ? constraints | RigidbodyConstraints2D.FreezeRotation : constraints & ~RigidbodyConstraints2D.FreezeRotation; }
		}

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		public void MovePosition(Vector2 position)
		{
			target = position;
			hasTarget = true;
		}

		// Zeroes the components along frozen axes.
		internal Vector2 Free(Vector2 v)
		{
			if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0f;
			if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0f;
			return v;
		}

		internal void Shift(Vector2 d)
		{
			position += Free(d);
		}

		internal void Step(float step)
		{
			if (!isKinematic) velocity += Physics2D.gravity * gravityScale * step;
			velocity = Free(velocity);
			Shift(hasTarget ? target - position : velocity * step);
			hasTarget = false;
		}

		// Inverse mass along a contact normal: 0 for kinematic bodies and frozen axes.
		internal float InverseMass(Vector2 n)
		{
			if (isKinematic || mass <= 0f) return 0f;
			var free = Free(n);
			return free.sqrMagnitude < n.sqrMagnitude * 0.25f ? 0f : 1f / mass;
		}
	}
}
