/*
 * Shows one child panel at a time: child index N is the panel for state N of States. The panel is
 * picked through the static activeState, which other components such as UINewGame write directly.
 * Update hides everything while stalled or outside menu mode and restores Main on return. The Menu
 * button or GoBack returns to Main, or leaves the menu when already there.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIMenu : MonoBehaviour
{
	public enum States
	{
		Main,
		LevelSelection,
		Options,
		NewGame
	}

	public static int activeState = (int)States.Main;

	public MenuAudio menuAudio;

	public EventSystem eventsystemReference;

	public static EventSystem eventsystem;

	public static bool inactive;

	[HideInInspector]
	public bool back;

	public static bool stalled = false;

	private int _activeState = -1;

	public void GoBack()
	{
		back = true;
	}

	private void Awake()
	{
		eventsystem = eventsystemReference;
		if (menuAudio == null)
		{
			menuAudio = base.transform.GetComponent<MenuAudio>();
		}
	}

	public void SetState(int index)
	{
		activeState = index;
	}

	private void CheckActiveState()
	{
		// _activeState caches the last applied state; its starting value -1 forces the first call
		// to apply.
		if (_activeState != activeState)
		{
			_activeState = activeState;
			for (int i = 0; i < base.transform.childCount; i++)
			{
				base.transform.GetChild(i).gameObject.SetActive(false);
			}
			// activeState must be a valid child index, e.g. NewGame (3) needs at least four
			// children.
			base.transform.GetChild(activeState).gameObject.SetActive(true);
		}
	}

	private void DeactivateAll()
	{
		for (int i = 0; i < base.transform.childCount; i++)
		{
			base.transform.GetChild(i).gameObject.SetActive(false);
		}
		activeState = (int)States.Main;
		_activeState = (int)States.Main;
		inactive = true;
	}

	private void Update()
	{
		if (stalled)
		{
			if (!inactive)
			{
				DeactivateAll();
			}
		}
		else if (GoToMenu.IsInMenuMode())
		{
			if (inactive)
			{
				// Only the Main panel can be enabled here, since hiding reset activeState to Main.
				base.transform.GetChild(activeState).gameObject.SetActive(true);
				inactive = false;
			}
			// From Main, a horizontal button press with a negative raw axis also leaves the menu.
			if (activeState == (int)States.Main && InBetweenInputModule.GetButtonsDown(InBetweenInputModule.hAxes) && InBetweenInputModule.GetAxesRaw(InBetweenInputModule.hAxes) < 0f)
			{
				GoToMenu.Reactivate(true);
			}
			if (InputManager.GetButtonDown("Menu") || back)
			{
				// back is cleared first so that one GoBack call causes exactly one step back.
				back = false;
				if (!MenuActivator.inClosingState)
				{
					menuAudio.PlayBack();
				}
				if (activeState > 0)
				{
					activeState = (int)States.Main;
				}
				else
				{
					GoToMenu.Reactivate(true);
				}
			}
			CheckActiveState();
		}
		else if (!inactive)
		{
			for (int i = 0; i < base.transform.childCount; i++)
			{
				base.transform.GetChild(i).gameObject.SetActive(false);
			}
			activeState = (int)States.Main;
			_activeState = (int)States.Main;
			inactive = true;
		}
	}
}
