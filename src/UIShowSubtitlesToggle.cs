/*
 * Binds a Toggle to SubtitlesCore.showSubtitles, starting from it on Awake and writing each change
 * back after marking this object selected in MenuManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShowSubtitlesToggle : MonoBehaviour
{
	private Toggle toggle;

	public MenuManager menuManager;

	private void Awake()
	{
		toggle = GetComponent<Toggle>();
		toggle.isOn = SubtitlesCore.showSubtitles;
		toggle.onValueChanged.AddListener(delegate
		{
			menuManager.Select(base.transform.gameObject);
			SubtitlesCore.showSubtitles = toggle.isOn;
		});
	}
}
