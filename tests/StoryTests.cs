/*
 * Plays the story scenes by held keys and frame counts and checks their scripted parts: the intro,
 * the menu world, mind images, the timelapse, the ending with its credits, and the demo end. Each
 * test starts in a named scene through Game.In, finds the StoryPlayer anew through Player(), and
 * reads animator states through InState along with the printed sound:, steam: and url: lines,
 * Time.timeScale, AudioManager's music and MenuActivator.bActive.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StoryTests
{
	static StoryPlayer Player()
	{
		return Object.FindObjectOfType<StoryPlayer>();
	}

	static bool InState(GameObject go, string state)
	{
		// Looks at layer 0 of the first Animator on go or its children; IsName matches the name of
		// the state now playing.
		return go.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
	}

	[Fact]
	public void IntroPlaysThroughAndGivesControlBack()
	{
		using(Game game = Game.In("L_denial_story_01", 1))
		{
			float x = Player().transform.position.x;
			string intro = game.Type("hold D", "frames 250");
			// Holding D through the first 250 frames does not move the player while the intro
			// plays.
			Assert.Equal(x, Player().transform.position.x, 2);
			intro += game.Type("frames 250");
			Assert.Contains("sound: introBackground", intro);
			// Exactly four heartbeats; Regex.Matches counts every occurrence, where Contains would
			// only show that there is one.
			Assert.Equal(4, Regex.Matches(intro, "sound: introHeartbeat").Count);
			Assert.Contains("sound: shatterBass", intro);
			Assert.Null(Object.FindObjectOfType<Beginning>());
			Assert.Null(GameObject.Find("BlackWall"));
			Assert.Null(GameObject.Find("IntroBackdrop"));
			// Assert.True on a GameObject relies on UnityEngine.Object's conversion to bool, which
			// is true only when the object exists.
			Assert.True(GameObject.Find("MenuWorld"));
			Assert.Equal("GFX_Wheelchair", Player().GetAnimator().name);
			x = Player().transform.position.x;
			game.Type("frames 30");
			// Control is back: the player covers more than one unit in 30 frames.
			Assert.True(Player().transform.position.x > x + 1f);
		}
	}

	[Fact]
	public void WalkingIntoTheMenuWorldEntersMenuModeAndLeavingGivesControlBack()
	{
		using(Game game = Game.In("L_denial_story_01", 1))
		{
			// 500 frames let the intro finish before walking right into the menu world.
			game.Type("frames 500", "hold D", "frames 300");
			StoryPlayer player = Player();
			Assert.True(GoToMenu.IsInMenuMode());
			Assert.False(player.useInput);
			Assert.True(InState(player.gameObject, "Menu"));
			// GameObject.Find gives null for an object that is not active, so Assert.False passes
			// when the stick is hidden.
			Assert.False(GameObject.Find("ControllStick"));
			Assert.True(GameObject.Find("Main"));
			float x = player.transform.position.x;
			// Pushing left on the main page leaves the menu.
			game.Type("release D", "frames 30", "hold A", "frames 60");
			Assert.False(GoToMenu.IsInMenuMode());
			Assert.True(player.useInput);
			Assert.Null(GameObject.Find("Main"));
			Assert.True(GameObject.Find("ControllStick"));
			// Once control is back, holding A walks the player more than a unit left.
			Assert.True(player.transform.position.x < x - 1f);
		}
	}

	[Fact]
	public void MindImageRevealsItselfPlaysItsVoiceLineAndCounts()
	{
		using(Game game = Game.In("L_denial_02_m", 1))
		{
			string shown = game.Type("hold D", "frames 90");
			MindImage image = Object.FindObjectOfType<MindImage>();
			// The trailing newline pins the exact mindimage line, which a plain search would also
			// find inside "mindimage-ambience".
			Assert.Contains("sound: mindimage\n", shown);
			Assert.Contains("sound: mindimage-ambience", shown);
			Assert.Contains("sound: L_denial_02_m_mind", shown);
			Assert.Contains("steam: achievement A08_OneMindImage", shown);
			Assert.Contains("steam: progress A09_AllMindImages 1/3", shown);
			Assert.True(image.GetComponent<AudioSource>().volume > 0f);
			// Reading material gives the renderer its own instance; its falloff has grown past 1.
			Assert.True(image.backgroundPlanes[0].GetComponent<Renderer>().material.GetFloat("_FalloffSize") > 1f);
		}
	}

	[Fact]
	public void AllMindImagesUnlockOnceEachIsSeenAndASecondVisitCountsNoMore()
	{
		using(Game game = Game.In("L_denial_02_m", 1))
		{
			game.Type("hold D", "frames 90", "release D");
			foreach(string level in new[] { "L_denial_02_m", "L_anger_02_m" })
			{
				SceneLoader.Loader.Load(level);
				// The newline keeps progress lines such as "A09_AllMindImages 2/3" out of the
				// search, so only an achievement line would fail it.
				Assert.DoesNotContain("A09_AllMindImages\n", game.Type("frames 10", "hold D", "frames 90", "release D"));
			}
			// The repeat visit to L_denial_02_m counts nothing more, so two images give 2/3.
			Assert.Contains("progress A09_AllMindImages 2/3", game.Output);
			SceneLoader.Loader.Load("L_bargaining_02_m");
			// The image of the third level completes the set.
			Assert.Contains("steam: achievement A09_AllMindImages", game.Type("frames 10", "hold D", "frames 90"));
		}
	}

	[Fact]
	public void HoldingRightRunsTheTimelapseToItsEvent()
	{
		using(Game game = Game.In("L_bargaining_story_ending", 1))
		{
			AnalogClockAnimator clock = Object.FindObjectOfType<AnalogClockAnimator>();
			game.Type("frames 30");
			Assert.Equal(0f, clock.additionalSeconds);
			game.Type("hold D", "frames 100");
			// While D is held time runs sixteen times as fast, and 100 frames move the clock by
			// 1800 to 2000 seconds.
			Assert.Equal(16f, Time.timeScale);
			Assert.InRange(clock.additionalSeconds, 1800f, 2000f);
			// Letting go stops the clock at normal speed.
			game.Type("release D", "frames 10");
			float seconds = clock.additionalSeconds;
			game.Type("frames 10");
			Assert.Equal(1f, Time.timeScale);
			// Ten more frames after the release leave the clock exactly where it was.
			Assert.Equal(seconds, clock.additionalSeconds);
			game.Type("hold D", "frames 100");
			// Held again, the clock stops at exactly one hour, time returns to normal speed and
			// the player reaches WorkingStandup.
			Assert.Equal(3600f, clock.additionalSeconds);
			Assert.Equal(1f, Time.timeScale);
			Assert.True(InState(Player().gameObject, "WorkingStandup"));
			string after = game.Type("release D", "frames 80");
			Assert.Contains("sound: music-aftermath", after);
			// After the event the timelapse control is disabled, its audio sources are gone and
			// the aftermath music plays.
			Assert.False(Object.FindObjectOfType<ControllTimelapseByInput>().enabled);
			Assert.Empty(GameObject.Find("Timelapse").GetComponents<AudioSource>());
			Assert.Equal("music-aftermath", AudioManager.Instance().GetMusicClip().name);
		}
	}

	[Fact]
	public void EndingRunsItsStagesThenTheCreditsUnlocksTheAchievementAndOpensTheMenu()
	{
		using(Game game = Game.In("L_bargaining_story_ending", 1))
		{
			GameObject credits = GameObject.Find("Credits");
			float creditsY = credits.transform.position.y;
			string ending = game.Type("hold D", "frames 600");
			// 600 frames of holding D lead into the ending, which takes input away.
			Assert.False(Player().useInput);
			Assert.Contains("sound: music-dead", ending);
			game.Type("release D", "frames 400");
			Assert.True(InState(GameObject.Find("CharBed"), "Die"));
			Assert.True(InState(GameObject.Find("Wife"), "End"));
			// game.Output covers everything printed so far: no credits music yet.
			Assert.DoesNotContain("music-credits", game.Output);
			Assert.Contains("sound: music-credits", game.Type("frames 300"));
			// The credits have scrolled up by more than a unit.
			Assert.True(credits.transform.position.y > creditsY + 1f);
			Assert.False(MenuActivator.bActive);
			// The achievement comes at the end of the credits, which then open the main menu while
			// the credits music goes on.
			Assert.Contains("steam: achievement A11_Credits", game.Type("frames 650"));
			Assert.True(MenuActivator.bActive);
			Assert.True(GameObject.Find("MainMenu(Clone)"));
			Assert.Equal("music-credits", AudioManager.Instance().GetMusicClip().name);
		}
	}

	[Fact]
	public void MenuOpenedAndClosedDuringTheEndingKeepsTheMusicAndTheCreditsStillCome()
	{
		using(Game game = Game.In("L_bargaining_story_ending", 1))
		{
			// Reaches the ending and lets 120 frames of it play before the music time is read.
			game.Type("hold D", "frames 600", "release D", "frames 120");
			AudioManager audio = AudioManager.Instance();
			float time = audio.GetMusicTime();
			game.Type("press Escape", "frames 60");
			Assert.True(MenuActivator.bActive);
			// Two more Escape presses, 30 frames apart, leave the menu closed one frame after the
			// last.
			game.Type("press Escape", "frames 30", "press Escape", "frames 1");
			Assert.False(MenuActivator.bActive);
			Assert.Equal("music-dead", audio.GetMusicClip().name);
			// The music did not restart and advanced at most 0.1 s over the frames the menu was
			// open.
			Assert.InRange(audio.GetMusicTime(), time, time + 0.1f);
			Assert.Contains("sound: music-credits", game.Type("frames 700"));
		}
	}

	[Fact]
	public void DemoEndOffersQuitContinueAndTheStorePage()
	{
		using(Game game = Game.In("L_anger_story_01", 1))
		{
			// The menu key is blocked while the demo's end shows.
			game.Type("press Escape", "frames 10");
			Assert.False(MenuActivator.bActive);
			// One step down from the entry selected at first is the store page: its url is
			// printed, the scene stays and it is recorded as last played.
			Assert.Contains("url: " + LeaveGame.url, game.Type("press S", "frames 20", "press Return", "frames 2"));
			Assert.Equal("L_anger_story_01", Application.loadedLevelName);
			Assert.Equal("level-anger_story_01", ProgressManager.GetLastPlayedGUID());
			// W goes back up to Continue, which loads L_Startup with the menu open.
			Assert.Contains("scene: L_Startup (0)", game.Type("press W", "frames 20", "press Return", "frames 2"));
			Assert.True(MenuActivator.bActive);
		}
		using(Game game = Game.In("L_anger_story_01", 1))
		{
			// From the same start, one step up is Quit.
			game.Type("press W", "frames 20", "press Return", "frames 2");
			Assert.True(EngineHost.QuitRequested);
		}
	}
}
