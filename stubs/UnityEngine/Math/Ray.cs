// Stand-in for the Unity engine's Ray, written for this project: an origin and a unit direction.
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 originV, directionV;

		public Ray(Vector3 origin, Vector3 direction) { originV = origin; directionV = direction.normalized; }

		public Vector3 origin { get { return originV; } }
		public Vector3 direction { get { return directionV; } }
	}
}
