/*
 * When a collider carrying a StoryPlayer enters this trigger, disables the RandomAnimation on it
 * or its children.
 */
using UnityEngine;

public class DeactivateScripts : MonoBehaviour {

	MonoBehaviour scriptToDeactivate;

	void OnTriggerEnter2D(Collider2D other) {

		if (other.GetComponent<StoryPlayer>())
		{
			scriptToDeactivate = other.GetComponentInChildren<RandomAnimation>();
			scriptToDeactivate.enabled = false;
		}
	}
}
