/*
 * Checks how saved progress steers the start menu, Continue, New Game, chapter endings and Steam
 * achievements. WithProgress first runs a throwaway Game in which ProgressManager records finished
 * levels and the last one played, takes that game's prefs text and starts a second Game on it, so
 * each test begins as after a restart. Menus are worked with S, W and Return, and results are read
 * from Application.loadedLevelName, the progress string in PlayerPrefs and the printed output.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ProgressTests
{
	/// <summary>
	/// From the start menu: down twice and Return, with frames after every press, reaching the
	/// level selection.
	/// </summary>
	static readonly string[] toLevelSelection = { "frames 60", "press S", "frames 20", "press S", "frames 20", "press Return", "frames 60" };

	static int Id(string scene)
	{
		// A scene's index in SceneList.names, the number ProgressManager takes; -1 when the name
		// is not in the list.
		return Array.IndexOf(SceneList.names, scene);
	}

	// The game restarted on prefs where these levels are done and lastPlayed was the last one played.
	static Game WithProgress(string lastPlayed, params string[] done)
	{
		string prefs;
		using(Game setup = new Game())
		{
			foreach(string level in done)
				ProgressManager.AddLevel(Id(level));
			ProgressManager.SetLastPlayedLevel(Id(lastPlayed));
			// Read inside the using block, while the setup game is still alive.
			prefs = setup.prefs;
		}
		return new Game(prefs);
	}

	static string Progress
	{
		// A comma-separated list of level GUIDs, e.g. "level-denial_01,level-denial_02_m".
		get { return PlayerPrefs.GetString("InBetween_InBetweenProgress"); }
	}

	[Fact]
	public void StartWithProgressOpensTheMenu()
	{
		using(Game game = WithProgress("L_denial_01", "L_denial_01"))
		{
			game.Type("frames 60");
			// With progress saved the game stays on L_Startup and offers Continue instead of
			// loading a level.
			Assert.Equal("L_Startup", Application.loadedLevelName);
			Assert.Contains("text: \"Continue\"", EngineHost.Describe());
		}
	}

	[Fact]
	public void ContinueLoadsTheLastPlayedLevel()
	{
		using(Game game = WithProgress("L_denial_02_m", "L_denial_01"))
		{
			game.Type("frames 60", "press Return", "frames 5");
			Assert.Equal("L_denial_02_m", Application.loadedLevelName);
		}
	}

	[Fact]
	public void NewGameAsksFirstThenStartsOverAtTheFirstLevel()
	{
		using(Game game = WithProgress("L_denial_02_m", "L_denial_01", "L_denial_02_m"))
		{
			// "No", chosen first, keeps the progress; "Yes" starts over.
			game.Type("frames 60", "press S", "frames 20", "press Return", "frames 20", "press Return", "frames 20");
			Assert.Equal("L_Startup", Application.loadedLevelName);
			// After "No" the start menu is still open and both levels are kept.
			Assert.Equal("level-denial_01,level-denial_02_m", Progress);
			game.Type("press S", "frames 20", "press Return", "frames 20");
			// activeState is compared as an int against UIMenu.States.NewGame.
			Assert.Equal((int)UIMenu.States.NewGame, UIMenu.activeState);
			game.Type("press S", "frames 20", "press Return", "frames 5");
			Assert.Equal("L_denial_01", Application.loadedLevelName);
			// Starting over leaves the first level's GUID in the progress rather than an empty
			// string.
			Assert.Equal("level-denial_01", Progress);
		}
		// With only the first level done there is nothing to lose: it starts at once, forgetting the death.
		using(Game game = new Game())
		{
			// Dies once in L_denial_01 and then finishes it, ending in L_denial_02_m with the
			// death flag set.
			game.Type("frames 60", "hold A", "frames 120", "release A", "frames 200", "hold D", "frames 300", "release D", "frames 60");
			Assert.Equal("L_denial_02_m", Application.loadedLevelName);
			Assert.Equal("true", PlayerPrefs.GetString("InBetween_HasDied"));
			// Escape opens the menu, and S then Return picks New Game, which loads at once without
			// asking.
			game.Type("press Escape", "frames 20", "press S", "frames 20", "press Return", "frames 5");
			Assert.Equal("L_denial_01", Application.loadedLevelName);
			// The death flag is written back as the string "false".
			Assert.Equal("false", PlayerPrefs.GetString("InBetween_HasDied"));
		}
	}

	[Fact]
	public void FinishingTheChaptersLastLevelLoadsItsStoryLevel()
	{
		using(Game game = WithProgress("L_denial_02_m", "L_denial_01"))
		{
			game.Type("frames 60", "press Return", "frames 5", "hold D", "frames 600");
			Assert.Equal("L_denial_story_01", Application.loadedLevelName);
			// Finishing adds the story level to the progress after the two chapter levels.
			Assert.Equal("level-denial_01,level-denial_02_m,level-denial_story_01", Progress);
		}
	}

	[Fact]
	public void FinishingAChapterOutOfOrderGoesToTheLoadingRoom()
	{
		// L_denial_02_m is done and L_denial_01 is last played, so finishing L_denial_01 completes
		// the chapter with its last level already behind it.
		using(Game game = WithProgress("L_denial_01", "L_denial_02_m"))
		{
			game.Type("frames 60", "press Return", "frames 5", "hold D", "frames 300", "release D", "frames 300");
			Assert.Equal("L_loadingRoom", Application.loadedLevelName);
			string room = EngineHost.Describe();
			Assert.Contains("L_denial_01 (done)", room);
			Assert.Contains("L_denial_02_m (done)", room);
			// The button selected in the loading room points at the story level, so Return starts
			// it.
			Assert.Equal("L_denial_story_01", EventSystem.current.currentSelectedGameObject.GetComponent<LoadingRoomButton>().level.name);
			game.Type("press Return", "frames 5");
			Assert.Equal("L_denial_story_01", Application.loadedLevelName);
		}
	}

	[Fact]
	public void TheNextChapterStaysLockedUntilTheStoryLevelIsDone()
	{
		using(Game game = WithProgress("L_denial_02_m", "L_denial_01", "L_denial_02_m"))
		{
			game.Type(toLevelSelection);
			// Both LOCKED labels are counted in the text description of the level selection.
			Assert.Equal(2, Game.Count(EngineHost.Describe(), "text: \"LOCKED\""));
		}
	}

	// The ending's trigger, which the story player walks into (Steam runs since the first level started).
	static void EnterAcceptance(Game game)
	{
		// game.Output holds all text printed since the game began, so the check finds the
		// achievement wherever it was printed.
		SceneLoader.Loader.Load("L_bargaining_story_ending");
		game.Type("frames 2", "hold D", "frames 600", "release D");
		Assert.Contains("steam: achievement A06_Acceptance", game.Output);
	}

	[Fact]
	public void AcceptanceUnlocksDeathlessOnlyWithoutADeath()
	{
		using(Game game = new Game())
		{
			game.Type("frames 60");
			EnterAcceptance(game);
			// Without a death, Deathless comes along with Acceptance.
			Assert.Contains("steam: achievement A07_Deathless", game.Output);
		}
		using(Game game = new Game())
		{
			game.Type("frames 60", "hold A", "frames 120", "release A", "frames 200");
			// One death in the first level before the ending.
			Assert.Contains("steam: progress A13_DeathCount 1/100", game.Output);
			EnterAcceptance(game);
			Assert.DoesNotContain("A07_Deathless", game.Output);
		}
	}

	// L_bargaining_01's gate carries the player on; walking back into it loops.
	[Fact]
	public void TenAcceptanceLoopsUnlockTheirAchievement()
	{
		using(Game game = Game.In("L_bargaining_01", 60))
		{
			// Walks right for 40 frames into the gate, then holds left for 1800 frames so the
			// player keeps walking back in.
			game.Type("hold D", "frames 40", "release D", "hold A", "frames 1800");
			Assert.Contains("steam: progress A12_AcceptanceLoops 9/10", game.Output);
			Assert.Contains("steam: achievement A12_AcceptanceLoops", game.Output);
		}
	}
}
