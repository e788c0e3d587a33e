/// <summary>
/// The build's scenes in build index order: the start scene, the catalogue's levels (their ids are
/// these indices, see LevelCollectionData), then the scenes loaded by name.
/// </summary>
public static class SceneList
{
	public static readonly string[] names =
	{
		"L_Startup",
		"L_denial_01", "L_denial_02_m", "L_denial_story_01",
		"L_anger_01", "L_anger_02_m", "L_anger_story_01",
		"L_bargaining_01", "L_bargaining_02_m", "L_bargaining_story_ending",
		"L_loadingRoom",
		"L_menuDebug"
	};
}
