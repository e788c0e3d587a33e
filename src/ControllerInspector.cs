using UnityEngine;

/// <summary>
/// Works out, every frame, which ControlMap the first plugged-in pad uses. With no pad, current is
/// the Xbox map, so it is never null.
/// </summary>
public class ControllerInspector
{
	public static ControlMap current = ControlMap.xbox;

	public void Update()
	{
		foreach (string name in Input.GetJoystickNames())
		{
			// Unity keeps an empty name where a pad was unplugged.
			if (string.IsNullOrEmpty(name)) continue;
			string upper = name.ToUpperInvariant();
			current = (upper.Contains("PLAYSTATION") || upper.Contains("PS3")) ? ControlMap.ps3 : ControlMap.xbox;
			return;
		}
		current = ControlMap.xbox;
	}
}
