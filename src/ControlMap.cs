using System.Collections.Generic;

/// <summary>
/// Names the Unity input axis or button on which a kind of pad reports each control
/// (0 = left stick, 1 = right stick).
/// </summary>
public class ControlMap
{
	public enum Mapping
	{
		None,
		LeftRight0,
		UpDown0,
		LeftRight1,
		UpDown1,
		A,
		B,
		Start
	}

	public class Source
	{
		public string source;
	}

	// Pads laid out as the Xbox one; also the map used when no pad is plugged in.
	public static readonly ControlMap xbox = new ControlMap("L_XAxis_0", "L_YAxis_0", "R_XAxis_0", "R_YAxis_0", "A_0", "B_0", "Start_0");
	// PlayStation 3 pad: same sticks, its cross / circle / start buttons for A / B / Start.
	public static readonly ControlMap ps3 = new ControlMap("L_XAxis_0", "L_YAxis_0", "R_XAxis_0", "R_YAxis_0", "Cross_0", "Circle_0", "PS3_Start_0");

	public Dictionary<Mapping, Source> Mappings = new Dictionary<Mapping, Source>();

	// Sources in Mapping order, from LeftRight0 to Start.
	public ControlMap(params string[] sources)
	{
		for (int i = 0; i < sources.Length; i++)
		{
			Mappings[(Mapping)(i + 1)] = new Source { source = sources[i] };
		}
	}
}
