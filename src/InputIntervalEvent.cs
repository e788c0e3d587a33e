/*
 * Rate-limits a callback: Update fires OnEvent only once the given time passes nextAction, then
 * sets nextAction 1/actionsPerSecond ahead, e.g. 0.25 s at 4 per second.
 */
using System;
using UnityEngine.EventSystems;

public class InputIntervalEvent<T>
{
	private bool allow;

	private float nextAction;

	public Action<T> OnEvent = delegate
	{
	};

	public InputIntervalEvent(Action<T> OnEvent)
	{
		this.OnEvent = OnEvent;
	}

	public void Update(float time, T value)
	{
		allow = time > nextAction;
		if (allow)
		{
			OnEvent(value);
			nextAction = time + 1f / InBetweenInputModule.actionsPerSecond;
		}
	}
}
