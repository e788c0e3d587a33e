/*
 * Plays a voice clip through AudioManager and keeps one subtitle Text in step with it. Play shows
 * the line's text when subtitles are on and a translation exists; otherwise it hides whatever
 * subtitle is showing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

/// <summary>
/// Voice-over lines, named &lt;scene&gt;_&lt;id&gt; and loaded from Resources "VoiceOver/&lt;name&gt;". While
/// subtitles are on, the line's text (language key "subtitles.&lt;name&gt;") shows until the line ends.
/// </summary>
public static class VoiceOverCore
{
	public static AudioClip LoadVoiceFile(string name, bool warn = true)
	{
		AudioClip clip = Resources.Load<AudioClip>("VoiceOver/" + name);
		if (clip == null && warn)
		{
			Debug.LogWarning("Voice-over not found: " + name);
		}
		return clip;
	}

	public static void Play(string name, AudioClip clip)
	{
		if (clip == null)
		{
			// A missing clip changes nothing, so an earlier subtitle stays as it was.
			return;
		}
		AudioManager audio = AudioManager.Instance();
		audio.PlayVoice(clip);
		Dictionary<string, string> values = LanguageSystem.Instance.languageValues;
		string text;
		if (SubtitlesCore.showSubtitles && values != null && values.TryGetValue("subtitles." + name, out text))
		{
			// The subtitle canvas is made on first use and kept across scene loads, so later lines
			// reuse the same Text.
			if (audio.subtitle == null)
			{
				GameObject canvas = new GameObject("Subtitles", typeof(RectTransform));
				canvas.AddComponent<Canvas>();
				Object.DontDestroyOnLoad(canvas);
				GameObject line = new GameObject("subtitle", typeof(RectTransform));
				line.transform.SetParent(canvas.transform);
				audio.subtitle = line.AddComponent<Text>();
			}
			audio.subtitle.text = text;
			audio.subtitle.gameObject.SetActive(true);
		}
		else if (audio.subtitle != null)
		{
			audio.subtitle.gameObject.SetActive(false);
		}
	}

	public static float GetCurrentClipLength()
	{
		return AudioManager.Instance().VoiceLength();
	}
}
