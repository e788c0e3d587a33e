// Stand-in for the Unity engine's Collider2D, BoxCollider2D and CircleCollider2D, written for this project.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		public PhysicsMaterial2D sharedMaterial { get; set; }
		internal Rigidbody2D body;

		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		public Bounds bounds
		{
			get
			{
				var s = Shape();
				return new Bounds(new Vector3(s.c.x, s.c.y, transform.position.z), new Vector3(s.h.x * 2f, s.h.y * 2f, 0f));
			}
		}

		internal Vector2 Center()
		{
			return transform.TransformPoint(offset);
		}

		internal virtual Shape2D Shape()
		{
			return Shape2D.Box(Center(), Vector2.zero);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;

		// Axis-aligned bounds of the box turned by the transform's Z rotation.
		internal override Shape2D Shape()
		{
			var sc = transform.lossyScale;
			float hx = Mathf.Abs(size.x * sc.x) * 0.5f, hy = Mathf.Abs(size.y * sc.y) * 0.5f;
			float a = transform.eulerAngles.z * Mathf.Deg2Rad, cos = Mathf.Abs(Mathf.Cos(a)), sin = Mathf.Abs(Mathf.Sin(a));
			return Shape2D.Box(Center(), new Vector2(cos * hx + sin * hy, sin * hx + cos * hy));
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal override Shape2D Shape()
		{
			var sc = transform.lossyScale;
			return Shape2D.Circle(Center(), radius * Mathf.Max(Mathf.Abs(sc.x), Mathf.Abs(sc.y)));
		}
	}
}
