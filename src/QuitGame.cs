/*
 * Quits the application when a StoryPlayer collides with this object.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D other) {
		if (other.gameObject.GetComponent<StoryPlayer>()) 
		{
			Debug.Log("Quit");
			Application.Quit();
		}
	}
}
