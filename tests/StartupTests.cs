using UnityEngine;
using Xunit;

public class StartupTests
{
	[Fact]
	public void FirstStartLoadsTheFirstLevelOfTheFirstChapter()
	{
		using(Game game = new Game())
		{
			game.Type("frames 2");
			Assert.Contains("scene: L_Startup (0)", game.Output);
			Assert.Equal("L_denial_01", Application.loadedLevelName);
			Assert.NotNull(Object.FindObjectOfType<MainPlayer>());
		}
	}
}
