/*
 * Drives the game from a console: Main starts the host with a prefs file and a touch flag taken
 * from the arguments. It then hands each line of standard input to Command until the host asks to
 * quit or input ends. Command splits the line into words and maps the first word to one host call.
 */
using System;
using System.Globalization;
using UnityEngine;

/// Does the engine's part: hands the stand-in the prefs file, the game's resources, the build's scenes and layers,
/// loads scene 0 and runs frames from the commands typed on standard input.
public static class ExampleProgram
{
	public static void Main(string[] args)
	{
		// With no arguments the prefs file is example.prefs and touch stays off; only a second
		// argument of exactly "touch" turns it on.
		Start(args.Length > 0 ? args[0] : "example.prefs", args.Length > 1 && args[1] == "touch");
		string line;
		while(!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Command(line);
		}
	}

	public static void Start(string prefsFile, bool touchDevice = false)
	{
		EngineHost.Reset();
		Input.touchSupported = touchDevice;
		EngineHost.SetPrefsFile(prefsFile);
		EngineHost.SetResources(GameResources.Table());
		EngineHost.SetScenes(Scenes.All());
		EngineHost.SetLayers(LayerList.names);
		EngineHost.LoadScene(0);
	}

	public static void Command(string line)
	{
		// Runs of spaces and tabs count as one break, so "frames   10" gives the two words frames
		// and 10.
		string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0)
			return;
		string arg = words.Length > 1 ? words[1] : null;
		switch(words[0])
		{
			case "frames": EngineHost.Frames(int.Parse(arg)); break;
			// Press and button step one frame at once; hold, release, axis, pad and touch only
			// change input and wait for a frames command.
			case "press": EngineHost.PressKey(Key(arg)); EngineHost.Frame(); break;
			case "hold": EngineHost.HoldKey(Key(arg)); break;
			case "release": EngineHost.ReleaseKey(Key(arg)); break;
			case "axis": EngineHost.SetAxis(arg, float.Parse(words[2], CultureInfo.InvariantCulture)); break;
			case "button": EngineHost.PressButton(arg); EngineHost.Frame(); break;
			// Takes everything after "pad" on the trimmed line with inner spaces kept, so "pad  My
			// Pad" passes "My Pad".
			case "pad": EngineHost.SetJoysticks(line.Trim().Substring(4).Trim()); break;
			case "nopad": EngineHost.SetJoysticks(); break;
			case "touch": EngineHost.Touch(float.Parse(arg, CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)); break;
			case "untouch": EngineHost.Untouch(); break;
			case "show": Console.WriteLine(EngineHost.Describe()); break;
			case "prefs": Console.WriteLine(PlayerPrefs.Describe()); break;
			case "quit": Application.Quit(); break;
			default: Console.WriteLine("unknown command: " + words[0]); break;
		}
	}

	/// <summary>
	/// Matches a KeyCode member by name, ignoring case.
	/// </summary>
	static KeyCode Key(string name)
	{
		return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
	}
}
