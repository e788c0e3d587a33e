/*
 * Controls a quit/demo overlay and its shared static state. The static instance field is
 * reassigned in both Awake and OnEnable, and the static SetUIActive shows or hides that instance's
 * ui, optionally stalling the menus and the StoryPlayer's input. The inactive flag becomes false
 * whenever the overlay opens and turns true again only after the overlay has been hidden for more
 * than 0.4 unscaled seconds, as tracked in Update. Colliding with a StoryPlayer quits the game.
 */
using UnityEngine;

public class LeaveGame : MonoBehaviour {
	public bool ShowDemoUI = false;
	public static bool inactive = true;
	public static string url = "http://store.steampowered.com/app/388420/";

	public GameObject ui;
	public StoryPlayer player;
	public static LeaveGame instance;
    public bool ShowOnStart = false;
    public bool disguiseAsLevel = false;

	private float time = 0;

	private void Awake(){
		instance = this;
	}

	private void Start() {
        if (disguiseAsLevel) {
            Startup.SetMouseCursor(false);
            string levelGUID = ProgressManager.lCollection.GetSceneGUIDById(Application.loadedLevel);
            if (!string.IsNullOrEmpty(levelGUID)) {
                ProgressManager.AddLevel(-1);
                ProgressManager.SetLastPlayedLevel(-1);
            }
        }
    }

	
	public void QuitGame(){
		Application.Quit();
	}
	
	public void Continue(){
		SetUIActive(false, true);
        player.useInput = true;
	}
	
	public void Buy(){ // this one is for the VS demo
		Application.OpenURL(url);
		Application.Quit();
	}

    private void OnEnable() {
        instance = this;
        if (ShowOnStart) {
            SetUIActive(true, false);
        } else {
            SetUIActive(false, false);
        }
    }

    /// <summary>
    /// Works through the static instance, so some LeaveGame must have run Awake or OnEnable first.
    /// With disableInput false only the visibility changes, which is how OnEnable calls it.
    /// </summary>
    public static void SetUIActive(bool active = true, bool disableInput = true){
		if(disableInput){
			UIMenu.stalled = active;
			GoToMenu.stalled = active;

			var player = FindObjectOfType<StoryPlayer>();
			if(player != null) player.useInput = !active;
		}

		if(active) LeaveGame.inactive = false;
		instance.ui.SetActive(active);
	}
	
	void Update () {
		if(ui.activeSelf){
			if(InputManager.GetButtonDown("Menu")) Continue();
			// time holds the last frame in which the overlay was visible; the 0.4-second check
			// below counts from it.
			time = Time.unscaledTime;
		}
		
		if(!LeaveGame.inactive){
			// E.g. if the overlay closed at 10.0 unscaled seconds, inactive becomes true on the
			// first frame after 10.4.
			if(!ui.activeSelf && Time.unscaledTime > time + 0.4f){
				LeaveGame.inactive = true;
			}
		}
	}
	
	public void OpenMenu(){
		SetUIActive(false, true);
		SceneLoader.Loader.Load("L_Startup");
	}

	private void OnCollisionEnter2D(Collision2D other) {
        ShowDemoUI = false;
		if(other.gameObject.GetComponent<StoryPlayer>()){
			if(ShowDemoUI == true)
				SetUIActive(true, true);
			else
				QuitGame();
		}
	}
}
