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

	[Theory]
	[InlineData(KeyLayoutData.Types.Standard, "A", "D", "W", "S")]
	[InlineData(KeyLayoutData.Types.AZERTY, "Q", "D", "Z", "S")]
	[InlineData(KeyLayoutData.Types.Dvorak, "A", "E", "Comma", "O")]
	public void EachKeyLayoutWalksAndMovesTheMenu(KeyLayoutData.Types layout, string left, string right, string up, string down)
	{
		using(Game game = new Game())
		{
			KeyLayoutInspector.ChangeCurrentLayout(layout);
			try
			{
				game.Type("frames 60", "hold " + right, "frames 30", "release " + right);
				float x = X;
				Assert.True(x > 1f, "walked to " + x);
				game.Type("hold " + left, "frames 20", "release " + left);
				Assert.True(X < x - 0.5f);
				game.Type("press Escape", "frames 30", "press " + down, "frames 30");
				Selected("NewGame");
				game.Type("press " + up, "frames 30");
				Selected("Continue");
				game.Type("press Escape", "frames 30");
				Assert.False(MenuActivator.bActive);
			}
			finally
			{
				KeyLayoutInspector.ChangeCurrentLayout(KeyLayoutData.Types.Standard);
			}
		}
	}
}
