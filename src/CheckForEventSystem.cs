/*
 * Decides which EventSystem stays active when the scene starts. With makeDominant, every other
 * active EventSystem is disabled, and the assigned one is activated and given selectable as its
 * selection. Otherwise the assigned one is turned on only when no active EventSystem is found.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CheckForEventSystem : MonoBehaviour {

    public GameObject eventSystemGO;
    public bool makeDominant;
    public GameObject selectable;

    void Start () {
        if (makeDominant) {
            EventSystem[] events = null;
            // FindObjectsOfType returns only active objects, so EventSystems that are already
            // disabled are left alone, and eventSystemGO is activated after the loop.
            events = FindObjectsOfType<EventSystem>();
            Debug.Log(events.Length);

            foreach (EventSystem e in events) {
                if (e.gameObject != eventSystemGO) {
                    Debug.Log(e.name);
                    e.gameObject.SetActive(false);
                } else {
                    Debug.Log(e.name);
                    e.gameObject.SetActive(true);
                }
            }
            eventSystemGO.SetActive(true);

            eventSystemGO.GetComponent<EventSystem>().SetSelectedGameObject(selectable);
        } else {
            EventSystem e = null;
            // FindObjectOfType skips inactive objects, so eventSystemGO is found here only if it
            // is already active, and in that case it is switched off.
            e = FindObjectOfType<EventSystem>();

            if (e == null) {
                eventSystemGO.SetActive(true);
            } else {
                eventSystemGO.SetActive(false);
            }
        }
    }

}
