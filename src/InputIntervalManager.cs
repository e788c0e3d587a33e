/*
 * Polls the raw horizontal axes, vertical axes and action buttons on each Update and passes each
 * nonzero reading to its own InputIntervalEvent. Each of the three public callbacks therefore
 * fires at most once per 1/actionsPerSecond of unscaled time. Each event keeps its own timer.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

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

	/// <summary>
	/// Each wrapper reads the public callback field when it fires, so callbacks assigned after
	/// construction, as in ChapterController, still take effect.
	/// </summary>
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
		float horizontal = InBetweenInputModule.GetAxesRaw(InBetweenInputModule.hAxes);
		float vertical = InBetweenInputModule.GetAxesRaw(InBetweenInputModule.vAxes);
		float unscaledTime = Time.unscaledTime;
		bool buttonsDown = InBetweenInputModule.GetButtonsDown(actionPressedButtons);
		// A zero reading skips the event, leaving its timer as it was, so a quick release and
		// repress can still be held back until the interval ends.
		if (horizontal != 0f)
		{
			LeftRightEvent.Update(unscaledTime, horizontal);
		}
		if (vertical != 0f)
		{
			UpDownEvent.Update(unscaledTime, vertical);
		}
		if (buttonsDown)
		{
			ActionPressedEvent.Update(unscaledTime, buttonsDown);
		}
	}
}
