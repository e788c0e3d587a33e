// Stand-in for the Unity engine's Rect, written for this project: an axis-aligned 2D rectangle.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Rect : IEquatable<Rect>
	{
		float xMinV, yMinV, widthV, heightV;

		public Rect(float x, float y, float width, float height) { xMinV = x; yMinV = y; widthV = width; heightV = height; }

		public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax) { return new Rect(xmin, ymin, xmax - xmin, ymax - ymin); }

		public float x { get { return xMinV; } set { xMinV = value; } }
		public float y { get { return yMinV; } set { yMinV = value; } }
		public float width { get { return widthV; } set { widthV = value; } }
		public float height { get { return heightV; } set { heightV = value; } }
		public Vector2 center
		{
			get { return new Vector2(xMinV + widthV / 2f, yMinV + heightV / 2f); }
			set { xMinV = value.x - widthV / 2f; yMinV = value.y - heightV / 2f; }
		}
		public float xMin { get { return Mathf.Min(xMinV, xMinV + widthV); } }
		public float yMin { get { return Mathf.Min(yMinV, yMinV + heightV); } }
		public float xMax { get { return Mathf.Max(xMinV, xMinV + widthV); } }
		public float yMax { get { return Mathf.Max(yMinV, yMinV + heightV); } }

		public bool Contains(Vector2 point) { return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax; }
		public bool Contains(Vector3 point) { return Contains((Vector2)point); }

		public static bool operator ==(Rect a, Rect b) { return a.xMinV == b.xMinV && a.yMinV == b.yMinV && a.widthV == b.widthV && a.heightV == b.heightV; }
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }
		public bool Equals(Rect other) { return this == other; }
		public override bool Equals(object other) { return other is Rect && this == (Rect)other; }
		public override int GetHashCode() { return xMinV.GetHashCode() ^ (widthV.GetHashCode() << 2) ^ (yMinV.GetHashCode() >> 2) ^ (heightV.GetHashCode() >> 1); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
	}
}
