using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's sound player, made once from the Resources prefab "audioManager": sounds by name, one
/// music track (with fades) and the voice-over line, scaled by the player's volumes in PlayerPrefs.
/// </summary>
public class AudioManager : MonoBehaviour
{
	private static AudioManager instance;

	// The game's sounds, looked up by name.
	public List<AudioClip> clips = new List<AudioClip>();

	float soundVolume = 1f, musicVolume = 1f, voiceVolume = 1f;
	// One-shot sources of Play2D/Play3D with the volume each was asked for.
	Dictionary<AudioSource, float> pool = new Dictionary<AudioSource, float>();
	// Sources of level objects started by Play, with the clip each was started with.
	Dictionary<AudioSource, AudioClip> started = new Dictionary<AudioSource, AudioClip>();
	AudioSource music, fadingMusic, voice;
	float musicLevel = 1f, musicTarget = 1f, musicSpeed, fadingSpeed;
	bool musicStopping, voicePaused;
	AudioClip savedClip;
	float savedTime, savedLevel;
	bool savedLoop;
	internal Text subtitle;

	public static AudioManager Instance()
	{
		if (instance == null)
		{
			GameObject go = Instantiate(Resources.Load("audioManager")) as GameObject;
			DontDestroyOnLoad(go);
			instance = go.GetComponent<AudioManager>();
		}
		return instance;
	}

	void Awake()
	{
		soundVolume = PlayerPrefs.GetFloat("soundVolume", 1f);
		musicVolume = PlayerPrefs.GetFloat("musicVolume", 1f);
		voiceVolume = PlayerPrefs.GetFloat("voiceVolume", 1f);
		music = Add3DSource(gameObject);
		fadingMusic = Add3DSource(gameObject);
		voice = Add3DSource(gameObject);
	}

	public float userSoundVolume
	{
		get { return soundVolume; }
		set
		{
			soundVolume = value;
			PlayerPrefs.SetFloat("soundVolume", value);
			foreach (KeyValuePair<AudioSource, float> p in pool)
			{
				p.Key.volume = p.Value * value;
			}
		}
	}

	public float userMusicVolume
	{
		get { return musicVolume; }
		set
		{
			musicVolume = value;
			PlayerPrefs.SetFloat("musicVolume", value);
			music.volume = musicLevel * value;
		}
	}

	public float userVoiceVolume
	{
		get { return voiceVolume; }
		set
		{
			voiceVolume = value;
			PlayerPrefs.SetFloat("voiceVolume", value);
			voice.volume = value;
		}
	}

	public float AdjustSoundVolume(float volume)
	{
		return volume * soundVolume;
	}

	public float AdjustMusicVolume(float volume)
	{
		return volume * musicVolume;
	}

	/// <summary>
	/// Full volume up to audible.x, silent from audible.y, linear between.
	/// </summary>
	public float Fake3DVolume(float distance, Vector2 audible, float maxVolume)
	{
		return AdjustSoundVolume(maxVolume * Mathf.Clamp01((audible.y - distance) / (audible.y - audible.x)));
	}

	public bool FindClip(string clipName, out AudioClip clip)
	{
		clip = clips.Find(c => c.name == clipName);
		if (clip == null)
		{
			Debug.LogWarning("Sound not found: " + clipName);
			return false;
		}
		return true;
	}

	public void Play2D(string clipName, float volume, float pitch)
	{
		Play3D(clipName, transform.position, volume, pitch);
	}

	public void Play3D(string clipName, Vector3 position, float volume, float pitch)
	{
		AudioClip clip;
		if (!FindClip(clipName, out clip))
		{
			return;
		}
		AudioSource source = null;
		foreach (AudioSource s in pool.Keys)
		{
			if (!s.isPlaying)
			{
				source = s;
				break;
			}
		}
		if (source == null)
		{
			GameObject go = new GameObject("sound");
			go.transform.SetParent(transform);
			source = Add3DSource(go);
		}
		pool[source] = volume;
		source.transform.position = position;
		source.clip = clip;
		source.volume = AdjustSoundVolume(volume);
		source.pitch = pitch;
		source.loop = false;
		source.Play();
	}

	public AudioSource Add3DSource(GameObject target)
	{
		AudioSource source = target.AddComponent<AudioSource>();
		source.playOnAwake = false;
		return source;
	}

	/// <summary>
	/// Plays a level object's source; one already playing its clip only takes the new settings.
	/// </summary>
	public void Play(AudioSource source, float volume, float pitch, bool loop)
	{
		source.volume = AdjustSoundVolume(volume);
		source.pitch = pitch;
		source.loop = loop;
		AudioClip clip;
		if (!source.isPlaying || !started.TryGetValue(source, out clip) || clip != source.clip)
		{
			started[source] = source.clip;
			source.Play();
		}
	}

	/// <summary>
	/// Stops the sound effects (not music or voice) and forgets the level objects' sources.
	/// </summary>
	public void StopSounds()
	{
		foreach (AudioSource s in pool.Keys)
		{
			s.Stop();
		}
		foreach (AudioSource s in started.Keys)
		{
			if (s != null)
			{
				s.Stop();
			}
		}
		started.Clear();
	}

	/// <summary>
	/// Without a clip, resumes the music saved by SaveMusic or lets the current music go on. The saved
	/// music resumes where and as it was (its loop flag too). A fade crossfades from the old track.
	/// </summary>
	public void PlayMusic(AudioClip clip = null, float fade = 0f, bool loop = false)
	{
		if (clip == null && savedClip == null)
		{
			return;
		}
		if (clip == null || clip == savedClip)
		{
			StartMusic(savedClip, fade, savedLoop, savedLevel);
			music.time = savedTime;
			savedClip = null;
			return;
		}
		savedClip = null;
		StartMusic(clip, fade, loop, 1f);
	}

	void StartMusic(AudioClip clip, float fade, bool loop, float level)
	{
		if (fade > 0f && music.isPlaying)
		{
			AudioSource old = fadingMusic;
			fadingMusic = music;
			music = old;
			fadingSpeed = musicLevel / fade;
		}
		music.Stop();
		music.clip = clip;
		music.loop = loop;
		music.Play();
		musicStopping = false;
		musicTarget = level;
		musicLevel = fade > 0f ? 0f : level;
		musicSpeed = fade > 0f ? level / fade : 0f;
		music.volume = musicLevel * musicVolume;
	}

	public void StopMusic(float fade)
	{
		SetMusicVolume(0f, fade);
		musicStopping = true;
	}

	public void SetMusicVolume(float volume, float fade)
	{
		musicTarget = volume;
		musicSpeed = fade > 0f ? Mathf.Abs(volume - musicLevel) / fade : 0f;
		if (fade <= 0f)
		{
			musicLevel = volume;
		}
		music.volume = musicLevel * musicVolume;
	}

	/// <summary>
	/// True from the call of PlayMusic until the track ends or is stopped; with a clip, only for that one.
	/// </summary>
	public bool IsMusicPlaying(AudioClip clip = null)
	{
		return music.isPlaying && (clip == null || music.clip == clip);
	}

	public void SetMusicTime(float time)
	{
		music.time = time;
	}

	public float GetMusicTime()
	{
		return music.time;
	}

	/// <summary>
	/// Seconds until the track ends; endless when nothing plays or it loops.
	/// </summary>
	public float GetMusicTimeLeft()
	{
		if (!music.isPlaying || music.loop)
		{
			return float.MaxValue;
		}
		return music.clip.length - music.time;
	}

	public AudioClip GetMusicClip()
	{
		return music.clip;
	}

	/// <summary>
	/// Pauses the playing music and keeps it for PlayMusic to resume; its clip and time stay readable.
	/// </summary>
	public void SaveMusic()
	{
		if (!music.isPlaying || musicStopping)
		{
			return;
		}
		savedClip = music.clip;
		savedTime = music.time;
		savedLoop = music.loop;
		savedLevel = musicTarget;
		music.Pause();
		fadingMusic.Stop();
	}

	public AudioClip GetSavedMusic()
	{
		return savedClip;
	}

	internal void PlayVoice(AudioClip clip)
	{
		voice.clip = clip;
		voice.volume = voiceVolume;
		voice.loop = false;
		voice.Play();
		voicePaused = false;
	}

	/// <summary>
	/// Length of the line playing now, 0 when none plays.
	/// </summary>
	internal float VoiceLength()
	{
		return voice.isPlaying || voicePaused ? voice.clip.length : 0f;
	}

	public void PauseVoice()
	{
		if (voice.isPlaying)
		{
			voice.Pause();
			voicePaused = true;
		}
	}

	public void ResumeVoice()
	{
		if (voicePaused)
		{
			float time = voice.time;
			voice.Play();
			voice.time = time;
			voicePaused = false;
		}
	}

	void Update()
	{
		float dt = Time.unscaledDeltaTime;
		musicLevel = Mathf.MoveTowards(musicLevel, musicTarget, musicSpeed * dt);
		music.volume = musicLevel * musicVolume;
		if (musicStopping && musicLevel == 0f)
		{
			music.Stop();
			musicStopping = false;
		}
		if (fadingMusic.isPlaying)
		{
			fadingMusic.volume = Mathf.MoveTowards(fadingMusic.volume, 0f, fadingSpeed * musicVolume * dt);
			if (fadingMusic.volume == 0f)
			{
				fadingMusic.Stop();
			}
		}
		// The subtitle goes with the end of its line.
		if (subtitle != null && subtitle.gameObject.activeSelf && !voice.isPlaying && !voicePaused)
		{
			subtitle.gameObject.SetActive(false);
		}
	}
}
