// Stand-in for the Unity engine's Ray and Ray2D, written for this project: an origin and a unit direction.
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 originV, directionV;

		public Ray(Vector3 origin, Vector3 direction) { originV = origin; directionV = direction.normalized; }

		public Vector3 origin { get { return originV; } set { originV = value; } }
		public Vector3 direction { get { return directionV; } set { directionV = value.normalized; } }
		public Vector3 GetPoint(float distance) { return originV + directionV * distance; }
		public override string ToString() { return "Origin: " + originV + ", Dir: " + directionV; }
	}

	public struct Ray2D
	{
		Vector2 originV, directionV;

		public Ray2D(Vector2 origin, Vector2 direction) { originV = origin; directionV = direction.normalized; }

		public Vector2 origin { get { return originV; } set { originV = value; } }
		public Vector2 direction { get { return directionV; } set { directionV = value.normalized; } }
		public Vector2 GetPoint(float distance) { return originV + directionV * distance; }
		public override string ToString() { return "Origin: " + originV + ", Dir: " + directionV; }
	}
}
