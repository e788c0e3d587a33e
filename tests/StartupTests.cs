/*
 * Checks that a new Game with no saved progress is in L_denial_01 after two frames.
 */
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
			Assert.Equal("L_denial_01", Application.loadedLevelName);
		}
	}
}
