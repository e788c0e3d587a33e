using UnityEngine;
using Xunit;

public class ControlsTests
{
	static float X { get { return Object.FindObjectOfType<MainPlayer>().transform.position.x; } }
	static Vector2 Gravity { get { return LevelManager.Instance().gravityVector; } }

	static void Selected(string name)
	{
		Assert.Contains("selected: " + name + "\n", EngineHost.Describe().Replace("\r", ""));
	}

	// One control's input (commands split by ';'), then a third of a second to settle.
	static string Do(Game game, string input)
	{
		return game.Type((input + ";frames 20").Split(';'));
	}

	// Each control once, in the first level and in the menu (whose world the player walks out of with
	// back and into again with right). The touch sticks are off while the menu's page is up.
	static void Drive(Game game, string right, string left, string gravityUp, string gravityRight, string open, string down, string up, string fire, string back, bool moves = true)
	{
		game.Type("frames 60");
		Do(game, right);
		float x = X;
		Assert.True(x > 1f, "walked to " + x);
		Do(game, left);
		Assert.True(X < x - 0.5f);
		Do(game, "frames 20;" + open);
		Selected("Continue");
		Do(game, down);
		Selected(moves ? "NewGame" : "Continue");
		Do(game, up);
		Selected("Continue");
		Assert.Contains("sound: menu-back", Do(game, back));
		Assert.DoesNotContain("text: \"Continue\"", EngineHost.Describe());
		Do(game, right);
		Assert.Contains("text: \"Continue\"", EngineHost.Describe());
		Do(game, "frames 40;" + fire);
		Assert.False(MenuActivator.bActive);
		Do(game, gravityUp);
		Assert.Equal(Vector2.up, Gravity);
		Do(game, "frames 60;" + gravityRight);
		Assert.Equal(Vector2.right, Gravity);
	}

	static string Hold(string key)
	{
		return "hold " + key + ";frames 30;release " + key;
	}

	[Fact]
	public void KeysDriveEveryControl()
	{
		using(Game game = new Game())
		{
			Drive(game, Hold("D"), Hold("A"), "press UpArrow", "press RightArrow", "press Escape", "press S", "press W", "press Return", "press Escape");
		}
	}

	static string Push(string axis, int value)
	{
		return "axis " + axis + " " + value + ";frames 2;axis " + axis + " 0";
	}

	// The pad's name picks the map: an Xbox pad's A/B/Start buttons, a PlayStation pad's cross/circle/start.
	[Fact]
	public void PadDrivesEveryControl()
	{
		using(Game game = new Game())
		{
			game.Type("pad Controller (XBOX 360 For Windows)");
			Drive(game, "axis L_XAxis_0 1;frames 30;axis L_XAxis_0 0", "axis L_XAxis_0 -1;frames 30;axis L_XAxis_0 0", Push("R_YAxis_0", -1), Push("R_XAxis_0", 1),
				"button Start_0", Push("L_YAxis_0", 1), Push("L_YAxis_0", -1), "button A_0", "button B_0");
			game.Type("pad Sony PLAYSTATION(R)3 Controller");
			Do(game, "button PS3_Start_0");
			Selected("Continue");
			Do(game, "frames 40;button Cross_0");
			Assert.False(MenuActivator.bActive);
			Assert.Contains("sound: menu-back", Do(game, "button PS3_Start_0;frames 20;button Circle_0"));
		}
	}

	static string Swipe(int x, int y, int toX, int toY)
	{
		return "touch " + x + " " + y + ";frames 1;touch " + toX + " " + toY + ";frames 30;untouch";
	}

	// On a touch device the left half of the screen is the walking stick, the right half the gravity
	// stick, and a tap in the top right corner opens the menu; the keyboard confirms and leaves it.
	[Fact]
	public void TouchSticksWalkAndTurnGravityButAreOffOnTheMenuPage()
	{
		using(Game game = new Game(null, true))
		{
			Drive(game, Swipe(200, 500, 680, 500), Swipe(680, 500, 200, 500), Swipe(1500, 300, 1500, 800), Swipe(1200, 500, 1700, 500),
				"touch 1900 1060;frames 2;untouch", Swipe(200, 500, 200, 0), Swipe(200, 100, 200, 600), "press Return", "press Escape", false);
		}
	}

	// The debug level list also reports the pad: its name, each button and the sticks.
	[Fact]
	public void F12InALevelOpensTheDebugLevelListWithThePadReport()
	{
		using(Game game = new Game())
		{
			game.Type("frames 60", "button f12", "frames 2");
			Assert.Equal("L_menuDebug", Application.loadedLevelName);
			Assert.Contains("gui: \"Active Joystick: none.\"", EngineHost.Describe());
			game.Type("pad Sony PLAYSTATION(R)3 Controller", "hold JoystickButton3", "axis L_XAxis_0 0.5", "frames 1");
			string report = EngineHost.Describe();
			Assert.Contains("gui: \"Active Joystick: Sony PLAYSTATION(R)3 Controller.\"", report);
			Assert.Contains("gui: \"Joy button 3 on: Start\"", report);
			Assert.Contains("gui: \"Left Thumbstick: 0.5,0\"", report);
			game.Type("press D", "frames 2", "press Return", "frames 5");
			Assert.Equal("L_denial_02_m", Application.loadedLevelName);
		}
	}

	[Fact]
	public void TrailerKeysZoomPlayTheShotAndShowTheBlackWall()
	{
		using(Game game = new Game())
		{
			game.Type("frames 60", "press Keypad2");
			Assert.Equal(4f, Camera.main.fieldOfView);
			Assert.True(Object.FindObjectOfType<MainPlayer>().GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("TrailerAnimation2"));
			game.Type("press Keypad5");
			Assert.True(Object.FindObjectOfType<TrailerCamera>().blackWall.activeSelf);
		}
	}
}
