// Stand-in for the Unity engine's Bounds, written for this project: an axis-aligned 3D box.
using System;

namespace UnityEngine
{
	public struct Bounds : IEquatable<Bounds>
	{
		Vector3 centerV, extentsV;

		public Bounds(Vector3 center, Vector3 size) { centerV = center; extentsV = size * 0.5f; }

		public Vector3 center { get { return centerV; } set { centerV = value; } }
		public Vector3 extents { get { return extentsV; } set { extentsV = value; } }
		public Vector3 size { get { return extentsV * 2f; } set { extentsV = value * 0.5f; } }
		public Vector3 min { get { return centerV - extentsV; } set { SetMinMax(value, max); } }
		public Vector3 max { get { return centerV + extentsV; } set { SetMinMax(min, value); } }

		public void SetMinMax(Vector3 min, Vector3 max)
		{
			extentsV = (max - min) * 0.5f;
			centerV = min + extentsV;
		}

		public bool Contains(Vector3 point)
		{
			Vector3 a = min, b = max;
			return point.x >= a.x && point.x <= b.x && point.y >= a.y && point.y <= b.y && point.z >= a.z && point.z <= b.z;
		}

		public bool Intersects(Bounds other)
		{
			Vector3 a = min, b = max, c = other.min, d = other.max;
			return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
		}

		public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }
		public void Encapsulate(Bounds bounds) { Encapsulate(bounds.min); Encapsulate(bounds.max); }
		public void Expand(float amount) { extentsV += new Vector3(amount, amount, amount) * 0.5f; }
		public void Expand(Vector3 amount) { extentsV += amount * 0.5f; }

		public static bool operator ==(Bounds a, Bounds b) { return a.centerV == b.centerV && a.extentsV == b.extentsV; }
		public static bool operator !=(Bounds a, Bounds b) { return !(a == b); }
		public bool Equals(Bounds other) { return centerV.Equals(other.centerV) && extentsV.Equals(other.extentsV); }
		public override bool Equals(object other) { return other is Bounds && Equals((Bounds)other); }
		public override int GetHashCode() { return centerV.GetHashCode() ^ (extentsV.GetHashCode() << 2); }
		public override string ToString() { return "Center: " + centerV + ", Extents: " + extentsV; }
	}
}
