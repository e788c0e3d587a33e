// Stand-in for the Unity engine's Bounds, written for this project: an axis-aligned 3D box.

namespace UnityEngine
{
	public struct Bounds
	{
		Vector3 centerV, extentsV;

		public Bounds(Vector3 center, Vector3 size) { centerV = center; extentsV = size * 0.5f; }

		public Vector3 center { get { return centerV; } }
		public Vector3 extents { get { return extentsV; } }
		public Vector3 size { get { return extentsV * 2f; } }
		public Vector3 min { get { return centerV - extentsV; } }
		public Vector3 max { get { return centerV + extentsV; } }
	}
}
