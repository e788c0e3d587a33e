/*
 * Maps each physical KeyCode to the KeyCode a layout treats it as, and every key a layout does not
 * remap falls back to itself; KeyLayoutData builds the three fixed layouts once, in its static
 * constructor.
 */
using System.Collections.Generic;
using UnityEngine;

public class KeyLayout
{
	private static Dictionary<KeyCode, KeyCode> _defaultKeys;
	public static Dictionary<KeyCode, KeyCode> defaultKeys {
		get {
			if (_defaultKeys == null) {
				_defaultKeys = new Dictionary<KeyCode, KeyCode>();
				var keys = (KeyCode[])System.Enum.GetValues(typeof(KeyCode));
				foreach (var key in keys) {
					if (!_defaultKeys.ContainsKey(key)) {
						_defaultKeys.Add(key, key);
					}
				}
			}
			return _defaultKeys;
		}
	}
	
	public Dictionary<KeyCode, KeyCode> keys;
	
	/// <summary>
	/// Keeps the passed dictionary itself and adds identity entries for every key it lacks, so
	/// AZERTY ends with W to Z, A to Q and all other keys mapped to themselves.
	/// </summary>
	public KeyLayout (Dictionary<KeyCode, KeyCode> keys )
	{
		this.keys = keys;
		foreach (var item in defaultKeys) {
			if(!this.keys.ContainsKey(item.Key)) {
				this.keys.Add(item.Key,item.Value);
			}
		}
	}
}


public class KeyLayoutData
{
	public static Dictionary<Types, KeyLayout> layouts;

	static KeyLayoutData() {
		// Standard wraps the shared defaultKeys dictionary itself, so its constructor adds
		// nothing.
		layouts = new Dictionary<Types, KeyLayout>(){
			{Types.Standard,new KeyLayout(KeyLayout.defaultKeys)},
			{Types.AZERTY,new KeyLayout(new Dictionary<KeyCode, KeyCode>(){
				{KeyCode.W,KeyCode.Z},
				{KeyCode.A,KeyCode.Q}
			})},
			{Types.Dvorak,new KeyLayout(new Dictionary<KeyCode, KeyCode>(){
				{KeyCode.W,KeyCode.Comma},
				{KeyCode.S,KeyCode.O},
				{KeyCode.D,KeyCode.E}
			})},
		};
	}

	public enum Types {
		Dvorak,
		AZERTY,
		Standard
	}
}
