using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests
{
	const string startLine = "[Voice-over: Denial 1, start]";

	// Presses each key with time between for the menu to take it.
	static string Keys(Game game, params string[] keys)
	{
		return game.Type(keys.SelectMany(k => new[] { "press " + k, "frames 40" }).ToArray());
	}

	// Opens the menu in the level and goes down the options page by the given rows.
	static string Options(Game game, int row)
	{
		game.Type("frames 120");
		return Keys(game, new[] { "Escape", "DownArrow", "DownArrow", "DownArrow", "Return" }.Concat(Enumerable.Repeat("DownArrow", row)).ToArray());
	}

	// The playing source of that clip: the music, the voice or a sound of AudioManager.
	static AudioSource Source(string clip)
	{
		return AudioManager.Instance().GetComponentsInChildren<AudioSource>().Single(s => s.isPlaying && s.clip.name == clip);
	}

	[Fact]
	public void ChapterMusicStartsWithEachChaptersFirstLevel()
	{
		using(Game game = new Game())
		{
			Assert.Contains("sound: music-denial-1", game.Type("frames 120"));
			SceneLoader.Loader.Load("L_anger_01");
			Assert.Contains("sound: music-anger-", game.Type("frames 120"));
		}
	}

	[Fact]
	public void ChapterMusicGoesOnThroughTheMenuAndTheChaptersNextLevel()
	{
		using(Game game = new Game())
		{
			game.Type("frames 120", "press Escape", "frames 60");
			Assert.False(AudioManager.Instance().IsMusicPlaying());
			// Continue resumes the saved track where it was, still not looping, so it is still renewed before its end.
			game.Type("press Return", "frames 60");
			Assert.Equal("music-denial-1", AudioManager.Instance().GetMusicClip().name);
			Assert.InRange(AudioManager.Instance().GetMusicTime(), 2.5f, 3.5f);
			game.Type("frames 1500");
			Assert.Equal("music-denial-2", AudioManager.Instance().GetMusicClip().name);
			string next = game.Type("hold D", "frames 500");
			Assert.Equal("L_denial_02_m", Application.loadedLevelName);
			Assert.DoesNotContain("sound: music-", next);
			Assert.True(AudioManager.Instance().IsMusicPlaying());
		}
	}

	[Fact]
	public void VoiceOverShowsItsSubtitleWhileTheLinePlays()
	{
		using(Game game = new Game())
		{
			Assert.Contains("sound: L_denial_01_start", game.Type("frames 130"));
			Assert.Contains(startLine, EngineHost.Describe());
			// The menu pauses the line and its subtitle; closing it resumes both.
			Keys(game, "Escape");
			Assert.DoesNotContain(startLine, EngineHost.Describe());
			Assert.DoesNotContain(AudioManager.Instance().GetComponentsInChildren<AudioSource>(), s => s.isPlaying && s.clip.name == "L_denial_01_start");
			Keys(game, "Return");
			// The line plays on: Single finds its one playing source.
			Source("L_denial_01_start");
			Assert.Contains(startLine, EngineHost.Describe());
			game.Type("frames 200");
			Assert.DoesNotContain(startLine, EngineHost.Describe());
		}
	}

	[Fact]
	public void VolumeOptionsTakeEffectAndAreKept()
	{
		string prefs;
		using(Game game = new Game())
		{
			prefs = game.prefs;
			Options(game, 4);
			// Each step plays the menu's sound: down for less, up for more.
			string steps = Keys(game, "LeftArrow", "RightArrow", "LeftArrow", "LeftArrow", "DownArrow", "LeftArrow", "DownArrow", "LeftArrow", "LeftArrow", "LeftArrow");
			Assert.Contains("sound: menu-down", steps);
			Assert.Contains("sound: menu-up", steps);
			game.Type("press Escape");
			Assert.Equal(0.8f, Source("menu-back").volume, 3);
			game.Type("frames 40");
			Keys(game, "Return");
			AudioManager audio = AudioManager.Instance();
			Assert.Equal(new[] { 0.8f, 0.9f, 0.7f }, new[] { audio.userSoundVolume, audio.userMusicVolume, audio.userVoiceVolume }, new Close());
			Assert.Equal(0.9f, Source("music-denial-1").volume, 3);
		}
		using(Game game = new Game(prefs))
		{
			game.Type("frames 10");
			Assert.Equal(0.8f, Source("unshatter-level").volume, 3);
			game.Type("frames 120");
			AudioManager audio = AudioManager.Instance();
			Assert.Equal(new[] { 0.8f, 0.9f, 0.7f }, new[] { audio.userSoundVolume, audio.userMusicVolume, audio.userVoiceVolume }, new Close());
			Assert.Equal(0.9f, Source("music-denial-1").volume, 3);
			Assert.Equal(0.7f, Source("L_denial_01_start").volume, 3);
		}
	}

	[Fact]
	public void SubtitlesOptionTakesEffectAndIsKept()
	{
		string prefs;
		using(Game game = new Game())
		{
			prefs = game.prefs;
			Options(game, 7);
			Keys(game, "Return", "Escape", "Return");
			Assert.False(SubtitlesCore.showSubtitles);
			// The death line plays without its subtitle.
			Assert.Contains("sound: L_denial_01_death", game.Type("hold A", "frames 200"));
			Assert.DoesNotContain("[Voice-over", EngineHost.Describe());
		}
		using(Game game = new Game(prefs))
		{
			Assert.Contains("sound: L_denial_01_start", game.Type("frames 130"));
			Assert.False(SubtitlesCore.showSubtitles);
			Assert.DoesNotContain("[Voice-over", EngineHost.Describe());
		}
	}

	class Close : System.Collections.Generic.IEqualityComparer<float>
	{
		public bool Equals(float a, float b) { return Mathf.Abs(a - b) < 0.001f; }
		public int GetHashCode(float f) { return 0; }
	}
}
