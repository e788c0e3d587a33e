using UnityEngine;

/// <summary>
/// Small helpers shared by the level scripts.
/// </summary>
public static class Utilities
{
	// How far apart two colliders may be along a direction and still count as touching.
	const float touchDistance = 0.05f;

	public static void Assert(bool condition)
	{
		if (!condition) Debug.LogError("Assertion failed");
	}

	public static void DebugRect(Rect rect, Color color, float duration = 0f)
	{
		Vector3 a = new Vector3(rect.xMin, rect.yMin), b = new Vector3(rect.xMax, rect.yMin);
		Vector3 c = new Vector3(rect.xMax, rect.yMax), d = new Vector3(rect.xMin, rect.yMax);
		Debug.DrawLine(a, b, color, duration);
		Debug.DrawLine(b, c, color, duration);
		Debug.DrawLine(c, d, color, duration);
		Debug.DrawLine(d, a, color, duration);
	}

	public static void DebugRect(Bounds bounds, Color color, float duration = 0f)
	{
		DebugRect(Rect.MinMaxRect(bounds.min.x, bounds.min.y, bounds.max.x, bounds.max.y), color, duration);
	}

	/// <summary>
	/// Lets the object's body move only along the given axis, without turning.
	/// </summary>
	public static void LockObjectOnAxis(GameObject obj, GlobalEnums.Axis axis)
	{
		Rigidbody2D body = obj.GetComponent<Rigidbody2D>();
		body.constraints |= RigidbodyConstraints2D.FreezeRotation
			| (axis == GlobalEnums.Axis.Horizontal ? RigidbodyConstraints2D.FreezePositionY : RigidbodyConstraints2D.FreezePositionX);
	}

	/// <summary>
	/// True when both vectors point the same way (within about 8 degrees); a zero vector matches nothing.
	/// </summary>
	public static bool GravityEqual(Vector2 a, Vector2 b)
	{
		return Vector2.Dot(a.normalized, b.normalized) > 0.99f;
	}

	/// <summary>
	/// True when a rests against b along direction: b lies that way from a, their bounds overlap
	/// across it and the gap along it is at most touchDistance.
	/// </summary>
	public static bool DoObjectsTouchInDirection(Collider2D a, Collider2D b, Vector2 direction)
	{
		Vector2 along = direction.normalized, across = new Vector2(-along.y, along.x);
		Vector2 extentA = a.bounds.size * 0.5f, extentB = b.bounds.size * 0.5f;
		Vector2 offset = b.bounds.center - a.bounds.center;
		float distance = Vector2.Dot(offset, along);
		float gap = distance - Extent(extentA, along) - Extent(extentB, along);
		float overlap = Extent(extentA, across) + Extent(extentB, across) - Mathf.Abs(Vector2.Dot(offset, across));
		return distance > 0f && gap <= touchDistance && overlap > 0f;
	}

	// Half the size of a box with these extents measured along a unit direction.
	static float Extent(Vector2 extents, Vector2 direction)
	{
		return Mathf.Abs(direction.x) * extents.x + Mathf.Abs(direction.y) * extents.y;
	}

	/// <summary>
	/// True when the circle collider reaches into the bounds, seen in the XY plane.
	/// </summary>
	public static bool DoIntersect(CircleCollider2D circle, Bounds bounds)
	{
		Vector2 center = circle.bounds.center;
		float radius = circle.bounds.size.x * 0.5f;
		float dx = center.x - Mathf.Clamp(center.x, bounds.min.x, bounds.max.x);
		float dy = center.y - Mathf.Clamp(center.y, bounds.min.y, bounds.max.y);
		return dx * dx + dy * dy <= radius * radius;
	}

	public static Vector3 RandomNormalVector()
	{
		Vector3 v;
		do
		{
			v = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
		}
		while (v.sqrMagnitude > 1f || v.sqrMagnitude < 0.0001f);
		return v.normalized;
	}

	/// <summary>
	/// Drops the "(Clone)" that Instantiate appends, so a copy keeps its original's name.
	/// </summary>
	public static string FixInstantiatedObjectName(string name)
	{
		return name.Replace("(Clone)", "");
	}
}
