/*
 * Watches a 2D trigger for objects of a chosen kind and, on enter or exit, runs a configured list
 * of actions on target objects. Each action either forwards a true or false trigger to the
 * target's ITriggerable, or turns camera tracking on or off through its ICameraTrackable.
 * MultiTrigger is itself an ITriggerable, so others can chain into it.
 */
using UnityEngine;
using System.Collections.Generic;


public class MultiTrigger : MonoBehaviour, ITriggerable
{
	[System.Serializable]
	public class TriggerAction
	{
		public ActionType type;
		public GameObject target;
	}

	public enum ActionType
	{
		TriggerTrue,
		TriggerFalse,
		EnableCameraTracking,
		DisableCameraTracking
	}

	public enum ObjectType
	{
		MainPlayer,
		MirrorPlayer,
		Player,
		FaceBox,
		All
	}


	public ObjectType triggeringType = ObjectType.Player;

	public List<TriggerAction> onEnter = new List<TriggerAction>();
	public List<TriggerAction> onExit  = new List<TriggerAction>();

	/// <summary>
	/// The default case accepts only a MainPlayer; All accepts any Player or FaceBox.
	/// </summary>
	bool CorrectObjectType( GameObject obj )
	{
		switch ( triggeringType )
		{
			case ObjectType.Player:
				return obj.GetComponent<Player>() != null;
			case ObjectType.FaceBox:
				return obj.GetComponent<FaceBox>() != null;
			case ObjectType.MainPlayer:
				return obj.GetComponent<MainPlayer>() != null;
			case ObjectType.MirrorPlayer:
				return obj.GetComponent<MirrorPlayer>() != null;
			case ObjectType.All:
				return obj.GetComponent<Player>() != null ||
				            obj.GetComponent<FaceBox>() != null;
			default:
				return obj.GetComponent<MainPlayer>() != null;
		}
	}


	void OnTriggerEnter2D( Collider2D other )
	{
		if ( CorrectObjectType( other.gameObject) )
		{
			Trigger( true );
		}
	}

	void OnTriggerExit2D( Collider2D other )
	{
		if ( CorrectObjectType( other.gameObject ) )
		{
			Trigger( false );
		}
	}

	/// <summary>
	/// Runs onEnter actions for true and onExit actions for false, in list order. Both enter and
	/// exit fire per qualifying collider, so two players entering run onEnter twice.
	/// </summary>
	public void Trigger( bool activated )
	{
		if ( activated )
		{
			foreach ( TriggerAction item in onEnter )
			{
				PerformAction( item );
			}
		}
		else
		{
			foreach ( TriggerAction item in onExit )
			{
				PerformAction( item );
			}
		}
	}

	/// <summary>
	/// The interface is looked up on the target every time; a target without it is silently
	/// skipped.
	/// </summary>
	void PerformAction( TriggerAction action )
	{
		switch ( action.type )
		{
			case ActionType.TriggerTrue:
			{
				ITriggerable trig = action.target.GetInterfaceComponent<ITriggerable>();
				if ( trig != null )
				{
					trig.Trigger( true );
				}
				break;
			}
			case ActionType.TriggerFalse:
			{
				ITriggerable trig = action.target.GetInterfaceComponent<ITriggerable>();
				if ( trig != null )
				{
					trig.Trigger( false );
				}
				break;
			}
			case ActionType.EnableCameraTracking:
			{
				ICameraTrackable camTrack = action.target.GetInterfaceComponent<ICameraTrackable>();
				if ( camTrack != null )
				{
					camTrack.SetCameraTracked( true );
				}
				break;
			}
			case ActionType.DisableCameraTracking:
			{
				ICameraTrackable camTrack = action.target.GetInterfaceComponent<ICameraTrackable>();
				if ( camTrack != null )
				{
					camTrack.SetCameraTracked( false );
				}
				break;
			}
		}
	}
}
