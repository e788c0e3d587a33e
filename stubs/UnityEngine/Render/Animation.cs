// Stand-in for the Unity engine's legacy Animation, AnimationClip and AnimationState, written for this project: no scene holds an Animation, so no clip time passes; a state keeps the time, speed and wrap mode it is given.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		[System.NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state) && clip != null && clip.name == name)
					states[name] = state = new AnimationState { clip = clip };
				return state;
			}
		}

		public bool Play() { return clip != null; }

		public void Stop() { Rewind(); }

		public void Rewind()
		{
			foreach (AnimationState state in states.Values)
				state.time = 0f;
		}
	}
}
