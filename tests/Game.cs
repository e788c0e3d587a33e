using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Starts the game as README's start command does, with its own prefs file, and types commands into it.
public class Game : IDisposable
{
	public readonly string prefs;
	readonly StringWriter output = new StringWriter();
	// The prefs files the tests made, deleted when the run ends (a test may restart the game on one).
	static readonly List<string> madePrefs = new List<string>();

	static Game()
	{
		AppDomain.CurrentDomain.ProcessExit += (sender, e) => madePrefs.ForEach(File.Delete);
	}

	public Game(string prefs = null, bool touchDevice = false)
	{
		if(prefs == null)
		{
			prefs = Path.Combine(Path.GetTempPath(), "program-test-" + Guid.NewGuid().ToString("N") + ".prefs");
			madePrefs.Add(prefs);
		}
		this.prefs = prefs;
		EngineHost.Output = output;
		FreshStatics();
		UnityEngine.Random.InitState(1);
		ExampleProgram.Start(this.prefs, touchDevice);
	}

	/// Starts the game (its first level starts Steam), then loads the scene as the game's loader does and runs the frames.
	public static Game In(string scene, int frames)
	{
		Game game = new Game();
		game.Type("frames 2");
		SceneLoader.Loader.Load(scene);
		game.Type("frames " + frames);
		return game;
	}

	/// Runs the commands and returns what the game printed meanwhile.
	public string Type(params string[] commands)
	{
		int start = output.GetStringBuilder().Length;
		foreach(string command in commands)
			ExampleProgram.Command(command);
		return output.ToString().Substring(start);
	}

	static Dictionary<FieldInfo, object> initialStatics;

	/// The game's statics as a new process has them (taken before the first run), so each test is a fresh run.
	static void FreshStatics()
	{
		if(initialStatics == null)
		{
			initialStatics = new Dictionary<FieldInfo, object>();
			foreach(Type type in typeof(Startup).Assembly.GetTypes())
			{
				if(type.ContainsGenericParameters)
					continue;
				foreach(FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if(!field.IsLiteral)
						initialStatics[field] = Copy(field.GetValue(null), null);
				}
			}
			return;
		}
		foreach(KeyValuePair<FieldInfo, object> entry in initialStatics)
		{
			if(entry.Key.IsInitOnly)
				Copy(entry.Value, entry.Key.GetValue(null));
			else
				entry.Key.SetValue(null, Copy(entry.Value, null));
		}
	}

	/// A copy of a collection (into the given one, when a readonly field holds it); other values as they are.
	static object Copy(object value, object into)
	{
		if(value is Array)
			return into == null ? ((Array)value).Clone() : into;
		if(value == null || !value.GetType().IsGenericType || value.GetType().Namespace != "System.Collections.Generic" || !(value is IEnumerable))
			return value;
		object copy = into ?? Activator.CreateInstance(value.GetType());
		copy.GetType().GetMethod("Clear").Invoke(copy, null);
		foreach(object item in (IEnumerable)value)
		{
			if(copy is IDictionary)
				((IDictionary)copy).Add(item.GetType().GetProperty("Key").GetValue(item), item.GetType().GetProperty("Value").GetValue(item));
			else
				copy.GetType().GetMethod("Add").Invoke(copy, new[] { item });
		}
		return copy;
	}

	public string Output { get { return output.ToString(); } }

	/// How many times the part stands in the text.
	public static int Count(string text, string part)
	{
		return Regex.Matches(text, Regex.Escape(part)).Count;
	}

	public void Dispose()
	{
		Assert.Empty(EngineHost.exceptions);
		EngineHost.Output = Console.Out;
	}
}
