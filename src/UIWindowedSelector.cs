/*
 * Binds a Toggle to fullscreen mode, starting from Screen.fullScreen. On each change it reapplies
 * the resolution selector's active size in the new mode. UIResolutionSelector reads fullScreen
 * when applying a size. The remaining handlers have empty bodies.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIWindowedSelector : MonoBehaviour
{
	private Toggle toggle;

	public bool fullScreen;

	public UIResolutionSelector resolutionSelector;

	public MenuManager menuManager;

	private void OnDisable()
	{
	}

	private void Awake()
	{
		fullScreen = Screen.fullScreen;
		toggle = GetComponent<Toggle>();
		toggle.isOn = fullScreen;
		toggle.onValueChanged.AddListener(delegate
		{
			menuManager.Select(base.transform.gameObject);
			fullScreen = toggle.isOn;
			int[] activeResolution = resolutionSelector.GetActiveResolution();
			Screen.SetResolution(activeResolution[0], activeResolution[1], fullScreen);
		});
	}

	private void Select(BaseEventData e = null)
	{
	}

	private void Deselect(BaseEventData e = null)
	{
	}

	private void Submit(BaseEventData e = null)
	{
	}

	private void Update()
	{
	}
}
