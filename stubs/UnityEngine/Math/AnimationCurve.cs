// Stand-in for the Unity engine's AnimationCurve and Keyframe, written for this project: a Hermite
// curve through keys (zero tangents ease in and out, an infinite tangent holds the value).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;
	}

	[Serializable]
	public class AnimationCurve
	{
		List<Keyframe> list = new List<Keyframe>();

		public Keyframe[] keys
		{
			get { return list.ToArray(); }
			set { list = new List<Keyframe>(value); list.Sort((a, b) => a.time.CompareTo(b.time)); }
		}

		// Before the first key and after the last the end values hold.
		public float Evaluate(float time)
		{
			if (list.Count == 0)
				return 0f;
			if (time <= list[0].time)
				return list[0].value;
			int n = list.Count - 1;
			if (time >= list[n].time)
				return list[n].value;
			int i = 1;
			while (list[i].time < time)
				i++;
			Keyframe a = list[i - 1], b = list[i];
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent))
				return a.value;
			float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * a.outTangent * dt
				+ (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * b.inTangent * dt;
		}
	}
}
