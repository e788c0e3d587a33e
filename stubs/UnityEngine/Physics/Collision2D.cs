// Stand-in for Unity's 2D physics: Collision2D, ContactPoint2D, RaycastHit2D and PhysicsMaterial2D, written for this project.
namespace UnityEngine
{
	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public Collider2D otherCollider { get; internal set; }
		public Rigidbody2D rigidbody { get; internal set; }
		public ContactPoint2D[] contacts { get; internal set; }
		public Vector2 relativeVelocity { get; internal set; }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct ContactPoint2D
	{
		public Vector2 point { get; internal set; }
		// Points from the other collider towards the receiver.
		public Vector2 normal { get; internal set; }
		public Collider2D collider { get; internal set; }
		public Collider2D otherCollider { get; internal set; }
	}

	public struct RaycastHit2D
	{
		public Vector2 centroid { get; internal set; }
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
		public float distance { get; internal set; }
		public float fraction { get; internal set; }
		public Collider2D collider { get; internal set; }
		public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.collider != null;
		}
	}

	public class PhysicsMaterial2D : Object
	{
		public PhysicsMaterial2D()
		{
		}

		public PhysicsMaterial2D(string name)
		{
			this.name = name;
		}
	}
}
