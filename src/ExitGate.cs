/*
 * Completes the level when the player is inside this trigger collider. A Touch gate completes on
 * contact; a Use gate completes when Fire is pressed. The trigger events keep touched up to date.
 * Exit runs OnExit only while touched and only once until wasActivated is cleared. Subclasses can
 * override OnExit and GetPlayer.
 */
using UnityEngine;
using System.IO;

public class ExitGate : MonoBehaviour, IResettable
{
	public enum ActivationType
	{
		Use,
		Touch
	}

	public GameObject player;
	
	public ActivationType activate;
	public float delay;
	
	protected bool touched;
	
	protected bool wasActivated;
	
	private void Start()
	{
		GetPlayer();
		if (GetComponent<Collider2D>())
		{
			// Forces the collider to act as a trigger.
			GetComponent<Collider2D>().isTrigger = true;
		}
	}
	
	private void Update()
	{
		// Touch gates call Exit every frame, and Exit itself rejects calls when the player is not
		// touching or the gate is already activated.
		if (activate == ActivationType.Touch || InputManager.GetButtonDown("Fire"))
		{
			Exit();
		}
	}
	
	// Set triggered field.
	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject == player)
		{
			touched = true;
		}
	}
	
	// Clear triggered field.
	private void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject == player)
		{
			touched = false;
		}
	}
	
	public void Exit()
	{
		if (wasActivated || !touched) return;
	
		wasActivated = true;
		
		OnExit();
	}
	
	protected virtual void OnExit()
	{
		LevelManager.Instance().OnLevelCompleted(delay);
	}
	
	protected virtual void GetPlayer()
	{
		// If player isn't specified, search for it in the scene.
		if (player == null)
		{
			Player p = FindObjectOfType(typeof(Player)) as Player;
			if (p) player = p.gameObject;
		}
	}
	
	#region Save/Load States
	/// <summary>
	/// Only touched is saved; wasActivated is not.
	/// </summary>
	public void SaveObjectState(BinaryWriter writer)
	{
		writer.Write(touched);
	}

	public void RestoreObjectState(BinaryReader reader)
	{
		touched = reader.ReadBoolean();
	}
	#endregion
}
