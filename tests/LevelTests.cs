/*
 * Drives the game through its command interface and checks what each level does. Type runs key and
 * frame commands in order and returns the text printed while they ran, and the assertions search
 * that text for sound:, steam: and scene: lines. Objects of the scene now loaded are read back
 * with FindObjectOfType and GameObject.Find. Each test owns one Game inside a using block, made
 * new or through Game.In with a scene name and a frame count.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Looked up on every read, so after a reload or a rebuild of the level it finds the player now
	/// in the scene, not one held from before.
	/// </summary>
	static MainPlayer Player { get { return Object.FindObjectOfType<MainPlayer>(); } }

	/// <summary>
	/// Read from LevelManager.Instance() on every use; the tests expect it true while an exit or a
	/// death plays out and false again once play resumes.
	/// </summary>
	static bool Frozen { get { return LevelManager.Instance().freezeObjects; } }

	[Fact]
	public void WalkingOverThePlateOpensTheDoorAndTheExitLeadsToTheNextLevel()
	{
		using(Game game = new Game())
		{
			// A new game opens in L_denial_01, as StartupTests checks, and runs 120 frames before
			// any key is held.
			game.Type("frames 120");
			Door door = Object.FindObjectOfType<Door>();
			// The returned text is kept and extended with += below, so the sound checks after the
			// exit also see the plate's sounds.
			string output = game.Type("hold D", "frames 40");
			Assert.Contains("sound: button-pressed", output);
			Assert.True(door.IsOpen());
			output += game.Type("frames 60");
			Assert.True(Player.transform.position.x > 7f);
			foreach(string sound in new[] { "gate-move", "button-released", "level-complete" })
				Assert.Contains("sound: " + sound, output);
			// The door asks every step for its timer sound; a source already playing it goes on.
			Assert.Equal(1, Game.Count(output, "sound: gate-timed"));
			Assert.True(Frozen);
			output = game.Type("release D", "frames 400");
			Assert.Contains("scene: L_denial_02_m (2)", output);
			// Progress now records L_denial_01 as done, while the last played GUID already names
			// the level just loaded.
			Assert.Equal("level-denial_01", PlayerPrefs.GetString("InBetween_InBetweenProgress"));
			Assert.Equal("level-denial_02_m", ProgressManager.GetLastPlayedGUID());
		}
	}

	[Fact]
	public void GravityTurnsOnlyOnTheGroundAndTheElevatorAnswersIt()
	{
		using(Game game = Game.In("L_bargaining_01", 120))
		{
			Rigidbody2D block = Object.FindObjectOfType<BigBlockElevator>().GetComponent<Rigidbody2D>();
			// Two turns are pressed five frames apart, but only one gravity-changed sound and an
			// upward gravity are expected, so the second press must be refused.
			string output = game.Type("press UpArrow", "frames 5", "press RightArrow");
			Assert.Equal(1, Game.Count(output, "sound: gravity-changed"));
			Assert.Equal(Vector2.up, LevelManager.Instance().gravityVector);
			game.Type("frames 60");
			// The third argument is xUnit's decimal precision: both values are rounded to one
			// place, so 179.96 passes as 180.0.
			Assert.Equal(180f, Player.transform.eulerAngles.z, 1);
			Assert.True(Player.transform.position.y > 5f);
			// The block's gravity is the level's turned over: it falls to the floor.
			Assert.True(block.position.y < 1.5f);
			game.Type("press DownArrow", "frames 60");
			// Turned back down, the player stands at y 0.6 and the block has risen above 4.5
			// again.
			Assert.Equal(0.6f, Player.transform.position.y, 1);
			Assert.True(block.position.y > 4.5f);
		}
	}

	[Fact]
	public void GravityZoneTurnsThePlayerAndThePlateDropsABoxBesideTheAngerSpot()
	{
		using(Game game = Game.In("L_anger_01", 120))
		{
			MainPlayer player = Player;
			game.Type("hold A");
			// Steps one frame at a time, up to 120, until the player's own gravity points up; the
			// bound stops an endless loop, leaving the next assertion to fail instead.
			for(int i = 0; i < 120 && player.GetGravityVector() != Vector2.up; i++)
				game.Type("frames 1");
			Assert.Equal(180f, player.transform.eulerAngles.z, 1);
			// Only the player turned: the level's gravity still points down.
			Assert.Equal(-Vector2.up, LevelManager.Instance().gravityVector);
			// Upside down, the same key walks the player back out, where the level's gravity holds again.
			for(int i = 0; i < 30 && player.GetGravityVector() == Vector2.up; i++)
				game.Type("frames 1");
			Assert.Equal(0f, player.transform.eulerAngles.z, 1);
			LocalAngerSpot spot = Object.FindObjectOfType<LocalAngerSpot>();
			float radius = spot.GetComponent<CircleCollider2D>().radius;
			BoxSpawner spawner = Object.FindObjectOfType<BoxSpawner>();
			// Kept so the test can check below that this first box is deactivated once the plate
			// drops a new one.
			FaceBox first = spawner.existingBox;
			string output = game.Type("release A", "hold D", "frames 100", "release D");
			Assert.Contains("sound: box-spawn", output);
			FaceBox box = spawner.existingBox;
			// The new box appears at y 3 and is below 2 sixty frames later.
			Assert.Equal(3f, box.transform.position.y, 1);
			game.Type("frames 60");
			Assert.True(box.transform.position.y < 2f && !first.gameObject.activeSelf);
			// The collider radius differs from the one read before the walk.
			Assert.NotEqual(radius, spot.GetComponent<CircleCollider2D>().radius);
			// The pulsing spot feeds the level's anger shatter: the backdrop under it takes the spot's strength.
			Assert.Equal(spot.shatterStrength, GameObject.Find("SM_env_plane").GetComponent<Renderer>().sharedMaterial.GetFloat("_ShatterStrength"));
		}
	}

	[Fact]
	public void PlateRaisesTheBridgeThePlatformBelowMovesAgainstTheStepsAndMeetingTheMirrorEndsTheLevel()
	{
		using(Game game = Game.In("L_anger_02_m", 120))
		{
			Transform moving = Object.FindObjectOfType<MovingPlatform>().transform;
			Collider2D bridge = Object.FindObjectOfType<HiddenPlatform>().GetComponent<Collider2D>();
			// The bridge's collider starts disabled; the plate enables it.
			Assert.False(bridge.enabled);
			string output = game.Type("hold D", "frames 100");
			Assert.Contains("sound: hidden-patform-spawning", output);
			Assert.True(bridge.enabled);
			// Within the same 100 frames the platform below has moved left past x -3.
			Assert.True(moving.position.x < -3f);
			Assert.Equal(0.6f, Player.transform.position.y, 1);
			Assert.Contains("sound: bargaining-win", output);
			output = game.Type("release D", "frames 300");
			// The chapter's other level is not played yet, so it comes next.
			Assert.Contains("scene: L_anger_01 (4)", output);
		}
	}

	[Fact]
	public void FerryCarriesThePlayerStandingOnIt()
	{
		using(Game game = Game.In("L_denial_02_m", 120))
		{
			// Waits 100 frames, walks right for 38 and then stands still for 10, which leaves the
			// player on the ferry.
			game.Type("frames 100", "hold D", "frames 38", "release D", "frames 10");
			MainPlayer player = Player;
			Transform ferry = Object.FindObjectOfType<AutomatedPlatform>().transform;
			// The offset is measured now and again 40 frames later; equal to one decimal means the
			// player moved along with the ferry.
			float offset = player.transform.position.x - ferry.position.x;
			game.Type("frames 40");
			Assert.Equal(offset, player.transform.position.x - ferry.position.x, 1);
			Assert.Equal(0.6f, player.transform.position.y, 1);
		}
	}

	[Fact]
	public void AcceptanceGateTakesThePlayerOnOnceEachPass()
	{
		// Five physics steps fall in six frames; this start leaves a frame without a step after the teleport.
		using(Game game = Game.In("L_bargaining_01", 121))
		{
			// output is reassigned, not extended, for each pass, so each count of one covers that
			// pass alone; both passes end with the player at x 7.
			string output = game.Type("hold D", "frames 38", "release D", "frames 200");
			Assert.Equal(1, Game.Count(output, "sound: level-complete"));
			Assert.Equal(7f, Player.transform.position.x, 1);
			// Walking back left with A leads into the gate a second time.
			output = game.Type("hold A", "frames 30", "release A", "frames 200");
			Assert.Equal(1, Game.Count(output, "sound: level-complete"));
			Assert.Equal(7f, Player.transform.position.x, 1);
		}
	}

	[Fact]
	public void SpikesShatterTheLevelWhichIsRebuiltAsSavedAndPlaysOn()
	{
		using(Game game = new Game())
		{
			game.Type("frames 120");
			string output = game.Type("hold A", "frames 60", "release A");
			Assert.Contains("sound: shatter-level", output);
			Assert.Contains("steam: stat A13_DeathCount = 1", output);
			// PlayerPrefs holds the death flag as the string "true".
			Assert.Equal("true", PlayerPrefs.GetString("InBetween_HasDied"));
			output = game.Type("frames 250");
			Assert.Contains("sound: L_denial_01_death", output);
			// After 250 frames the rebuilt level has put the player back at x 0, to two decimals,
			// and is no longer frozen.
			Assert.Equal(0f, Player.transform.position.x, 2);
			Assert.False(Frozen);
			output = game.Type("hold A", "frames 60", "release A", "frames 250");
			// The second death raises the count to 2 exactly once and does not replay the
			// L_denial_01_death line heard after the first.
			Assert.Equal(1, Game.Count(output, "steam: stat A13_DeathCount = 2"));
			Assert.DoesNotContain("sound: L_denial_01_death", output);
			// The rebuilt level still plays on: walking right now reaches L_denial_02_m.
			output = game.Type("hold D", "frames 200", "release D", "frames 200");
			Assert.Contains("scene: L_denial_02_m (2)", output);
		}
	}

	[Fact]
	public void FireSkipsTheShatterDeath()
	{
		using(Game game = new Game())
		{
			// Return is pressed right after the fatal walk; the player is back at x 0 after only
			// 10 frames, where the test above waits 250.
			game.Type("frames 120", "hold A", "frames 60", "release A", "press Return", "frames 10");
			Assert.Equal(0f, Player.transform.position.x, 2);
		}
	}

	[Fact]
	public void BlackWallPassingThePlayerFadesAndRebuildsTheLevel()
	{
		using(Game game = Game.In("L_bargaining_01", 120))
		{
			Transform wall = Object.FindObjectOfType<BlackWall>().transform;
			string output = game.Type("frames 300");
			Assert.Contains("sound: blackwall-death", output);
			Assert.True(Frozen);
			output += game.Type("frames 300");
			Assert.Equal(1, Game.Count(output, "steam: stat A13_DeathCount = 1"));
			// This death plays its own sound and counts once, but the level is not shattered.
			Assert.DoesNotContain("shatter-level", output);
			// Precision 0 rounds to whole numbers, so a wall at -11.8 counts as back at -12.
			Assert.Equal(-12f, wall.position.x, 0);
			Assert.False(Frozen);
			Assert.Equal("true", PlayerPrefs.GetString("InBetween_HasDied"));
		}
	}

	[Fact]
	public void FacingTheBlackWallHoldsItBackAndATurnIntoTheRoomWallIsRefused()
	{
		using(Game game = Game.In("L_bargaining_01", 120))
		{
			Transform wall = Object.FindObjectOfType<BlackWall>().transform;
			// Holding A for 150 frames walks toward the wall; LeftArrow then asks for a turn into
			// the room wall, and 450 more frames follow.
			string output = game.Type("hold A", "frames 150", "release A", "press LeftArrow", "frames 450");
			Assert.DoesNotContain("blackwall-death", output);
			Assert.True(wall.position.x < -5f);
			// The refused turn plays no gravity-changed sound and leaves the player upright with
			// gravity down.
			Assert.DoesNotContain("gravity-changed", output);
			Assert.Equal(0f, Player.transform.eulerAngles.z, 1);
			Assert.Equal(-Vector2.up, LevelManager.Instance().gravityVector);
		}
	}

	[Fact]
	public void LeavingTheLightsFadesAndRebuildsTheLevel()
	{
		using(Game game = Game.In("L_bargaining_02_m", 120))
		{
			string output = game.Type("hold A", "frames 60", "release A", "frames 400");
			Assert.Equal(1, Game.Count(output, "sound: depression-death"));
			Assert.Equal(1, Game.Count(output, "steam: stat A13_DeathCount = 1"));
			// Both players are put back at their starts: the player at x 0 and the mirror player
			// at x 10.
			Assert.Equal(0f, Player.transform.position.x, 2);
			Assert.Equal(10f, Object.FindObjectOfType<MirrorPlayer>().transform.position.x, 2);
			Assert.False(Frozen);
		}
	}
}
