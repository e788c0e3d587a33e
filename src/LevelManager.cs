/*
 * Runs one level from load to exit. Awake registers the static instance, looks up the level's
 * chapter and loads the exit voice clip. Start derives gravity from the main player, freezes
 * physics objects and plays an unshatter effect. That effect's callbacks take a one-time snapshot
 * of every IResettable and then unfreeze. A death freezes the level again and either shatters it
 * or fades the camera out; the snapshot is then restored and the level unfreezes. Completion
 * freezes the level, plays sounds and the exit voice, and chains light and camera fades into
 * NextLevel, which picks the next scene from progress data.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class LevelManager : MonoBehaviour
{
	public float gravityAmount = 0.6f;
	/// <summary>
	/// Starts pointing down; Start replaces it via SetGravity, and ResetLevel restores it from
	/// storedGravityVector.
	/// </summary>
	public Vector2 gravityVector = -Vector2.up;
	/// <summary>
	/// Fed to every shatter and unshatter effect; the anger-spot effect skips entries that carry a
	/// LocalAngerSpot.
	/// </summary>
	public List<GameObject> shatterObjects;
	public MainPlayer mainPlayer;
	[HideInInspector]
	public Shatterizer angerShatterizer;

	/// <summary>
	/// Together with storeFrozen, captured by SaveLevel and written back by ResetLevel.
	/// </summary>
	private Vector2 storedGravityVector = -Vector2.up;
	/// <summary>
	/// NextLevel loads this scene when a story level is allowed, still unplayed and not the same as
	/// the next level.
	/// </summary>
	private string sLoadingLevel        = "L_loadingRoom";


	/// <summary>
	/// Each IResettable component's serialized state, keyed by component; storedObjects holds their
	/// GameObjects so reset can reactivate them, and storedReferences is the index table used by
	/// SaveReference.
	/// </summary>
	Dictionary<MonoBehaviour, byte[]> storedMonos = new Dictionary<MonoBehaviour, byte[]>();
	HashSet<GameObject> storedObjects              = new HashSet<GameObject>();
	List<GameObject> storedReferences              = new List<GameObject>();
	/// <summary>
	/// Makes SaveLevelOnce snapshot only after the first unshatter, not after the unshatter that
	/// follows every reset.
	/// </summary>
	bool levelSaved                                = false;

	/// <summary>
	/// destroyOnReset holds clones from SafeInstantiate that ResetLevel destroys; shatterPlayers
	/// holds every Player found in Awake.
	/// </summary>
	List<GameObject> destroyOnReset  = new List<GameObject>();
	List<GameObject> shatterPlayers  = new List<GameObject>();
	/// <summary>
	/// Key is the level's chapter; a null Key means the level sits outside any chapter.
	/// </summary>
	KeyValuePair<LevelCollectionChapter, int> chapterContainer;
	[HideInInspector]
	public bool freezeObjects = false;
	bool storeFrozen;

	/// <summary>
	/// skippableDeathScene is set only for shatter deaths; skippedDeathScene records a Fire press
	/// during one and is acted on in FixedUpdate.
	/// </summary>
	bool skippableDeathScene = false;
	bool skippedDeathScene = false;
	
	/// <summary>
	/// Lazy caches: -1 means not yet checked, 0 false, 1 true.
	/// </summary>
	int isAngerLevel = -1;
	int isBargainingLevel = -1;
	int isAcceptanceLevel = -1;


	/// <summary>
	/// Most recent shatter or unshatter effect, finished early when a death scene is skipped.
	/// </summary>
	Shatterizer levelShatterizer;

	/// <summary>
	/// The player whose death started the shatter; ShatterLevel leaves it out of the effect.
	/// </summary>
	Player deathPlayer;


	static LevelManager instance;

	/// <summary>
	/// Static, so it keeps the previous scene's chapter until Start overwrites it; FixedUpdate uses
	/// it to pick looping music.
	/// </summary>
	static string chapterName;
	string newChapterName;
	string exitVoiceClipName;
	AudioClip exitVoiceClip;

	AudioClip currentBackgroundClip;




	/// <summary>
	/// Holds the Steam overlay callback registration in a static field, so it stays referenced
	/// across scenes.
	/// </summary>
	static Steamworks.Callback<Steamworks.GameOverlayActivated_t> m_GameOverlayActivated;

	public static LevelManager Instance()
	{
		return instance;
	}



	/// <summary>
	/// Pausing the application opens the menu.
	/// </summary>
	void OnApplicationPause( bool pauseStatus )
	{
		if ( pauseStatus )
		{
			MenuActivator.OpenMenu();
		}
	}

	/// <summary>
	/// Regaining focus hides the mouse cursor again.
	/// </summary>
	private void OnApplicationFocus( bool hasFocus )
	{
		if ( hasFocus )
		{
			Startup.SetMouseCursor( false );
		}

	}

	private static void OnGameOverlayActivated( Steamworks.GameOverlayActivated_t pCallback )
	{
		// A nonzero m_bActive means the overlay opened, which opens the menu; closing it hides the
		// cursor.
		if ( pCallback.m_bActive != 0 )
		{
			MenuActivator.OpenMenu();
		}
		else
		{
			Startup.SetMouseCursor( false );
		}

	}


	void Awake()
	{
		EventSystemInstance.Create();

        bool steamInit = true;
        if (steamInit)
        {


            SteamManager.InstantiateManager();

            // The overlay callback is registered only when Steam reports a successful
            // initialization.
            if (SteamManager.Initialized)
            {
                m_GameOverlayActivated =
                    Steamworks.Callback<Steamworks.GameOverlayActivated_t>.Create(OnGameOverlayActivated);
            }
        }

		instance = this;


		// Only Players present at load are collected; later spawns are not shattered or rebuilt.
		foreach ( Player p in FindObjectsOfType<Player>() )
		{
			shatterPlayers.Add( p.gameObject );
		}


		// Maps the loaded scene index to its GUID, then the GUID to the chapter and level pair.
		string levelGUID = ProgressManager.lCollection.GetSceneGUIDById( Application.loadedLevel );
		chapterContainer = ProgressManager.lCollection.GetLevelAndChapterByLevelGUID( levelGUID );

		// Without a chapter, "Tutorial" serves as the chapter name for music lookup.
		newChapterName = chapterContainer.Key != null ? chapterContainer.Key.displayName : "Tutorial";

		levelSaved = false;

		// A scene named Forest, for example, looks up the voice clip "Forest_exit".
		exitVoiceClipName = Application.loadedLevelName + "_exit";
		exitVoiceClip = VoiceOverCore.LoadVoiceFile( exitVoiceClipName, false );
	}
	
	void Start()
	{
		MenuActivator.Initialize( true );
		ProgressManager.SetLastPlayedLevel( -1 );

		if ( mainPlayer == null )
		{
			mainPlayer = FindObjectOfType<MainPlayer>();
		}

	    Utilities.Assert( mainPlayer != null );

		// Gravity is opposite the player's up vector, rounded per axis so a slightly tilted player
		// still gives an axis vector: an up of (0.02, 0.99) becomes (-0.02, -0.99), which rounds
		// to (0, -1) and passes SetGravity's asserts.
		Vector2 gVector    = -mainPlayer.transform.up;
		gVector.x                     = Mathf.RoundToInt(gVector.x);
		gVector.y                     = Mathf.RoundToInt(gVector.y);
		SetGravity( gVector );

		// Freezing first keeps physics still during the build-in effect; the effect's Unfreeze
		// callback releases it.
		Freeze();
		UnshatterLevel();

		//Start the music!
	    if ( !MusicContainer.Instance().IsChapterMusic(
			       newChapterName,
			       AudioManager.Instance().GetMusicClip() ) )
	    {
		    // Music restarts only when the playing clip is not this chapter's, so moving between
		    // levels of one chapter keeps the track going.
		    AudioManager.Instance().PlayMusic(
			       MusicContainer.Instance().GetMusicForChapter( newChapterName ),
			       1f,
			       false );
	    }
	    chapterName = newChapterName;
	}

	void FixedUpdate()
	{
		// Fire counts only while the level is frozen in a shatter death.
		if ( InputManager.GetButtonDown( "Fire" ) && freezeObjects && skippableDeathScene == true )
		{
			skippedDeathScene = true;
		}

		if ( skippedDeathScene == true )
		{
			// Finishing the shatter runs ResetLevel and UnshatterLevel, which makes the unshatter
			// the new levelShatterizer. The flag stays set, so the next step finishes that too;
			// once it is destroyed, the cameras jump to their targets and the flag clears.
			if ( levelShatterizer != null )
			{
				levelShatterizer.Finish();
			}
			else
			{
				CameraController[] cameraControllers = FindObjectsOfType<CameraController>();
				foreach ( CameraController cameraController in cameraControllers )
				{
					cameraController.JumpToTarget();
				}

				skippedDeathScene = false;
			}
		}

		// Loops chapter music by restarting it when under 5 seconds remain.
		if ( AudioManager.Instance().GetMusicTimeLeft() < 5f )
		{
			AudioManager.Instance().PlayMusic( MusicContainer.Instance().GetMusicForChapter( chapterName ), 1f, false );
		}
	}

	public void SetGravity( Vector2 gVector )
	{
	    // The vector must be unit length and axis-aligned: (0, -1) passes, while (0.6, 0.8) passes
	    // the first check but fails the second.
	    Utilities.Assert( gVector.normalized == gVector );
	    Utilities.Assert( Mathf.Abs( gVector.x ) == 1 || Mathf.Abs( gVector.y ) == 1 );
		gravityVector = gVector;
	}

	public bool IsAngerLevel()
	{
		if ( isAngerLevel < 0 )
		{
			// Convert.ToInt32 turns the bool into 1 or 0, so the scene is searched only once per
			// manager.
			isAngerLevel = System.Convert.ToInt32( FindObjectOfType<LocalAngerSpot>() != null );
		}
		return isAngerLevel > 0;
	}

	public bool IsBargainingLevel()
	{
		if ( isBargainingLevel < 0 )
		{
			isBargainingLevel = System.Convert.ToInt32( FindObjectOfType<MirrorPlayer>() != null );
		}
		return isBargainingLevel > 0;
	}

	public bool IsAcceptanceLevel()
	{
		if ( isAcceptanceLevel < 0 )
		{
			isAcceptanceLevel = System.Convert.ToInt32( FindObjectOfType<ExitGateAcceptanceAlternative>() != null );
		}
		return isAcceptanceLevel > 0;
	}


	public void OnLevelCompleted( float inDelay = 0f )
	{
		// Progress is recorded before any effects, and Freeze stops later deaths from being
		// handled.
		ProgressManager.AddLevel();

		Freeze();

		AudioManager.Instance().StopSounds();
		mainPlayer.OnLevelCompleted();
		if ( IsBargainingLevel() )
		{
			FindObjectOfType<MirrorPlayer>().OnLevelCompleted();
			AudioManager.Instance().Play2D( "bargaining-win", 1f, 1f );
		}
		else if ( IsAcceptanceLevel() )
		{
			AudioManager.Instance().Play2D( "acceptance-redemption", 1f, 1f );
		}
		else
		{
			AudioManager.Instance().Play2D( "level-complete", 1f, 1f );
		}
		VoiceOverCore.Play( exitVoiceClipName, exitVoiceClip );

		float duration;
		// When voice is audible, the final fade lasts as long as the exit voice line; otherwise it
		// lasts 1 second.
		if ( AudioManager.Instance().userVoiceVolume != 0f )
		{
			duration = VoiceOverCore.GetCurrentClipLength();
		}
		else
		{
			duration = 1f;
		}

		// Ensures NextLevel runs at most once, even if the fade callback fires more than once.
		bool nextLevelCalled = false;
		LightFade.FadeIn( 0f, 0.2f, 0f, () =>
			{
				LightFade.FadeOut( 0f, 1f, 0f, () =>
					{
						CameraFade.FadeOut( inDelay, duration, 0f, Color.black, () =>
							{
								if ( !nextLevelCalled )
								{
									nextLevelCalled = true;
									NextLevel();
								}
							} );
					} );
			} );
	}

	public void NextLevel()
	{
		LastPlayedData lastPlayed = ProgressManager.GetLastPlayedData();
		// A level outside any chapter goes on to the next level, as ProgressManager finds it.
		if ( chapterContainer.Key == null )
		{
			SceneLoader.Loader.Load( ProgressManager.GetNextLevel( Application.loadedLevel, true ).id );
		}
		else if ( chapterContainer.Key.gameplayLevelCount > 1 )
		{
			// In multi-level chapters, the loading room is used when a pending story level must be
			// played first; otherwise progress order or the last-played data picks the level.
			if ( lastPlayed.isAllowedToPlayLastStoryLevel && !lastPlayed.isLastStoryLevelPlayed && lastPlayed.storyLevelId != lastPlayed.nextLevelId )
			{
				SceneLoader.Loader.Load( sLoadingLevel );
			}
			else if ( !lastPlayed.isAllowedToPlayLastStoryLevel )
			{
				SceneLoader.Loader.Load( ProgressManager.GetNextLevel( Application.loadedLevel, true ).id );
			}
			else
			{
				SceneLoader.Loader.Load( lastPlayed.GetNextLevel().id );
			}

		}
		else
		{
			//Exit subchapter goback to the choosechapter.
			SceneLoader.Loader.Load( chapterContainer.Key.levels[chapterContainer.Key.levelCount - 1].id );
		}
	}

	void OnLevelWasLoaded( int level )
	{
		//XBOXHACK - 'Invisible Cursor' Bugfix
		Startup.SetMouseCursor( false );
		//XBOXHACK END

		// set this explicitly! otherwise serious time crunches
		// (i.e. unlocking an achievement) may lead to massive lag spike afterwards.
		Time.fixedDeltaTime = 0.02f;
		// Resets the time scale so a scene loaded while time was slowed or stopped runs normally.
		Time.timeScale = 1f;
	}

	public void OnPlayerDeath( Player.CauseOfDeath cause, Player player )
	{
		// Deaths while already frozen are ignored, so only one death is handled per reset and none
		// after completion.
		if ( !freezeObjects )
		{
			Freeze();

			deathPlayer = player;

			Achievements.Progress(Achievements.Steam.A13_DeathCount, 1);

			// Read by AchievementDeathless to decide the deathless unlock.
			StorageInspector.repository.SetString( "HasDied", "true" );

			// Black-wall and depression deaths fade the camera and reset directly; every other
			// cause shatters the level from the player's position and may be skipped.
			if ( cause == Player.CauseOfDeath.BlackWall )
			{
				BlackWallDeath();
			}
			else if ( cause == Player.CauseOfDeath.Depression )
			{
				DepressionDeath();
			}
			else
			{
				skippableDeathScene = true;
				ShatterLevel( player.transform.position );
			}
		}
	}

	public void Freeze()
	{
		// Guarded so each PhysicsSimulatedObject is told only once per freeze.
		if ( !freezeObjects )
		{
			freezeObjects = true;

			PhysicsSimulatedObject[] psos = FindObjectsOfType<PhysicsSimulatedObject>();
			foreach ( PhysicsSimulatedObject pso in psos )
			{
				pso.OnLevelFreeze();
			}
		}
	}

	public void Unfreeze()
	{
		// Always clears skippability, even when the level is already unfrozen.
		skippableDeathScene = false;

		if ( freezeObjects )
		{
			freezeObjects = false;

			PhysicsSimulatedObject[] psos = FindObjectsOfType<PhysicsSimulatedObject>();
			foreach ( PhysicsSimulatedObject pso in psos )
			{
				pso.OnLevelUnfreeze();
			}

			// Input smoothing is reset so input buffered during the freeze does not carry over.
			InputManager.ResetSmoothing();
		}
	}

	public void ShatterLevel( Vector3 inPos )
	{
		// Ends any running anger-spot effect before the death shatter takes over the materials.
		if ( angerShatterizer != null )
		{
			angerShatterizer.Finish();
		}

		Shatterizer shaty      = Shatterizer.New( Shatterizer.ShatterMode.Destroy );
		shaty.origin           = inPos;
		// Starting from radius 0, the shatter reaches its 59.99 end in about 1.5 seconds at this
		// speed.
		shaty.speed            = 40f;

		shaty.AddObjects( shatterObjects );
		FaceBox[] faceBoxes  = FindObjectsOfType<FaceBox>();
		foreach ( FaceBox fb in faceBoxes )
		{
			shaty.AddObject( fb.gameObject );
		}

		foreach ( GameObject sp in shatterPlayers )
		{
			// Needs deathPlayer to be set, which OnPlayerDeath does just before calling this.
			if ( sp == deathPlayer.gameObject )
			{
				continue;
			}

			shaty.AddObject( sp );
		}
        // The callback order matters: the level is restored first, then rebuilt with the unshatter
        // effect.
        shaty.callback        += ResetLevel;
		shaty.callback        += UnshatterLevel;
		shaty.Run();

		levelShatterizer = shaty;

		AudioManager.Instance().Play2D( "shatter-level", 1f, Random.Range( 0.9f, 1.1f ) );
	}

	public void AddAngerspotShatterizer()
	{
		// Only anger levels get this effect. Its AngerSpot mode never ends on its own and lasts
		// until ShatterLevel or Shatterizer.FinishAll finishes it.
		if ( !IsAngerLevel() )
		{
			return;
		}

		angerShatterizer = Shatterizer.New( Shatterizer.ShatterMode.AngerSpot );
		foreach ( GameObject o in shatterObjects )
		{
			if ( o.GetComponent<LocalAngerSpot>() )
			{
				continue;
			}
			angerShatterizer.AddObject( o );
		}
		angerShatterizer.Run();
	}

	public void UnshatterLevel()
	{
		Shatterizer shaty      = Shatterizer.New( Shatterizer.ShatterMode.Create );
		shaty.origin           = mainPlayer.transform.position;
		// Starts at radius 60 and shrinks to 0, which takes about 1 second at this speed.
		shaty.speed            = 60f;

		shaty.AddObjects( shatterObjects );
		shaty.AddObjects( shatterPlayers );

		// SaveLevelOnce runs before Unfreeze, so the snapshot stores freezeObjects as true.
		// ResetLevel therefore restores a frozen state, and the following Unfreeze actually
		// notifies objects.
		shaty.callback        += SaveLevelOnce;
		shaty.callback        += Unfreeze;
		shaty.callback        += AddAngerspotShatterizer;

		shaty.Run();

		levelShatterizer = shaty;

		AudioManager.Instance().Play2D( "unshatter-level", 1f, Random.Range( 0.9f, 1.1f ) );
	}

	private void BlackWallDeath()
	{
		CameraController camControl = FindObjectOfType<CameraController>();
		camControl.FocusTarget();
		camControl.minViewportHeight = 15f;
		camControl.zoomSpeed = 150f;
		camControl.smoothTime = 0.25f;

		// After a 1.3 second delay, fades to black over 2 seconds, then resets the level.
		CameraFade.FadeOut( 1.3f, 2f, 1f, Color.black, BlackWallReset );
		AudioManager.Instance().Play2D( "blackwall-death", 1f, 1f );
	}

	private void BlackWallReset()
	{
		ResetLevel();
		// Fades back in over 1.5 seconds, then unfreezes.
		CameraFade.FadeIn( 0f, 1.5f, 0f, Color.black, Unfreeze );
	}

	private void DepressionDeath()
	{
		CameraController camControl = FindObjectOfType<CameraController>();
		camControl.FocusTarget();
		camControl.minViewportHeight = 16f;
		camControl.zoomSpeed = 150f;
		camControl.smoothTime = 0.25f;

		AudioManager.Instance().Play2D( "depression-death", 1f, 1f );
		// Same sequence as the black-wall death, with a slightly wider zoom and a 1 second fade-in
		// in DepressionReset.
		CameraFade.FadeOut( 1.3f, 2f, 1f, Color.black, DepressionReset );
	}

	private void DepressionReset()
	{
		ResetLevel();
		CameraFade.FadeIn( 0f, 1f, 0f, Color.black, Unfreeze );
	}

	public void SaveLevelOnce()
	{
		if ( !levelSaved )
		{
			levelSaved = true;
			SaveLevel();
		}
	}

	/// <summary>
	/// Rebuilds the snapshot from scratch. Clearing destroyOnReset makes objects spawned before
	/// this point permanent, and clearing storedReferences invalidates earlier SaveReference
	/// indexes.
	/// </summary>
	public void SaveLevel()
	{
		storedMonos.Clear();
		storedObjects.Clear();
		storedReferences.Clear();
		destroyOnReset.Clear();

		storedGravityVector = gravityVector;
		storeFrozen = freezeObjects;

		var monos = FindObjectsOfType<MonoBehaviour>();
		foreach ( MonoBehaviour m in monos )
		{
			if ( m is IResettable )
			{
				IResettable mr = m as IResettable;

				MemoryStream memStream    = new MemoryStream();
				BinaryWriter binWriter    = new BinaryWriter( memStream );
				mr.SaveObjectState( binWriter );
				binWriter.Close();

				// GetBuffer returns the stream's internal buffer, which can be longer than the
				// bytes written.
				byte[] stateBytes         = memStream.GetBuffer();

				memStream.Close();

				storedMonos.Add( m, stateBytes );
				storedObjects.Add( m.gameObject );
			}
		}
	}

	public void ResetLevel()
	{
		// Finishes every running effect first, including the anger-spot one. An effect whose
		// callback called this is already inactive and is not run again.
		Shatterizer.FinishAll();

		gravityVector = storedGravityVector;
		freezeObjects = storeFrozen;

		foreach ( var item in storedMonos )
		{
			MonoBehaviour mono = item.Key;
			byte[] stateBytes  = item.Value;
			MemoryStream memStream = new MemoryStream( stateBytes );
			BinaryReader binReader = new BinaryReader( memStream );

			IResettable mr = mono as IResettable;

			mr.RestoreObjectState( binReader );
			binReader.Close();
			memStream.Close();
		}

		// Reactivates snapshot objects that SafeDestroyObject only hid.
		foreach ( GameObject go in storedObjects )
		{
			go.SetActive( true );
		}

		foreach ( GameObject go in destroyOnReset )
		{
			if ( go != null )
			{
				GameObject.Destroy( go );
			}
		}
		destroyOnReset.Clear();


	}

	/// <summary>
	/// Linear search that returns an object's existing index or appends it. For example, A returns
	/// 0, then B returns 1, then A again returns 0.
	/// </summary>
	public int SaveReference( GameObject obj )
	{
		int i = 0;
		foreach ( var item in storedReferences )
		{
			if ( item == obj )
			{
				return i;
			}
			i++;
		}
		storedReferences.Add( obj );
		return i;
	}

	public GameObject RetrieveReference( int instanceID )
	{
		// Out-of-range indexes, including -1, give null.
		if ( instanceID < 0 || instanceID >= storedReferences.Count )
		{
			return null;
		}

		return storedReferences[instanceID];
	}

	public void SafeDestroyObject( GameObject obj )
	{
		// Snapshot objects are only hidden so ResetLevel can bring them back; anything else is
		// destroyed.
		if ( storedObjects.Contains( obj ) )
		{
			obj.SetActive( false );
		}
		else
		{
			GameObject.Destroy( obj );
		}
	}

	/// <summary>
	/// Clones are registered for destruction on the next reset; this overload also fixes the
	/// instance name through Utilities.
	/// </summary>
	public T SafeInstantiate<T>( T original ) where T : MonoBehaviour
	{
		T newObj = Instantiate( original );
		newObj.gameObject.name = Utilities.FixInstantiatedObjectName( newObj.gameObject.name );
		destroyOnReset.Add( newObj.gameObject );
		return newObj;
	}

	public GameObject SafeInstantiate( GameObject original )
	{
		GameObject newObj = Instantiate( original );
		destroyOnReset.Add( newObj );
		return newObj;
	}
}
