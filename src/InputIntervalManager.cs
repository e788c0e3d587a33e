using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Call Update once per frame. Each direction and the action button keep separate cooldowns.
/// </summary>
public class InputIntervalManager
{
	private InputIntervalEvent<float> UpDownEvent;

	private InputIntervalEvent<float> LeftRightEvent;

	private InputIntervalEvent<bool> ActionPressedEvent;

	public string[] actionPressedButtons = new string[1] { "Fire" };

	public Action OnActionPressed = delegate
	{
	};

	public Action<float> OnUpDownPressed = delegate
	{
	};

	public Action<float> OnLeftRightPressed = delegate
	{
	};

	public InputIntervalManager()
	{
		UpDownEvent = new InputIntervalEvent<float>(delegate(float v)
		{
			OnUpDownPressed(v);
		});
		LeftRightEvent = new InputIntervalEvent<float>(delegate(float v)
		{
			OnLeftRightPressed(v);
		});
		ActionPressedEvent = new InputIntervalEvent<bool>(delegate
		{
			OnActionPressed();
		});
	}

	public void Update()
	{
		float axesRaw = InBetweenInputModule.GetAxesRaw(InBetweenInputModule.hAxes);
		float axesRaw2 = InBetweenInputModule.GetAxesRaw(InBetweenInputModule.vAxes);
		float unscaledTime = Time.unscaledTime;
		bool buttonsDown = InBetweenInputModule.GetButtonsDown(actionPressedButtons);
		// Zero input skips the event, so releasing does not reset the cooldown; a press within the
		// interval is still ignored.
		if (axesRaw != 0f)
		{
			LeftRightEvent.Update(unscaledTime, axesRaw);
		}
		if (axesRaw2 != 0f)
		{
			UpDownEvent.Update(unscaledTime, axesRaw2);
		}
		// GetButtonsDown is true only on the press frame, so holding the button does not repeat.
		if (buttonsDown)
		{
			ActionPressedEvent.Update(unscaledTime, buttonsDown);
		}
	}
}
