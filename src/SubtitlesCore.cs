using UnityEngine;

/// <summary>
/// The subtitles option, kept in PlayerPrefs (on unless turned off).
/// </summary>
public static class SubtitlesCore
{
	public static bool showSubtitles
	{
		get { return PlayerPrefs.GetInt("showSubtitles", 1) == 1; }
		set
		{
			// The toggle saves nothing itself.
			PlayerPrefs.SetInt("showSubtitles", value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}
}
