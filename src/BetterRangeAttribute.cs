using System;

/// <summary>
/// Inspector slider range for a float field; it changes nothing at run time.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class BetterRangeAttribute : Attribute
{
	public readonly float min;
	public readonly float max;

	public BetterRangeAttribute(float min, float max)
	{
		this.min = min;
		this.max = max;
	}
}
