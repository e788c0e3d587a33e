using System.Collections.Generic;
using System.Linq;
using SmartLocalization;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class MenuTests
{
	// Starts in the first level and opens the menu with the menu key once the level has settled.
	static Game Open(string prefs = null)
	{
		Game game = new Game(prefs);
		game.Type("frames 120", "press Escape", "frames 15");
		return game;
	}

	// Each key with time for the menu's input interval to pass.
	static string Keys(Game game, params string[] keys)
	{
		return game.Type(keys.SelectMany(k => new[] { "press " + k, "frames 15" }).ToArray());
	}

	// From the main page to the options page (Continue wraps up to Leave, then Options).
	static void Options(Game game)
	{
		Keys(game, "W", "W", "Return");
	}

	static string Selected { get { return EventSystem.current.currentSelectedGameObject.name; } }

	static string Shown { get { return EngineHost.Describe(); } }

	[Fact]
	public void MenuKeyOpensAndClosesTheMenuWhileTheLevelWaits()
	{
		using(Game game = new Game())
		{
			game.Type("frames 120");
			MainPlayer player = Object.FindObjectOfType<MainPlayer>();
			float x = player.transform.position.x;
			game.Type("press Escape", "hold D", "frames 60", "release D", "frames 30");
			Assert.Contains("\"Continue\"", Shown);
			Assert.Null(Object.FindObjectOfType<MainPlayer>());
			Assert.Equal(x, player.transform.position.x);
			// The menu key leaves the pages for the menu's world, then closes the menu.
			Keys(game, "Escape");
			Assert.DoesNotContain("\"Continue\"", Shown);
			Assert.Null(Object.FindObjectOfType<MainPlayer>());
			Keys(game, "Escape");
			Assert.NotNull(Object.FindObjectOfType<MainPlayer>());
			game.Type("hold D", "frames 60", "release D");
			Assert.True(player.transform.position.x > x + 0.5f);
		}
	}

	[Fact]
	public void UpAndDownMoveThroughTheItemsWrappingAtBothEnds()
	{
		using(Game game = Open())
		{
			Assert.Equal("Continue", Selected);
			Keys(game, "S");
			Assert.Equal("NewGame", Selected);
			Keys(game, "W", "W");
			Assert.Equal("Leave", Selected);
			Keys(game, "DownArrow");
			Assert.Equal("Continue", Selected);
		}
	}

	[Fact]
	public void LevelSelectionTellsLevelsLeftLocksChaptersAndLoadsTheChosenLevel()
	{
		using(Game game = Open())
		{
			// Denial: one of two levels and its story done, so Anger is open with none done.
			ProgressManager.AddLevel(1);
			ProgressManager.AddLevel(3);
			Keys(game, "S", "S", "Return");
			Assert.Contains("\"DENIAL\"", Shown);
			Keys(game, "D", "D", "Return");
			Assert.Contains("\"Beat 1 more level to unlock this\"", Shown);
			Keys(game, "DownArrow", "D", "D", "Return");
			Assert.Contains("\"ANGER\"", Shown);
			Assert.Contains("\"Beat 2 more levels to unlock this\"", Shown);
			string output = Keys(game, "DownArrow", "Return");
			Assert.Contains("\"This chapter is locked\"", Shown);
			Assert.Contains("sound: menu-error", output);
			// Back on the main page; the page opens again at the last level played.
			Keys(game, "Escape");
			Assert.Equal("Continue", Selected);
			Keys(game, "S", "S", "Return", "D", "Return");
			game.Type("frames 60");
			Assert.Equal("L_denial_02_m", Application.loadedLevelName);
			// The menu opens again on this page at that level; the harness has no pointer, so Play's click as it comes.
			Keys(game, "Escape", "A");
			GameObject.Find("Play").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			game.Type("frames 60");
			Assert.Equal("L_denial_01", Application.loadedLevelName);
		}
	}

	[Fact]
	public void LanguageChangesEveryTextShownAndStaysAfterARestart()
	{
		Dictionary<string, string> english;
		string prefs;
		using(Game game = Open())
		{
			english = new Dictionary<string, string>(LanguageSystem.Instance.languageValues);
			Options(game);
			Keys(game, "D");
			AssertNoEnglish(english, "\"Sprache\"");
			Keys(game, "Escape");
			AssertNoEnglish(english, "\"Fortsetzen\"");
			prefs = game.prefs;
		}
		using(Game game = Open(prefs))
		{
			AssertNoEnglish(english, "\"Fortsetzen\"");
			Keys(game, "S", "S", "Return");
			AssertNoEnglish(english, "\"GESPERRT\"");
		}
	}

	static void AssertNoEnglish(Dictionary<string, string> english, string german)
	{
		string shown = Shown;
		Assert.Contains(german, shown);
		foreach(KeyValuePair<string, string> pair in english.Where(p => LanguageSystem.Instance.languageValues[p.Key] != p.Value))
			Assert.DoesNotContain("\"" + pair.Value + "\"", shown);
	}

	[Fact]
	public void KeyLayoutRemapsTheKeysAtOnceAndAfterARestart()
	{
		string prefs;
		using(Game game = Open())
		{
			Options(game);
			Keys(game, "S", "D", "S");
			Assert.Equal("KeyLayout", Selected);
			Keys(game, "O");
			Assert.Equal("Resolution", Selected);
			prefs = game.prefs;
		}
		// Dvorak's E walks right.
		using(Game game = new Game(prefs))
		{
			game.Type("frames 60", "hold E", "frames 60");
			Assert.True(Object.FindObjectOfType<MainPlayer>().transform.position.x > 1f);
		}
	}

	[Fact]
	public void ResolutionAppliesOnSubmitAndFullScreenKeepsIt()
	{
		using(Game game = Open())
		{
			Options(game);
			Keys(game, "S", "S", "A");
			Assert.Contains("\"1600x900\"", Shown);
			Assert.Equal(1920, Screen.width);
			Keys(game, "Return");
			Assert.Equal(1600, Screen.width);
			Keys(game, "S", "Return");
			Assert.False(Screen.fullScreen);
			Assert.Equal(1600, Screen.width);
			// A click on the resolution's arrow applies the next one at once.
			GameObject.Find("Resolution").GetComponent<UIResolutionSelector>().positive.onClick.Invoke();
			game.Type("frames 2");
			Assert.Equal(1920, Screen.width);
		}
	}

	[Fact]
	public void LeaveButtonQuits()
	{
		using(Game game = Open())
		{
			Keys(game, "W", "Return");
			Assert.True(EngineHost.QuitRequested);
		}
	}

	[Fact]
	public void WalkingLeftOutOfTheMenuWorldQuits()
	{
		using(Game game = Open())
		{
			Keys(game, "A");
			Assert.False(EngineHost.QuitRequested);
			game.Type("hold A", "frames 300");
			Assert.True(EngineHost.QuitRequested);
		}
	}
}
