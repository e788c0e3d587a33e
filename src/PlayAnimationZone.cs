/*
 * When a StoryPlayer or MainPlayer enters the trigger, plays stateName and then sets setTrigger on
 * its child Animator. An empty string skips that step.
 */
using UnityEngine;

public class PlayAnimationZone : MonoBehaviour {

	public string stateName;
	public string setTrigger;
	private Animator anim;

	void OnTriggerEnter2D(Collider2D other) {
		if (other.GetComponent<StoryPlayer>() || other.GetComponent<MainPlayer>())
		{
			anim = other.GetComponentInChildren<Animator>();

			if(stateName != string.Empty)
				anim.Play(stateName);

			if(setTrigger != string.Empty)
				anim.SetTrigger(setTrigger);
		}
	}
}
