using System;

/// <summary>
/// Inspector slider range for a float field; it changes nothing at run time.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class BetterRangeAttribute : Attribute
{
	public BetterRangeAttribute(float min, float max)
	{
	}
}
