// Stand-in for the Unity engine's AnimationCurve and Keyframe, written for this project: a Hermite
// curve through keys (zero tangents ease in and out, Linear gives straight segments).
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

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		List<Keyframe> list = new List<Keyframe>();

		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			get { return list.ToArray(); }
			set { list = new List<Keyframe>(value); list.Sort((a, b) => a.time.CompareTo(b.time)); }
		}

		public int length { get { return list.Count; } }
		public Keyframe this[int index] { get { return list[index]; } }

		public int AddKey(Keyframe key)
		{
			int i = 0;
			while (i < list.Count && list[i].time < key.time)
				i++;
			if (i < list.Count && list[i].time == key.time)
				return -1;
			list.Insert(i, key);
			return i;
		}

		public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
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
