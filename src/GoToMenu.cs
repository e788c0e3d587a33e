/*
 * Puts the StoryPlayer into menu mode when it touches this collider. Player input and the controll
 * stick are turned off, Menu and the procedural menu animation start, the box collider widens, and
 * the camera x offset can change. The last instance to run Awake is kept as a static singleton.
 * Reactivate leaves menu mode and restores input, a camera x offset of 0, Idle, and the collider
 * size and offset saved in Start.
 */
using UnityEngine;

public class GoToMenu : MonoBehaviour {
	
	public enum ExpandTo {BothSides, LeftSide, RightSide};
	public ExpandTo expandDirection;

	public BoxCollider2D boxCollider;
	public StoryCamera storyCamera;
	public StoryPlayer storyPlayer;
	public GameObject controllStick;
	public float newCameraOffsetX = 0f;
	public float addWidth = 10f;

	/// <summary>
	/// This is shared by every instance; while it is true, collisions never enter menu mode.
	/// </summary>
	public static bool stalled;

	private static GoToMenu _instance = null;
	private Vector2 oldColliderSize;
	private Vector2 oldColliderCenter;

	private bool _inMenuMode;	
	/// <summary>
	/// Screen joysticks are toggled only when the value actually changes, so setting the same value
	/// again has no effect.
	/// </summary>
	private bool inMenuMode
	{
		get
		{
			return _inMenuMode;
		}
		set
		{
			if(value != _inMenuMode)
			{
				if(value == true)
				{
					InputManager.DisableScreenJoysticks();
				}
				else
				{
					InputManager.EnableScreenJoysticks();
				}
			}
			
			_inMenuMode = value;
		}
	}

	public static GoToMenu Instance
	{
		get { return _instance; }
	}
	
	void Awake()
	{
		
		// Each Awake overwrites the instance, so with several in a scene the static methods act on
		// the last one awakened.
		_instance = this;
	}
	
	void Start () 
	{
		// Saved once here so Reactivate can undo the widening done in GoToMenuMode.
		oldColliderSize = new Vector2(boxCollider.size.x, boxCollider.size.y);
		oldColliderCenter = new Vector2(boxCollider.offset.x, boxCollider.offset.y);
		
		if(storyPlayer == null)
			storyPlayer = FindObjectOfType<StoryPlayer>();

		if(storyCamera == null)
			storyCamera = FindObjectOfType<StoryCamera>();
	}
	
	
	void OnEnable()
	{
		// Reapplies the current mode when the component is re-enabled. On the first enable
		// inMenuMode is false, so the joysticks are enabled.
		if(inMenuMode)
		{
			storyPlayer.GetComponentInChildren<Animator>().Play("Menu");
			InputManager.DisableScreenJoysticks();
		}
		else
		{
			InputManager.EnableScreenJoysticks();
		}
	}
	
	void OnCollisionEnter2D() {
		
		if(stalled)
			return;
		
		if(!inMenuMode)
		{
			// Any new contact enters menu mode at once.
			GoToMenuMode();
		}
	}
	
	void OnCollisionStay2D() {
		
		if(stalled)
			return;
		
		if(!inMenuMode)
		{
			// While contact continues outside menu mode, for example after Reactivate or once
			// stalled is cleared, pressing Fire or pushing right past 0.25 enters it again.
			if ( ( InputManager.GetButtonDown("Fire") || InputManager.GetAxis("LeftRight") > 0.25f) ) 
			{
				GoToMenuMode();
			}
		}
	}
	
	void OnCollisionExit2D() 
	{
		
	}
		
	void GoToMenuMode()
	{
		storyPlayer.useInput = false;
		inMenuMode = true;
		
		storyPlayer.GetComponentInChildren<Animator>().Play("Menu");
		storyPlayer.GetComponentInChildren<ProceduralAnimationMenu>().SwitchToMenu(true);
		
		
		controllStick.SetActive(false);
		
		if(boxCollider)
		{
			// For one-sided growth the centre moves by half of addWidth, so the far edge stays
			// put. A width of 4 at offset 0 widened by 10 to the right becomes width 14 at offset
			// 5: the left edge stays at −2 and the right edge moves from 2 to 12.
			boxCollider.size = new Vector2(boxCollider.size.x + addWidth, boxCollider.size.y);
			
			if(expandDirection == ExpandTo.RightSide)
			{
				boxCollider.offset = new Vector2(boxCollider.offset.x + addWidth/2f, boxCollider.offset.y);
			}
			else if(expandDirection == ExpandTo.LeftSide)
			{
				boxCollider.offset = new Vector2(boxCollider.offset.x - addWidth/2f, boxCollider.offset.y);
			}
		}
		
		// A newCameraOffsetX of zero leaves the camera unchanged.
		if(storyCamera && newCameraOffsetX != 0)
		{
			storyCamera.cameraOffset = new Vector2(newCameraOffsetX, storyCamera.cameraOffset.y);
		}
	}
	
	public static bool IsInMenuMode()
	{
		return _instance.inMenuMode;
	}
		
	public static void Reactivate(bool setPlayerInput = true)
	{
		// Does nothing unless in menu mode. Passing setPlayerInput false leaves player input off
		// after leaving.
		if(_instance.inMenuMode)
		{
			_instance.inMenuMode = false;
			
			_instance.storyPlayer.useInput = setPlayerInput;
			_instance.storyCamera.cameraOffset = new Vector2(0, _instance.storyCamera.cameraOffset.y);
			_instance.storyPlayer.GetComponentInChildren<ProceduralAnimationMenu>().SwitchToMenu(false);

			_instance.controllStick.SetActive(true);
			
			_instance.storyPlayer.GetComponentInChildren<Animator>().Play("Idle");
			
			if(_instance.boxCollider)
			{
				_instance.boxCollider.size = _instance.oldColliderSize;
				_instance.boxCollider.offset = _instance.oldColliderCenter;
			}
		}
	}
}
