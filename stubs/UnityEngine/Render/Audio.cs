// Stand-in for the Unity engine's AudioSource, AudioClip and AudioListener, written for this project: silent; a source plays for its clip's length in engine time (unscaled, as Unity audio ignores timeScale) and prints "sound: <clip>" when a clip starts.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;
		float _pitch = 1f;
		[System.NonSerialized] bool playing, paused;
		[System.NonSerialized] float startedAt;  // unscaled time at which the clip's position 0 was (or will be) reached
		[System.NonSerialized] float position;   // seconds into the clip while not running

		static float now { get { return Time.unscaledTime; } }
		bool running { get { return playing && !paused; } }

		void OnEnable()
		{
			if (playOnAwake)
				Play();
		}

		void OnDisable()
		{
			Stop();
		}

		public float pitch
		{
			get { return _pitch; }
			set { float at = time; _pitch = value; time = at; }
		}

		public float time
		{
			get
			{
				if (!running)
					return position;
				float at = Mathf.Max(0f, (now - startedAt) * _pitch);
				float length = clip != null ? clip.length : 0f;
				return loop && length > 0f ? at % length : Mathf.Min(at, length);
			}
			set
			{
				position = value;
				startedAt = now - value / _pitch;
			}
		}

		public bool isPlaying
		{
			get { return running && isActiveAndEnabled && clip != null && (loop || (now - startedAt) * _pitch < clip.length); }
		}

		// A paused or stopped source starts from its kept position, a running or finished one from the start.
		void Begin()
		{
			if (clip == null)
				return;
			float from = running || position >= clip.length ? 0f : position;
			playing = true;
			paused = false;
			position = from;
			startedAt = now - from / _pitch;
			EngineHost.Print("sound: " + clip.name);
		}

		public void Play() { Begin(); }

		public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f)
		{
			if (oneShot != null)
				EngineHost.Print("sound: " + oneShot.name);
		}

		public void Stop()
		{
			playing = paused = false;
			position = 0f;
		}

		public void Pause()
		{
			if (!running)
				return;
			position = time;
			paused = true;
		}
	}
}
