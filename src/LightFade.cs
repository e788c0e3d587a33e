using System;
using UnityEngine;

/// <summary>
/// A white flash over the level: FadeIn brings the light up, FadeOut takes it down, as CameraFade.
/// </summary>
public static class LightFade
{
	static CameraFade light;

	public static void FadeIn(float delay, float duration, float hold, Action onDone)
	{
		CameraFade.Begin(ref light, "LightFade", delay, duration, hold, Color.white, 1f, onDone);
	}

	public static void FadeOut(float delay, float duration, float hold, Action onDone)
	{
		CameraFade.Begin(ref light, "LightFade", delay, duration, hold, Color.white, 0f, onDone);
	}
}
