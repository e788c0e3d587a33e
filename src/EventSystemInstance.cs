/*
 * Lazily creates one EventSystem from the "EventSystem" resource prefab and keeps it across scene
 * loads. Later calls reuse it while the static reference is non-null.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemInstance : MonoBehaviour {

    public static EventSystem instance { get; private set; }
    public static void Create() {
        if (instance == null) {
            instance = Instantiate(Resources.Load("EventSystem")as GameObject).GetComponent<EventSystem>();
            DontDestroyOnLoad(instance.gameObject);
        }
    }
}
