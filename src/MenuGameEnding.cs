using UnityEngine;

/// <summary>
/// Set by Ending when the credits start, so the menu knows it was opened by the game's ending.
/// </summary>
public class MenuGameEnding : MonoBehaviour
{
	public static bool doSpecialEnding = false;
}
