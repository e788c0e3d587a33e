/// <summary>
/// Something a Button or MultiTrigger switches on (true) and off (false).
/// </summary>
public interface ITriggerable
{
	void Trigger(bool activated);
}
