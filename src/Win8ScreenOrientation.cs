/// <summary>
/// Keeps a Windows 8 (Store) build in landscape; other builds have nothing to do.
/// </summary>
public static class Win8ScreenOrientation
{
	public static void SetScreenOrientationToLandscape()
	{
	}
}
