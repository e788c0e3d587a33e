/*
 * Applies a screen resolution, by default the last entry of Screen.resolutions. It does so on
 * every call, or, when checkOnlyOnFirstStart is set, only the first time, as recorded by a
 * PlayerPrefs flag.
 */
using System;
using UnityEngine;

public static class ResolutionSetter
{
	public static bool checkOnlyOnFirstStart = true;
	private static string prefsKey = "InBetweenWasAlreadyStarted";
	
	public static void Set(Action SetResolution = null)
	{
		if(SetResolution == null)
		{
			SetResolution = ByHighestAvailable;
		}
		if(checkOnlyOnFirstStart)
		{
			int i = PlayerPrefs.GetInt (prefsKey, 0);
			if (i == 0)
			{
				// The flag is set before the resize, so any later call skips the resize.
				PlayerPrefs.SetInt (prefsKey, 1);
				SetResolution.Invoke();
			}
		}
		else
		{
			SetResolution.Invoke();
		}
	}

	public static void ByCurrent()
	{
		Resolution res = Screen.currentResolution;
		Screen.SetResolution (res.width, res.height, Screen.fullScreen);
	}

	public static void ByHighestAvailable()
	{
		Resolution[] res = Screen.resolutions;
		Resolution max = res[res.Length-1];
		Screen.SetResolution (max.width, max.height, Screen.fullScreen);
	}

}
