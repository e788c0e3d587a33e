/// <summary>
/// The project's layers by index: Unity's built-in layers, then the user layers the game names.
/// </summary>
public static class LayerList
{
	public static readonly string[] names =
	{
		"Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
		"Solid Objects", "Semi-Kinematic", "Player", "Static Level", "Lighting2D"
	};
}
