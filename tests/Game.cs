using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Starts the game as README's start command does, with its own prefs file, and types commands into it.
public class Game : IDisposable
{
	public readonly string prefs;
	readonly StringWriter output = new StringWriter();

	public Game(string prefs = null)
	{
		this.prefs = prefs ?? Path.Combine(Path.GetTempPath(), "program-test-" + Guid.NewGuid().ToString("N") + ".prefs");
		EngineHost.Output = output;
		UnityEngine.Random.InitState(1);
		ExampleProgram.Start(this.prefs);
	}

	/// Runs the commands and returns what the game printed meanwhile.
	public string Type(params string[] commands)
	{
		int start = output.GetStringBuilder().Length;
		foreach(string command in commands)
			ExampleProgram.Command(command);
		return output.ToString().Substring(start);
	}

	public string Output { get { return output.ToString(); } }

	public void Dispose()
	{
		Assert.Empty(EngineHost.exceptions);
		EngineHost.Output = Console.Out;
	}
}
