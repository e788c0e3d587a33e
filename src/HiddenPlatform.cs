/*
 * A platform that appears or disappears when triggered. Spawn and Despawn each set an animator
 * trigger, switch the collider and play a sound through AudioManager. Trigger(true) moves the
 * platform away from its start state, and Trigger(false) moves it back.
 */
using UnityEngine;
using System.IO;

public class HiddenPlatform : MonoBehaviour, ITriggerable, IResettable {

	public bool startHidden = false;

	private GameObject baseVisuals;
	private Animator myAnimator;
	private Collider2D myCollider;

	void Start () {

		myAnimator = this.RequireComponent<Animator>();
		myCollider = this.RequireComponent<Collider2D>();

		// The hidden start state is applied directly, by jumping to Hidden and disabling the
		// collider, without the Despawn trigger or its sound.
		if(startHidden)
		{
			myAnimator.Play("Hidden");
			myCollider.enabled = false;
		}
	}

	public void Trigger(bool activated)
	{
		// With startHidden true, activated spawns and deactivated despawns; with startHidden false
		// the roles swap. Repeating the same value fires the trigger and the sound again.
		if(activated)
		{
			if(startHidden)
				Spawn();
			else
				Despawn();
		}
		else
		{
			if(startHidden)
				Despawn();
			else
				Spawn();
		}
	}

	private void Spawn()
	{
		myAnimator.SetTrigger("Spawn");
		myCollider.enabled = true;
		AudioManager.Instance().Play2D("hidden-patform-spawning", 1f, 1f);
	}

	private void Despawn()
	{
		myAnimator.SetTrigger("Despawn");
		myCollider.enabled = false;
		AudioManager.Instance().Play2D("hidden-patform-despawning", 1f, 1f);
	}

	/// <summary>
	/// Only startHidden is stored; restoring puts back the start state that follows from it
	/// (hidden, or shown at the end of its spawn).
	/// </summary>
	public void SaveObjectState(BinaryWriter writer)
	{
		writer.Write(startHidden);
	}

	public void RestoreObjectState(BinaryReader reader)
	{
		startHidden = reader.ReadBoolean();
		// Spawn is played at normalized time 1 on layer 0, so the platform shows the spawn's last
		// frame at once.
		myAnimator.Play(startHidden ? "Hidden" : "Spawn", 0, startHidden ? 0f : 1f);
		myCollider.enabled = !startHidden;
	}
}
