using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The game's sounds as blank named clips: the "audioManager" and "MusicContainer" prefabs and the
/// voice-over lines "VoiceOver/&lt;scene&gt;_&lt;id&gt;".
/// </summary>
public static class AudioResources
{
	// Name and length in seconds.
	static readonly string[] sounds =
	{
		"acceptance-redemption 3", "backgroundHole 2", "bargaining-win 3", "blackwall-death 2", "box-move 1",
		"box-spawn 1", "box-stuck 1", "box-whisper-1 1", "box-whisper-2 1", "button-light 1", "button-pressed 0.5",
		"button-released 0.5", "depression-death 2", "gate-end 0.5", "gate-move 1", "gate-timed 1",
		"gravity-changed 0.5", "hidden-patform-despawning 1", "hidden-patform-spawning 1", "introBackground 10",
		"introHeartbeat 1", "level-complete 2", "mindimage 2", "shatter-level 2", "shatterBass 2",
		"unshatter-level 2", "menu-back 0.2", "menu-up 0.2", "menu-down 0.2", "menu-select 0.2", "menu-error 0.2"
	};

	// The tracks of each chapter, and of "Tutorial" for a level outside them.
	const int tracksPerChapter = 2;
	const float trackLength = 30f;

	public static Dictionary<string, Func<Object>> Entries()
	{
		Dictionary<string, Func<Object>> table = new Dictionary<string, Func<Object>>
		{
			{ "audioManager", AudioManagerPrefab },
			{ "MusicContainer", MusicContainerPrefab }
		};
		// Each gameplay level of the catalogue has a start, death and exit line; one with a mind image ("_m") its line too.
		foreach (string level in LevelCollectionData.chapters.SelectMany(c => c.Skip(1)).Where(l => !l.Contains("_story_")))
		{
			AddVoice(table, level + "_start", 3f);
			AddVoice(table, level + "_death", 2f);
			AddVoice(table, level + "_exit", 2.5f);
			if (level.EndsWith("_m"))
			{
				AddVoice(table, level + "_mind", 3f);
			}
		}
		return table;
	}

	static void AddVoice(Dictionary<string, Func<Object>> table, string name, float seconds)
	{
		table.Add("VoiceOver/" + name, () => Clip(name, seconds));
	}

	public static AudioClip Clip(string name, float seconds)
	{
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	static Object AudioManagerPrefab()
	{
		GameObject root = new GameObject("audioManager");
		AudioManager manager = root.AddComponent<AudioManager>();
		foreach (string sound in sounds)
		{
			string[] parts = sound.Split(' ');
			manager.clips.Add(Clip(parts[0], float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture)));
		}
		return root;
	}

	static Object MusicContainerPrefab()
	{
		GameObject root = new GameObject("MusicContainer");
		MusicContainer container = root.AddComponent<MusicContainer>();
		foreach (string chapter in new[] { "Tutorial" }.Concat(LevelCollectionData.chapters.Select(c => c[0])))
		{
			MusicContainer.Container tracks = new MusicContainer.Container { name = chapter };
			for (int i = 1; i <= tracksPerChapter; i++)
			{
				tracks.music.Add(Clip("music-" + chapter.ToLowerInvariant() + "-" + i, trackLength));
			}
			container.containers.Add(tracks);
		}
		return root;
	}
}
