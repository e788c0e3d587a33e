/*
 * Shows a menu by hiding all active root objects except the menu, this manager and named service
 * objects, then restores them on close. All state is static. Initialize creates one persistent
 * manager whose Update opens or closes the menu on input or on triggerOpenMenu. CloseMenu
 * re-enables the root list that OpenMenu cached.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuActivator : MonoBehaviour {

    public static bool triggerOpenMenu
    {
        get
        {
            // Reading consumes the request: it returns the stored value and resets it to false.
            bool state = _triggerOpenMenu;
            _triggerOpenMenu = false;
            return state;
        }
        set
        {
            _triggerOpenMenu = value;
        }
    }
    private static bool _triggerOpenMenu = false;

    public static string menuPrefabName = "Prefabs/MainMenu";

	private static GameObject menuGO = null;
	private static MenuActivator _instance = null;
	private static bool canOpenMenuWithKey = true;
	private static List<GameObject> rootGameObjectsCache = new List<GameObject>();

	public static bool inClosingState = false;
	public static bool bActive = false;

	public static void Initialize(bool activate = true)
	{
		// Later calls do nothing once the manager exists, and the manager survives scene loads.
		if (_instance == null)
		{
            GameObject mngr = new GameObject();
            DontDestroyOnLoad(mngr);
            mngr.name = "MenuManager";
			_instance = mngr.AddComponent<MenuActivator> ();
			if (Input.touchSupported)
			{
				UITriggerOpenMenu.Initialize ();
			}
			else
			{
			}
		}
	}

	public static void CanOpenMenuWithKey(bool inState)
	{
		canOpenMenuWithKey = inState;
	}

	static List<GameObject> GetRootGameObjects()
	{
		List<GameObject> list = new List<GameObject>();
		Transform[] transforms = FindObjectsOfType<Transform>();
		foreach (Transform t in transforms)
		{
			if (t.parent == null)
			{
				// Inactive roots are not collected, so they stay hidden after the menu closes.
				if (t.gameObject.activeSelf)
				{
					list.Add(t.gameObject);
				}
			}
		}
		return list;
	}

	static void EnableGameObjects(List<GameObject> gameObjects, bool inState)
	{
		foreach (GameObject g in gameObjects)
		{
			// Null entries, such as objects destroyed since caching, are skipped. Objects with the
			// listed service names keep running while the menu is open.
			if (g != menuGO && g != _instance.gameObject
				&& g != null
                && g.name != "InputManager"
                && !g.name.Contains("audioManager")
                && !g.name.Contains("SceneLoader")
                && !g.name.Contains("LoadingBar")
                && !g.name.Contains ("Touchpad")
                && !g.name.Contains("LanguageManager") && !g.name.Contains("LanguageSystem") && !g.name.Contains("EventSystem")
                && !g.name.Contains("SteamManager") )
			{
				g.SetActive(inState);
			}
		}
	}
	
    public static void CloseMenu(bool reInitializeLighting = false)
    {
        inClosingState = true;
        if (menuGO != null && bActive)
        {
            canOpenMenuWithKey = true;
            menuGO.SetActive(false);
            EnableGameObjects(rootGameObjectsCache, true);
            bActive = false;

            if (reInitializeLighting)
            {
                Lighting2D.ReInitialize();
            }

            //play saved music
            if (AudioManager.Instance().GetSavedMusic() != null)
            {
                AudioManager.Instance().PlayMusic(AudioManager.Instance().GetSavedMusic(), 0.5f, true);
            }
            else
            {
                AudioManager.Instance().PlayMusic(null, 0f, false);
            }
            AudioManager.Instance().ResumeVoice();

			InputManager.EnableScreenJoysticks();
        }
    }

    public static void OpenMenu()
    {
        inClosingState = false;
        if (bActive)
        {
            return;
        }
        bActive = true;
        canOpenMenuWithKey = true;

		InputManager.Disable();
        // Restores normal speed with the physics step at 0.02 s times timeScale, so the menu runs
        // even if the game was slowed or paused.
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02F * Time.timeScale;

        //save music
        AudioManager.Instance().SaveMusic();
        AudioManager.Instance().PauseVoice();
            
		// The list is captured before anything is hidden, so CloseMenu re-enables exactly these
		// objects.
		rootGameObjectsCache = GetRootGameObjects();
		EnableGameObjects(rootGameObjectsCache, false);
		if (menuGO == null)
		{
			// The prefab is loaded and instantiated once, then reused and kept across scene loads.
			menuGO = Instantiate(Resources.Load(menuPrefabName), new Vector3(0,0,0), Quaternion.identity) as GameObject;
			DontDestroyOnLoad(menuGO);
		}
		menuGO.SetActive (true);

        Lighting2D.ReInitialize();
	}

	void Update()
	{
		if(InputManager.GetButtonDown("TriggerMenu") || (UIMenu.activeState == (int)UIMenu.States.Main && InputManager.GetButtonDown("Menu")) || triggerOpenMenu)
		{
			// Ignored in the scene at build index 0.
			if(Application.loadedLevel == 0)
			{
				return;
			}
			if (bActive)
            {
                // Input closes the menu only while both UIMenu and LeaveGame report inactive.
                // Closing this way also reinitializes lighting.
                if (UIMenu.inactive && LeaveGame.inactive)
                {
                    CloseMenu(true);
                }
            }
			else
			{
				if(!canOpenMenuWithKey)
				{
					return;
				}
                OpenMenu();
            }
        }            
	}
}
