/*
 * Chooses the player's keyboard layout and keeps it in PlayerPrefs, lazily on the first access to
 * current: a stored layout name wins, otherwise French systems get AZERTY and all others Standard.
 */
using UnityEngine;

public static class KeyLayoutInspector
{
	private const string layoutPrefsKey = "InBetween_KeyLayout";

	private static KeyLayout _current;
	public static bool isInitialized = false;
	public static KeyLayout current { get { Initialize(); return _current; } }

	/// <summary>
	/// Holds Dvorak only until Initialize sets the real layout.
	/// </summary>
	public static KeyLayoutData.Types currentType = KeyLayoutData.Types.Dvorak;

	public static void Initialize() {
		if(_current != null) {
			return;
		}
		var storedLayout = GetString();
		if(storedLayout == null) {
			if(Application.systemLanguage == SystemLanguage.French) {
				ChangeCurrentLayout(KeyLayoutData.Types.AZERTY);
			}
			else {
				ChangeCurrentLayout(KeyLayoutData.Types.Standard);
			}
		}
		else {
			bool found = false;
			foreach (var item in KeyLayoutData.layouts) {
				// Matches the stored text against enum names; an unknown name falls back to
				// Standard.
				if(storedLayout == item.Key.ToString()){
					ChangeCurrentLayout(item.Key);
					found = true;
					break;
				}
			}
			if(!found) {
				ChangeCurrentLayout(KeyLayoutData.Types.Standard);
			}
		}
		isInitialized = true;
	}
	public static void ChangeCurrentLayout(KeyLayoutData.Types type) {
		_current = KeyLayoutData.layouts[type];
		currentType = type;
		// Every change, including the one Initialize makes, writes the name back so the next run
		// restores it.
		SetString(type.ToString());
	}
	public static void SetString(string value) {
		PlayerPrefs.SetString(layoutPrefsKey,value);
	}
	public static string GetString(string def = null) {
		return PlayerPrefs.GetString(layoutPrefsKey,def);
	}
}
