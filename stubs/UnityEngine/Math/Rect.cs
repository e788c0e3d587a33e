// Stand-in for the Unity engine's Rect, written for this project: an axis-aligned 2D rectangle.

namespace UnityEngine
{
	public struct Rect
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
		/// <summary>
		/// These four take the smaller edge when the size is negative, whereas Unity's xMin is
		/// always x and xMax always x + width.
		/// </summary>
		public float xMin { get { return Mathf.Min(xMinV, xMinV + widthV); } }
		public float yMin { get { return Mathf.Min(yMinV, yMinV + heightV); } }
		public float xMax { get { return Mathf.Max(xMinV, xMinV + widthV); } }
		public float yMax { get { return Mathf.Max(yMinV, yMinV + heightV); } }

		public bool Contains(Vector2 point) { return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax; }
		public bool Contains(Vector3 point) { return Contains((Vector2)point); }
	}
}
