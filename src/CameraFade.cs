using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Covers the view with a colour (FadeOut) or uncovers it (FadeIn): after a delay, over a duration,
/// then holds before calling back. A new fade replaces the running one.
/// </summary>
public class CameraFade : MonoBehaviour
{
	static CameraFade screen;

	// RGB of the overlay, and in alpha how much of the view it covers.
	Color color = Color.clear;

	public static void FadeOut(float delay, float duration, float hold, Color color, Action onDone)
	{
		Begin(ref screen, "CameraFade", delay, duration, hold, color, 1f, onDone);
	}

	public static void FadeIn(float delay, float duration, float hold, Color color, Action onDone)
	{
		Begin(ref screen, "CameraFade", delay, duration, hold, color, 0f, onDone);
	}

	internal static void Begin(ref CameraFade fader, string name, float delay, float duration, float hold, Color color, float target, Action onDone)
	{
		if (!fader)
		{
			fader = new GameObject(name).AddComponent<CameraFade>();
		}
		fader.StopAllCoroutines();
		fader.StartCoroutine(fader.Fade(delay, duration, hold, color, target, onDone));
	}

	IEnumerator Fade(float delay, float duration, float hold, Color to, float target, Action onDone)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		float from = color.a;
		color = new Color(to.r, to.g, to.b, from);
		for (float t = 0f; t < duration; t += Time.deltaTime)
		{
			color.a = Mathf.Lerp(from, target, t / duration);
			yield return null;
		}
		color.a = target;
		if (hold > 0f)
		{
			yield return new WaitForSeconds(hold);
		}
		if (onDone != null)
		{
			onDone();
		}
	}
}
