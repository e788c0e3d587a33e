// Stand-in for the Unity engine's legacy Animation, AnimationClip and AnimationState, written for this project: clip times advance with game time, nothing is posed.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		internal Animation owner;
		internal bool playing;
		float _time, _speed = 1f;
		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
		public float time { get { owner.Advance(); return _time; } set { owner.Advance(); _time = value; } }
		public float speed { get { return _speed; } set { owner.Advance(); _speed = value; } }

		// A clip that plays once stops and rewinds when it runs off either end; the other modes run on.
		internal void Step(float dt)
		{
			if (!playing)
				return;
			_time += dt * _speed;
			WrapMode mode = wrapMode == WrapMode.Default ? clip.wrapMode : wrapMode;
			if ((mode == WrapMode.Once || mode == WrapMode.Default) && (_time > clip.length || _time < 0f))
			{
				playing = false;
				_time = 0f;
			}
		}
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		[System.NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		float last = -1f;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state) && clip != null && clip.name == name)
					states[name] = state = new AnimationState { owner = this, clip = clip, name = name };
				return state;
			}
		}

		// States catch up with the game time passed since they were last looked at.
		internal void Advance()
		{
			float now = Time.time;
			if (last >= 0f && isActiveAndEnabled)
				foreach (AnimationState state in states.Values)
					state.Step(now - last);
			last = now;
		}

		public bool isPlaying
		{
			get
			{
				Advance();
				foreach (AnimationState state in states.Values)
					if (state.playing)
						return true;
				return false;
			}
		}

		void OnEnable()
		{
			last = Time.time;
			if (playAutomatically && clip != null)
				Play();
		}

		public bool Play()
		{
			if (clip == null)
				return false;
			Advance();
			AnimationState state = this[clip.name];
			if (!state.playing && state.time != 0f && (state.time >= clip.length || state.time < 0f))
				state.time = 0f;
			state.playing = true;
			return true;
		}

		public void Stop()
		{
			Advance();
			foreach (AnimationState state in states.Values)
			{
				state.playing = false;
				state.time = 0f;
			}
		}

		public void Rewind()
		{
			Advance();
			foreach (AnimationState state in states.Values)
				state.time = 0f;
		}
	}
}
