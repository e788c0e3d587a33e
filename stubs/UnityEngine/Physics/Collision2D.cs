// Stand-in for the Unity engine's Collision2D, RaycastHit2D and PhysicsMaterial2D, written for this project.
namespace UnityEngine
{
	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public Rigidbody2D rigidbody { get; internal set; }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit2D
	{
		public float distance { get; internal set; }
		public Collider2D collider { get; internal set; }
	}

	public class PhysicsMaterial2D : Object
	{
	}
}
