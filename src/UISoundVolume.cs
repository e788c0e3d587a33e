/*
 * Binds a Slider to the AudioManager user volume chosen by type, reading it on Awake and writing
 * every change back. Each change highlights the arrow for its direction and plays a sound for
 * large steps. Update clears the highlight 0.05 s after the last change, and PlayerPrefs are saved
 * on disable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UISoundVolume : MonoBehaviour
{
	public enum Type
	{
		Sound,
		Music,
		Voice
	}

	public Type type;

	public MenuAudio menuAudio;

	public float value;

	public MenuManager menuManager;

	public UnityEngine.UI.Button positive;

	public UnityEngine.UI.Button negative;

	private Color highlightColor;

	private Color normalColor;

	private Slider slider;

	/// <summary>
	/// Bound once in Awake from type, so changing type later has no effect.
	/// </summary>
	private Func<float> GetVolume;

	private Action<float> SetVolume;

	private bool changed;

	private float timer;

	private void OnDisable()
	{
		PlayerPrefs.Save();
	}

	private void SetAllColors(UnityEngine.UI.Button btn, Color color)
	{
		ColorBlock colors = btn.colors;
		colors.normalColor = color;
		colors.highlightedColor = color;
		colors.disabledColor = color;
		colors.pressedColor = color;
		btn.colors = colors;
	}

	private void Awake()
	{
		slider = GetComponent<Slider>();
		if (positive == null)
		{
			positive = base.transform.FindChild("positive").GetComponent<UnityEngine.UI.Button>();
		}
		if (negative == null)
		{
			negative = base.transform.FindChild("negative").GetComponent<UnityEngine.UI.Button>();
		}
		highlightColor = positive.colors.highlightedColor;
		normalColor = positive.colors.normalColor;
		switch (type)
		{
		case Type.Sound:
			GetVolume = () => AudioManager.Instance().userSoundVolume;
			SetVolume = delegate(float val)
			{
				AudioManager.Instance().userSoundVolume = val;
			};
			break;
		case Type.Music:
			GetVolume = () => AudioManager.Instance().userMusicVolume;
			SetVolume = delegate(float val)
			{
				AudioManager.Instance().userMusicVolume = val;
			};
			break;
		case Type.Voice:
			GetVolume = () => AudioManager.Instance().userVoiceVolume;
			SetVolume = delegate(float val)
			{
				AudioManager.Instance().userVoiceVolume = val;
			};
			break;
		}
		// The slider is set before the listener is added, so loading the stored volume triggers no
		// write or sound.
		slider.normalizedValue = GetVolume();
		value = slider.normalizedValue;
		slider.onValueChanged.AddListener(delegate
		{
			changed = true;
			// Each change pushes the timer ahead, so the highlight stays lit while changes keep
			// arriving.
			timer = Time.unscaledTime + 0.05f;
			menuManager.Select(base.transform.gameObject);
			// value still holds the previous position, so step is this change's size. Dragging 0.5
			// to 0.4 gives 0.1, over 0.09, and plays the down sound; 0.5 to 0.45 only highlights
			// the negative arrow.
			float step = Mathf.Abs(value - slider.normalizedValue);
			if (slider.normalizedValue < value)
			{
				SetAllColors(negative, highlightColor);
				SetAllColors(positive, normalColor);
			}
			else
			{
				SetAllColors(positive, highlightColor);
				SetAllColors(negative, normalColor);
			}
			if (step > 0.09f)
			{
				if (slider.normalizedValue < value)
				{
					menuAudio.PlayDownRaw();
				}
				else
				{
					menuAudio.PlayUpRaw();
				}
			}
			// value is updated after the comparisons so the next change measures from here.
			value = slider.normalizedValue;
			SetVolume(value);
		});
	}

	private void Update()
	{
		if (changed && Time.unscaledTime > timer)
		{
			changed = false;
			SetAllColors(positive, normalColor);
			SetAllColors(negative, normalColor);
		}
	}
}
