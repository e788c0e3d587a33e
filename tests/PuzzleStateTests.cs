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
			Application.LoadLevel(level);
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
			Assert.Equal("true", PlayerPrefs.GetString("InBetween_HasDied"));
		}
	}

	// Dies as on spikes and waits until the level is reset and rebuilt.
	static void Die(Game game)
	{
		Object.FindObjectOfType<MainPlayer>().Kill(Player.CauseOfDeath.DeathTrigger);
		Until(game, () => Level.freezeObjects);
		Until(game, () => !Level.freezeObjects);
	}

	[Fact]
	public void AResetBringsBackTheSavedBoxOfASpawnerAndDropsTheOthers()
	{
		using (Game game = new Game())
		{
			// Saved with no box: none is read back and the spawned one goes.
			Play(game, "L_anger_01");
			BoxSpawner spawner = Object.FindObjectOfType<BoxSpawner>();
			spawner.Trigger(true);
			FaceBox spawned = spawner.existingBox;
			Die(game);
			Assert.True(spawner.existingBox == null && spawned == null);

			// A box spawned before the level's start is saved comes back after another replaced it.
			Application.LoadLevel("L_anger_01");
			Until(game, () => Level.freezeObjects && Application.loadedLevelName == "L_anger_01");
			spawner = Object.FindObjectOfType<BoxSpawner>();
			spawner.Trigger(true);
			FaceBox kept = spawner.existingBox;
			Until(game, () => !Level.freezeObjects);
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
	public void AGravityZoneRestoresItsStateWhenAnEnteredBoxWasDestroyed()
	{
		using (Game game = new Game())
		{
			Play(game, "L_anger_01");
			GravityZone zone = Object.FindObjectOfType<GravityZone>();
			MainPlayer player = Object.FindObjectOfType<MainPlayer>();
			game.Type("hold A");
			Until(game, () => player.HasGravityController(zone));
			game.Type("release A");
			BoxSpawner spawner = Object.FindObjectOfType<BoxSpawner>();
			spawner.Trigger(true);
			FaceBox box = spawner.existingBox;
			box.transform.position = zone.transform.position;
			Until(game, () => box.HasGravityController(zone));
			Object.DestroyImmediate(box.gameObject);
			Level.SaveLevel();

			zone.Trigger(true);
			Assert.False(zone.transform.Find("Base").gameObject.activeSelf);
			Die(game);
			Assert.True(zone.isActive && zone.transform.Find("Base").gameObject.activeSelf);
			Assert.DoesNotContain("error:", game.Output);
		}
	}

	[Fact]
	public void TheCameraFramesItsTrackedObjectsWithinTheLevelBounds()
	{
		using (Game game = new Game())
		{
			Play(game, "L_anger_01");
			GameObject bounds = new GameObject("Bounds");
			bounds.AddComponent<BoxCollider2D>().size = new Vector2(200f, 100f);
			GameObject tracked = new GameObject("Tracked");
			tracked.AddComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
			tracked.transform.position = new Vector3(60f, 5f, 0f);
			GameObject go = new GameObject("Camera");
			go.SetActive(false);
			Camera camera = go.AddComponent<Camera>();
			CameraController controller = go.AddComponent<CameraController>();
			controller.cameraBounds = bounds.GetComponent<BoxCollider2D>();
			controller.mainTarget = Object.FindObjectOfType<MainPlayer>().gameObject;
			controller.autoTrackedObjects.Add(tracked);
			go.SetActive(true);
			Func<Rect> view = () =>
			{
				float half = -go.transform.position.z * Mathf.Tan(camera.fieldOfView * Mathf.Deg2Rad * 0.5f);
				return new Rect(go.transform.position.x - half * camera.aspect, go.transform.position.y - half, 2f * half * camera.aspect, 2f * half);
			};

			game.Type("frames 60");
			Assert.True(view().Contains(new Vector2(-15f, 0f)) && view().Contains(new Vector2(60.9f, 5.9f)));

			tracked.transform.position = new Vector3(300f, 5f, 0f);
			game.Type("frames 60");
			Assert.True(view().xMax < 100.1f && view().Contains(new Vector2(99f, 5f)));

			tracked.GetComponent<CameraTracker>().SetCameraTracked(false);
			game.Type("frames 60");
			Assert.False(view().Contains(new Vector2(60f, 5f)));
			Assert.True(view().Contains(new Vector2(0f, 0f)));
		}
	}
}
