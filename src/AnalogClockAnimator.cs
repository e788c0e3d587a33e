using UnityEngine;

/// <summary>
/// Turns the hands of a wall clock: the start time plus the game time since the scene loaded plus
/// additionalSeconds (added by the timelapse).
/// </summary>
public class AnalogClockAnimator : MonoBehaviour
{
	public Transform hourHand;
	public Transform minuteHand;
	public float startHour = 8f;
	public float additionalSeconds;

	void Update()
	{
		float seconds = startHour * 3600f + Time.timeSinceLevelLoad + additionalSeconds;
		// Hands turn clockwise, so the angles about z are negative.
		if (hourHand) hourHand.localRotation = Quaternion.Euler(0f, 0f, -seconds / 120f);
		if (minuteHand) minuteHand.localRotation = Quaternion.Euler(0f, 0f, -seconds / 10f);
	}
}
