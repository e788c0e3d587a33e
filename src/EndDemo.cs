/*
 * End-of-demo screen offering three actions: quit, continue to a named scene (L_Startup by
 * default), or open the store link held by LeaveGame. On start, when the loaded scene maps to a
 * level GUID, progress is recorded with -1 as both the added level and the last played level.
 */
using UnityEngine;
using SceneLoader;

public class EndDemo : MonoBehaviour {
	public string levelToLoadOnContinue = "L_Startup";

	public void QuitGame(){
		Application.Quit();
	}
	
	public void Continue() {
		SceneLoader.Loader.Load(levelToLoadOnContinue);
	}
	
	public void SupportUs() {
		Application.OpenURL(LeaveGame.url);
	}

    private void Awake() {
        var uiMenu = FindObjectOfType<UITriggerOpenMenu>();
        if(uiMenu != null) {
            uiMenu.Hide();
        }
    }

    void Start() {
        string levelGUID = ProgressManager.lCollection.GetSceneGUIDById(Application.loadedLevel);
        if (!string.IsNullOrEmpty(levelGUID)) {
            ProgressManager.AddLevel(-1);
            ProgressManager.SetLastPlayedLevel(-1);
        }
    }
}
