/*
 * Cycles through the screen's distinct resolutions with the UISelector controls and applies the
 * chosen one on submit, using the windowed selector's fullScreen flag. For 0.1 s after a change
 * resolutionFix is shown, and Update skips selector input. GetActiveResolution lets
 * UIWindowedSelector reapply the selected size.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIResolutionSelector : UISelector
{
	public class SimpleResolution
	{
		public int width;

		public int height;

		public string displayName = string.Empty;

		public SimpleResolution(int width, int height)
		{
			this.width = width;
			this.height = height;
			displayName = width + "x" + height;
		}
	}

	public MeshRenderer resolutionFix;

	public UIWindowedSelector windowedSelector;

	private System.Collections.Generic.List<SimpleResolution> resolutions;

	private string[] texts;

	private bool isSubmit;

	private float timer;

	public int[] GetActiveResolution()
	{
		SimpleResolution simpleResolution = resolutions[activeIndex];
		return new int[2] { simpleResolution.width, simpleResolution.height };
	}

	protected override void Setup()
	{
		resolutions = new System.Collections.Generic.List<SimpleResolution>();
		foreach (Resolution resolution in Screen.resolutions)
		{
			SimpleResolution item = new SimpleResolution(resolution.width, resolution.height);
			// Screen.resolutions may list one size at several refresh rates; only the first
			// width/height pair is kept, so 1920x1080 at 60 and 144 Hz gives one entry.
			if (!resolutions.Exists((SimpleResolution r) => r.width == item.width && r.height == item.height))
			{
				resolutions.Add(new SimpleResolution(resolution.width, resolution.height));
			}
		}
		texts = new string[resolutions.Count];
		for (int j = 0; j < resolutions.Count; j++)
		{
			SimpleResolution simpleResolution = resolutions[j];
			// The entry matching the current screen size becomes activeIndex; if none matches it
			// stays at its prior value.
			if (simpleResolution.width == Screen.width && simpleResolution.height == Screen.height)
			{
				activeIndex = j;
			}
			texts[j] = simpleResolution.displayName;
		}
		SetText();
	}

	protected override void SetText()
	{
		text.text = texts[activeIndex];
	}

	protected override void Submit(BaseEventData e = null)
	{
		isSubmit = true;
		SimpleResolution lastResolution = resolutions[lastActiveIndex];
		SimpleResolution newResolution = resolutions[activeIndex];
		// SetResolution runs only when the size differs from the last committed one, so
		// resubmitting the same entry does nothing.
		if (lastResolution.width != newResolution.width || lastResolution.height != newResolution.height)
		{
			resolutionFix.enabled = true;
			timer = Time.unscaledTime + 0.1f;
			Screen.SetResolution(newResolution.width, newResolution.height, windowedSelector.fullScreen);
			PlayerPrefs.Save();
			lastActiveIndex = activeIndex;
		}
		base.Submit(e);
	}

	protected override void Next()
	{
		// The base Update has already incremented activeIndex, so an index past the end wraps to 0
		// before SetText reads it. With 5 entries, index 5 becomes 0; Prev likewise wraps -1 to 4.
		if (activeIndex > resolutions.Count - 1)
		{
			activeIndex = 0;
		}
		// A click on the positive or negative button applies the resolution at once, while axis
		// input waits for submit or deselect.
		if (click != 0f)
		{
			Submit();
			click = 0f;
		}
		base.Next();
	}

	protected override void Prev()
	{
		if (activeIndex < 0)
		{
			activeIndex = resolutions.Count - 1;
		}
		if (click != 0f)
		{
			Submit();
			click = 0f;
		}
		base.Prev();
	}

	protected override void Update()
	{
		if (resolutionFix.enabled && Time.unscaledTime > timer)
		{
			resolutionFix.enabled = false;
			if (isSubmit)
			{
				isSubmit = false;
			}
		}
		if (!resolutionFix.enabled)
		{
			base.Update();
		}
	}
}
