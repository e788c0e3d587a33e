using UnityEngine;

public class ListenForDebug : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Needs an f12 button in the Input Manager and L_menuDebug in the build scenes.
        if (Input.GetButtonDown("f12")) {
            Application.LoadLevel("L_menuDebug");
        }
    }
}
