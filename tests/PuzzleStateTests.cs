using System;
using System.Text;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PuzzleStateTests
{
	static LevelManager Level { get { return LevelManager.Instance(); } }

	// Runs frames one by one until the condition holds (at most ten seconds of game time).
	static void Until(Game game, Func<bool> condition)
	{
		for (int i = 0; i < 600 && !condition(); i++)
			game.Type("frames 1");
		Assert.True(condition());
	}

	// Loads the level and waits until its start is rebuilt and saved.
	static void Play(Game game, string level)
	{
		game.Type("frames 2");
		if (level != null)
			SceneLoader.Loader.Load(level);
		Until(game, () => Application.loadedLevelName == (level ?? "L_denial_01") && Level.freezeObjects);
		Until(game, () => !Level.freezeObjects);
	}

	// Where every resettable object and its parts stand.
	static string State()
	{
		StringBuilder state = new StringBuilder();
		foreach (MonoBehaviour m in Object.FindObjectsOfType<MonoBehaviour>())
		{
			if (m is IResettable)
				foreach (Transform t in m.GetComponentsInChildren<Transform>())
					state.Append(t.name + t.position + ";");
		}
		return state.ToString();
	}

	[Fact]
	public void ADeathResetsThePlateAndTheDoorItOpenedToTheLevelsStart()
	{
		using (Game game = new Game())
		{
			Play(game, null);
			string saved = State();
			MainPlayer player = Object.FindObjectOfType<MainPlayer>();
			Door door = Object.FindObjectOfType<Door>();

			game.Type("hold D");
			Until(game, () => player.transform.position.x > 2.7f);
			game.Type("release D");
			Until(game, () => door.transform.Find("gate").localPosition.x < -2.2f);
			Assert.NotEqual(saved, State());

			game.Type("hold A");
			Until(game, () => Level.freezeObjects);
			game.Type("release A");
			Until(game, () => !Level.freezeObjects);
			Assert.Equal(saved, State());
			// The plate and the door were restored with their states too, so nothing moves on.
			game.Type("frames 60");
			Assert.Equal(saved, State());
		}
	}

	// In L_anger_01: turns gravity up, walks left along the ceiling over the plate that turns the gravity zone
	// off, turns gravity down onto the spikes and waits until the level is reset and rebuilt.
	static void Die(Game game)
	{
		MainPlayer player = Object.FindObjectOfType<MainPlayer>();
		game.Type("press UpArrow", "frames 60", "hold D");
		Until(game, () => player.transform.position.x < -10.3f);
		game.Type("release D", "press DownArrow");
		Until(game, () => Level.freezeObjects);
		Until(game, () => !Level.freezeObjects);
	}

	[Fact]
	public void AResetBringsBackTheSavedBoxOfASpawnerAndDropsTheOthers()
	{
		using (Game game = new Game())
		{
			Play(game, "L_anger_01");
			BoxSpawner spawner = Object.FindObjectOfType<BoxSpawner>();
			FaceBox kept = spawner.existingBox;
			Vector3 saved = kept.transform.position;
			game.Type("hold D");
			Until(game, () => spawner.existingBox != kept);
			game.Type("release D", "frames 60");
			FaceBox later = spawner.existingBox;
			Assert.False(kept.gameObject.activeSelf);

			Die(game);
			Assert.Same(kept, spawner.existingBox);
			Assert.True(kept.gameObject.activeSelf && later == null);
			Assert.Equal(saved, kept.transform.position);
		}
	}

	[Fact]
	public void AGravityZoneTurnedOffIsRestoredWithItsVisualsByADeath()
	{
		using (Game game = new Game())
		{
			Play(game, "L_anger_01");
			GravityZone zone = Object.FindObjectOfType<GravityZone>();
			game.Type("press UpArrow", "frames 60", "hold D");
			Until(game, () => !zone.isActive);
			Assert.False(zone.transform.Find("Base").gameObject.activeSelf);
			game.Type("release D");
			Die(game);
			Assert.True(zone.isActive && zone.transform.Find("Base").gameObject.activeSelf);
			// On again, the zone turns the player that walks in.
			MainPlayer player = Object.FindObjectOfType<MainPlayer>();
			game.Type("hold A");
			Until(game, () => player.HasGravityController(zone));
		}
	}

	[Fact]
	public void TheCameraFramesTheWholeRoomWhenItIsLowerThanTheLeastView()
	{
		using (Game game = new Game())
		{
			Play(game, "L_anger_01");
			// The room is lower than the camera's least view (22 high): wherever the player walks, the room is framed about its centre.
			Camera camera = Camera.main;
			game.Type("hold A", "frames 60", "release A", "frames 60");
			Vector3 position = camera.transform.position;
			Assert.Equal(11f, -position.z * Mathf.Tan(camera.fieldOfView * Mathf.Deg2Rad * 0.5f), 2);
			Assert.Equal((Vector2)camera.GetComponent<CameraController>().cameraBounds.bounds.center, (Vector2)position);
		}
	}
}
