using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Adds callbacks to an EventTrigger from code, one entry per call.
/// </summary>
public class EventHelper
{
	private EventTrigger trigger;

	public EventHelper(EventTrigger trigger)
	{
		this.trigger = trigger;
	}

	public void AddListener(EventTriggerType type, UnityAction<BaseEventData> callback)
	{
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = type;
		entry.callback = new EventTrigger.TriggerEvent();
		entry.callback.AddListener(callback);
		trigger.triggers.Add(entry);
	}
}
