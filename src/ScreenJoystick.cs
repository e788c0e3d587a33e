using UnityEngine; 
using System.Collections; 

[RequireComponent (typeof(GUITexture))]
public class ScreenJoystick : MonoBehaviour 
{
	// Allow joystick to be placed on bottom left, top left, bottom right, etc
	public enum AutoTouchZone
	{
		None,
		Left,
		Right,
		Top,
		Bottom
	}
	
	// Boundaries for the joystick
	private class Boundary
	{
		public Vector2 min = Vector2.zero;
		public Vector2 max = Vector2.zero;
		public Boundary(){}
	}
	
	// Whether the joystick acts as a touch pad
	public bool touchPad;
	// Dead zone per axis
	public Vector2 deadZone = Vector2.zero;
	// Rescale the output outside the dead zone
	public bool normalize;
	// Area allocated to the screenjoystick
	public Rect touchZone;
	public AutoTouchZone autoTouchZone;
	// Snap values for left, right, up and down
	public Vector4 snapLRUD = Vector4.zero;
	public Vector2 position;
	public int tapCount;
	
	
	private static float tapTimeDelta = 	0.3f;
	private static ScreenJoystick[] joysticks;
	
	private bool 		doSnapping;
	private float 		tapTimeWindow;
	private Vector2 	fingerDownPos;
	
	// For keeping track on touches
	private int 		lastFingerId = -1;
	
	// Encapsulate JoystickTexture position
	private GUITexture 		gui;
	private Rect 			defaultRect;
	private Boundary 		guiBoundary = new Boundary();
	private Vector2 		guiTouchOffset;
	private Vector2 		guiCenter;

	// Enumerated only once
	private static bool enumeratedJoysticks = false;
	
	// Keep the joystick across scene loads
	void Awake () 
	{
		// The object survives scene loads. OnLevelWasLoaded reruns Start to rebuild its zones and
		// rects.
		DontDestroyOnLoad(gameObject);
	}
	
	void Start() 
	{	
		// Collect and assign important components
		gui = GetComponent<GUITexture>();
		
		// Determine if it should snap based off the magnitude of snapLRUD
		if (snapLRUD.magnitude != 0)
			doSnapping = true;
	
		// Zero-ize the joystick
		transform.position = new Vector3(0,0,transform.position.z);
		
		// The position was zeroed just above, so the transform offsets added to defaultRect below
		// are 0.
		if (touchPad) 
		{
			// Set the touchzone depending off of enums
			switch(autoTouchZone)
			{
				case AutoTouchZone.Top:
					touchZone = new Rect(0,0,Screen.width,Screen.height*0.5f);
					if(gui.texture)	gui.pixelInset = touchZone;
					break;
				case AutoTouchZone.Bottom:
					touchZone = new Rect(0,Screen.height*0.5f,Screen.width,Screen.height*0.5f);
					if(gui.texture)	gui.pixelInset = touchZone;
					break;
				case AutoTouchZone.Left:
					touchZone = new Rect(0,0,Screen.width*0.5f,Screen.height);
					if(gui.texture)	gui.pixelInset = touchZone;
					break;
				case AutoTouchZone.Right:
					touchZone = new Rect(Screen.width*0.5f,0,Screen.width*0.5f,Screen.height);
					if(gui.texture)	gui.pixelInset = touchZone;
					break;
				default:
					break;
			}
			
			
			defaultRect = gui.pixelInset;
			defaultRect.x += (transform.position.x * Screen.width);
			defaultRect.y += (transform.position.y * Screen.height);
			
			// To not mess up with TouchZones done in editor mode
			if(gui.texture && autoTouchZone == AutoTouchZone.None)			
				touchZone = defaultRect;
					
		} else
		{
			// Set the default rect of the gui to its real position
			defaultRect = gui.pixelInset;	
			
			// Shift the default rect position off 
			defaultRect.x += (transform.position.x * Screen.width);
			defaultRect.y += (transform.position.y * Screen.height);
			
			// Use this for dragging GUI
			guiTouchOffset.x = defaultRect.width * 0.5f;
			// Half the texture size. The boundary lets the knob move this far either side of its
			// default inset.
			guiTouchOffset.y = defaultRect.height* 0.5f;
		
			// Determine the center of the GUI
			guiCenter.x = defaultRect.x + guiTouchOffset.x;
			guiCenter.y = defaultRect.y + guiTouchOffset.y;
		
			// Boundary setup
			guiBoundary.min.x = defaultRect.x - guiTouchOffset.x;
			guiBoundary.max.x = defaultRect.x + guiTouchOffset.x;
			guiBoundary.min.y = defaultRect.y - guiTouchOffset.y;
			guiBoundary.max.y = defaultRect.y + guiTouchOffset.y;	
		}
	}
	void OnLevelWasLoaded()
	{
		// The new scene's joysticks join the static list at the next Update.
		enumeratedJoysticks = false;
		StartCoroutine(ReSetup());
	}
	private IEnumerator ReSetup()
	{
		// Start runs again 0.5 s after a load, not immediately.
		yield return new WaitForSeconds(0.5f);
		Start();
	}
	void Disable() 
	{
		gameObject.SetActive(false);
		// Clearing the shared flag makes the next Update of any joystick re-enumerate the static
		// list.
		enumeratedJoysticks = false;
	}
	
	void ResetJoystick () 
	{
		// Release the finger control and set the joystick back to the default position
		gui.pixelInset = defaultRect;
		lastFingerId = -1; 
		position = Vector2.zero;
		fingerDownPos = Vector2.zero;
		
		if (touchPad)
			gui.color = new Color(gui.color.r,gui.color.g,gui.color.b, 0.025f);
	}
	
	bool IsFingerDown () 
	{
		return (lastFingerId != -1);
	}
	
	void LatchedFinger (int fingerId) 
	{
		// If another joystick has latched this finger, then we must release it
		if (lastFingerId == fingerId)
			ResetJoystick();
	}
	
	void Update() 
	{
		// The list is static and shared by all joysticks, so only one Update per enumeration pass
		// fills it.
		if (!enumeratedJoysticks ) 
		{
			joysticks = FindObjectsOfType(typeof(ScreenJoystick)) as ScreenJoystick[];
			enumeratedJoysticks = true;
		}
		
		int count = Input.touchCount;
		
		// Adjust the tap time window while it's available
		if (tapTimeWindow > 0)
		{
			tapTimeWindow -= Time.deltaTime;
		}
		else 
		{
			tapCount = 0;
		}

		// Detect all touches
		if (count == 0)
		{
			// With no touches the joystick is released every frame, so position reads 0.
			ResetJoystick ();
		}
		else 
		{
			for(int i = 0; i < count; i++) 
			{
            	Touch touch = Input.GetTouch(i);
                Vector2 guiTouchPos = touch.position - guiTouchOffset;
				
				// Latch the finger if this is a new touch
				bool shouldLatchFinger = false;
				if (touchPad) 
				{
					if (touchZone.Contains(touch.position))
						shouldLatchFinger = true;
				}
				else if (gui.HitTest(touch.position)) 
				{
					shouldLatchFinger = true;
				}
				
				// Latch the finger to this joystick if applicable
				if (shouldLatchFinger && (lastFingerId == -1 || lastFingerId != touch.fingerId)) 
				{
					if (touchPad) 
					{
						gui.color = new Color(gui.color.r,gui.color.g,gui.color.b, 0.15f);
						lastFingerId = touch.fingerId;
						fingerDownPos = touch.position;
					}
					
					lastFingerId = touch.fingerId;
					
					// Accumulate taps if it is within the time window
					if (tapTimeWindow > 0)
						tapCount++;
					else 
					{
						// A latch after the 0.3 s window closes starts a fresh count and reopens
						// the window. Taps inside the window do not extend it.
						tapCount = 1;
						tapTimeWindow = tapTimeDelta;
					}
				
					// Tell other joysticks we've latched this finger
					foreach (ScreenJoystick j in joysticks) 
					{
						if (j != this)
						{
							// Any other joystick holding this finger releases it, so one finger
							// drives only one joystick.
							j.LatchedFinger(touch.fingerId);
						}
							
					}
				}
				
				// Update the joystick based off a latched finger
				if (lastFingerId == touch.fingerId) 
				{	
					// Override the tap count with what the device reports
					if (touch.tapCount > tapCount)
						tapCount = touch.tapCount;
					
					if (touchPad)
					{
						// Measured from where the finger went down. Full deflection is half the
						// zone, e.g. a 200 px drag in an 800 px zone gives 0.5.
						position.x = Mathf.Clamp((touch.position.x - fingerDownPos.x)/(touchZone.width/2), -1, 1);
						position.y = Mathf.Clamp((touch.position.y - fingerDownPos.y)/(touchZone.height/2), -1, 1);
					}
					else 
					{
						gui.pixelInset = new Rect(Mathf.Clamp(guiTouchPos.x, guiBoundary.min.x,guiBoundary.max.x), Mathf.Clamp(guiTouchPos.y,guiBoundary.min.y,guiBoundary.max.y), gui.pixelInset.width, gui.pixelInset.height);
					}
					
					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						// On the ending frame the reset zeroes position. For a stick, the inset
						// returns to default, so the recomputed position is also 0.
						ResetJoystick ();
					}	
				}
			}
		}
	
		// Compute the input vector with the proper values
		if (!touchPad) 
		{
			// Example: an inset 25 px right of default with a 50 px half-width gives x = 0.5.
			position.x =  (gui.pixelInset.x + guiTouchOffset.x - guiCenter.x) / guiTouchOffset.x;
			position.y =  (gui.pixelInset.y + guiTouchOffset.y -guiCenter.y) / guiTouchOffset.y;
		}

		// Alter deadzones
		float absoluteX = Mathf.Abs (position.x);
		float absoluteY = Mathf.Abs (position.y);
		
		// With normalize on, dead zone 0.2 and value 0.6 give (0.6-0.2)/0.8 = 0.5. Output still
		// starts at 0 and ends at 1.
		if (absoluteX < deadZone.x) {
			// Report the joystick as being a the center if it is within the dead zone
			position.x = 0;
		} else 
		if (normalize) 
		{
			// Rescale the output after taking the dead zone into account
			position.x = Mathf.Sign (position.x) * (absoluteX - deadZone.x) / (1.0f - deadZone.x);
		}

		if (absoluteY < deadZone.y) 
		{
			// Report the joystick as being at the center if it is within the dead zone
			position.y = 0;
		} else 
		if (normalize) 
		{
			// Rescale the output after taking the dead zone into account
			position.y = Mathf.Sign (position.y) * (absoluteY - deadZone.y) / (1.0f - deadZone.y);
		}

		// Servo snapping for joystick
		if (doSnapping) 
		{
			// Snap each direction to its preset value
			if (position.x < 0) position.x = snapLRUD.x;
			// Only the sign survives: any deflection left after the dead zone becomes the preset.
			// A preset of 0 switches that direction off.
			if (position.x > 0) position.x = snapLRUD.y;
			if (position.y > 0) position.y = snapLRUD.z;
			if (position.y < 0) position.y = snapLRUD.w;
		}
	}
}
