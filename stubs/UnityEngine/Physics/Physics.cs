// Stand-in for the Unity engine's 3D physics as the game calls it, written for this project: RaycastAll against mesh colliders.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
		public int triangleIndex { get; internal set; }
	}

	public static class Physics
	{
		// The nearest front-facing triangle of each mesh collider on the ray (back faces are not hit, as in Unity).
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = ~(1 << 2))
		{
			var hits = new List<RaycastHit>();
			Vector3 o = ray.origin, d = ray.direction;
			foreach (var mc in Object.FindObjectsOfType<MeshCollider>())
			{
				if (mc.sharedMesh == null || (layerMask & (1 << mc.gameObject.layer)) == 0) continue;
				var verts = mc.sharedMesh.vertices;
				var tris = mc.sharedMesh.triangles;
				var hit = new RaycastHit { collider = mc, triangleIndex = -1, distance = maxDistance };
				for (int k = 0; k + 2 < tris.Length; k += 3)
				{
					Vector3 v0 = mc.transform.TransformPoint(verts[tris[k]]), e1 = mc.transform.TransformPoint(verts[tris[k + 1]]) - v0,
						e2 = mc.transform.TransformPoint(verts[tris[k + 2]]) - v0, pv = Vector3.Cross(d, e2);
					float det = Vector3.Dot(e1, pv);
					if (det < 1e-9f) continue;
					Vector3 s = o - v0, q = Vector3.Cross(s, e1);
					float u = Vector3.Dot(s, pv) / det, v = Vector3.Dot(d, q) / det, t = Vector3.Dot(e2, q) / det;
					if (u < 0f || v < 0f || u + v > 1f || t < 0f || t > hit.distance) continue;
					hit.distance = t;
					hit.triangleIndex = k / 3;
				}
				if (hit.triangleIndex >= 0) hits.Add(hit);
			}
			return hits.ToArray();
		}
	}
}
