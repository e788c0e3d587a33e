using UnityEngine;
using System.Collections.Generic;

/******************************
	InputManager Class	
	
	A static class that keeps track of all custom controls. Controls are divided into axes and buttons. Inputs are
	handled via Unity's Input Manager. InputManager simply wraps this. A single axis or button can have multiple
	inputs attached to it (for example, keyboard and a controller). The keyboard inputs will be handled via key mappings
	collected via KeyLayoutInspector.
	
	This class is designed to work with various devices. More specifically, it allows users to use touch and tilt controls on mobile devices,
	along with input from the keyboard (in this case, only specific preset keys will work).
	
	Example usage to check if a button named "Fire" is pressed: InputManager.GetButton("Fire");

******************************/

public class InputManager : MonoBehaviour
{
	/// <summary>
	/// Created lazily by the instance getter. Every public query goes through it, so the first
	/// query builds the default controls and the persistent object.
	/// </summary>
	private static InputManager _instance;
	
	// Maintain a list of all Screen Joysticks (on mobile) for easy access
	private static List<ScreenJoystick> screenJoysticks = new List<ScreenJoystick>();
	
	// Maintain a list of all custom axes and buttons, and an easy way to lookup this information via string identifiers
	private static bool controlsSetup = false;
	/// <summary>
	/// Only the public queries check this. Update keeps running while disabled, so values are
	/// current again the moment Enable is called.
	/// </summary>
	private static bool bEnabled = true;
	private static Dictionary<string, CustomAxis> axes = new Dictionary<string, CustomAxis>();
	private static Dictionary<string, CustomButton> buttons = new Dictionary<string, CustomButton>();
		
	// Inspector for determining what type of controller is being used
	private static ControllerInspector controllerInspector = new ControllerInspector();
	
	
	// Create a new type of axis and set up the mappings for it (which inputs create the axis)
	public static void AddCustomAxis(string identifier, CustomAxis axis)
	{
		// Assigning by index replaces an axis already registered under this identifier instead of
		// throwing. The warning below only covers a clash with a button name.
		axes[identifier] = axis;
		
		if(buttons.ContainsKey(identifier))
		{
			Debug.LogWarning("InputManager: A custom axis and custom button with the same identifier were defined.");
		}
	}
	
	// Create a new type of button and set up the mappings for it
	public static void AddCustomButton(string identifier, CustomButton button)
	{
		buttons[identifier] = button;
		
		if(axes.ContainsKey(identifier))
		{
			Debug.LogWarning("InputManager: A custom axis and custom button with the same identifier were defined.");
		}
	}
#region public_methods
	// Check for button presses
	public static bool GetButton(string identifier)
	{
		// Make sure there is an instance of InputManager out there
		if(!bEnabled || instance == null)
		{
			return false;
		}
		
		// If the input is a custom button, check for "isPressed" (should be "true" when held down) 
		CustomButton button;
		// TryGetValue leaves button null for an unknown identifier, so the lookup falls through to
		// axes and then to Unity's own input.
		buttons.TryGetValue(identifier, out button);
		if(button != null)
		{
			return button.isPressed;
		}
		
		// if the input is a custom axis (by misuse), see if the value passes some small threshold
		CustomAxis axis;
		axes.TryGetValue(identifier, out axis);
		if(axis != null)
		{
			// Any raw value not approximately zero counts as held, including a light stick push.
			return !Mathf.Approximately(axis.GetValueRaw(), 0f);					
		}
		
		// Else fall back to Unity input manager
		return Input.GetButton(identifier);
	}
	
	// Check for button presses on just one frame
	public static bool GetButtonDown(string identifier)
	{
		// Make sure there is an instance of InputManager out there
		if(!bEnabled || instance == null)
		{
			return false;
		}
		
		// If the input is a custom button, check for "wasPressedThisFrame"
		CustomButton button;
		buttons.TryGetValue(identifier, out button);
		if(button != null)
		{
			return button.wasPressedThisFrame;
		}
		
		// if the input is a custom axis (by misuse), see if the axis just passed a high threshold
		CustomAxis axis;
		axes.TryGetValue(identifier, out axis);
		if(axis != null)
		{
			// Either direction counts. This is true only on the frame the raw value crosses 0.75,
			// because PassedThreshold compares it with the previous frame.
			return (axis.PassedThreshold(0.75f) != 0);			
		}
		
		// Else fall back to Unity input manager
		return Input.GetButtonDown(identifier);
	}
	
	// Check the axis value, this value is smoothed
	public static float GetAxis(string identifier)
	{
		// Make sure there is an instance of InputManager out there
		if(!bEnabled || instance == null)
		{
			return 0f;
		}
	
		// Unlike GetButton, an unknown axis never falls back to Unity's Input.GetAxis. It logs a
		// warning on every call and returns 0.
		CustomAxis axis;
		axes.TryGetValue(identifier, out axis);
		if(axis != null)
		{
			return axis.GetValue();
		}
		
		// Warn if no matching axis was found
		Debug.LogWarning("InputManager: Axis '"+identifier+"' is not set up.");
		return 0f;
	}
	
	// Check the axis value, this value is raw and unsmoothed
	public static float GetAxisRaw(string identifier)
	{
		// Make sure there is an instance of InputManager out there
		if(!bEnabled || instance == null)
		{
			return 0f;
		}
	
		CustomAxis axis;
		axes.TryGetValue(identifier, out axis);
		if(axis != null)
		{
			return axis.GetValueRaw();
		}
		
		// Warn if no matching axis was found
		Debug.LogWarning("InputManager: Axis '"+identifier+"' is not set up.");
		return 0f;
	}
	
	// Check to see if the axis crossed a certain threshold in either the positive or negative direction
	public static int GetAxisDown(string identifier, float threshold = 0.9f)
	{
		// Make sure there is an instance of InputManager out there
		if(!bEnabled || instance == null)
		{
			return 0;
		}
	
		CustomAxis axis;
		axes.TryGetValue(identifier, out axis);
		if(axis != null)
		{
			return axis.PassedThreshold(threshold);
		}
		
		// Warn if no matching axis was found
		Debug.LogWarning("InputManager: Axis '"+identifier+"' is not set up.");
		return 0;
	}
	
	// Reset the smoothing on all axes with smoothing on them. Prevents the axes from smoothing towards invalid values after switching levels.
	public static void ResetSmoothing()
	{
		foreach(CustomAxis axis in axes.Values)
		{
			axis.ResetSmoothing();
		}
	}
#endregion
#region private_methods
	
	// Update all custom axes and buttons, meant to be called every frame (from Update() loop)
	private static void StaticUpdate()
	{
		// Runs before the axes and buttons, which read ControllerInspector.current to find their
		// controller sources.
		controllerInspector.Update();
		
		// Update all axes
		foreach(CustomAxis axis in axes.Values)
		{
			axis.Update();
		}
		// Update all buttons
		foreach(CustomButton button in buttons.Values)
		{
			button.Update();
		}
	}
	
	// Activate Input Manager
	public static void Enable()
	{
		bEnabled = true;
	}
	
	// Deactivate InputManager (inputs do nothing)
	public static void Disable()
	{
		bEnabled = false;
	}
	
	// Show all screen joysticks
	public static void EnableScreenJoysticks()
	{
		foreach(ScreenJoystick joystick in screenJoysticks)
		{
			joystick.enabled = true;
		}
	}
	
	// Hide all screen joysticks
	public static void DisableScreenJoysticks()
	{
		foreach(ScreenJoystick joystick in screenJoysticks)
		{
			joystick.enabled = false;
		}
	}
	
	// Set up a default set of controls for the game. Assume Unity firstpass has ControlMap.cs
	public static void SetupControls()
	{
		// Startup and the instance getter both call this, and the guard keeps the second call from
		// rebuilding. Joysticks created after the first call are never added to screenJoysticks.
		if(controlsSetup)
			return;
		
		controlsSetup = true;
		
		// If screenjoysticks are used, populate the reference for use throughout the game and set up axes
		screenJoysticks = new List<ScreenJoystick>(FindObjectsOfType<ScreenJoystick>());
		// If no joystick has a Left or Right zone, null is passed to UseScreenJoystick.
		// CustomAxis.Update skips a null stick.
		ScreenJoystick leftjoystick = null;
		ScreenJoystick rightjoystick = null;
		foreach(ScreenJoystick x in screenJoysticks)
		{
			if(x.autoTouchZone == ScreenJoystick.AutoTouchZone.Left)
				leftjoystick = x;
			if(x.autoTouchZone == ScreenJoystick.AutoTouchZone.Right)
				rightjoystick = x;
		}
				
		// LeftRight axis is generally the movement axis
		CustomAxis leftRight = new CustomAxis();
		// Deadzone 0.6 makes this digital: a stick reading of 0.7 becomes 1, and 0.5 becomes 0.
		leftRight.UseControllerAxis(ControlMap.Mapping.LeftRight0, 1.0f, 0.6f);
		leftRight.UseKeys(KeyCode.A,KeyCode.D);
		leftRight.UseScreenJoystick(leftjoystick,new Vector2(1,0));
		leftRight.SetSmoothingTime(0.1f,0.05f);
		AddCustomAxis("LeftRight",leftRight);
		
		// For 2D games, align the UpDown axis to "W" and "S" keys by default
		CustomAxis upDown = new CustomAxis();
		// Scale -1 flips the controller's vertical axis, so pushing up gives the same positive
		// sign as W.
		upDown.UseControllerAxis(ControlMap.Mapping.UpDown0, -1.0f, 0.6f);
		upDown.UseKeys(KeyCode.S,KeyCode.W);
		upDown.UseScreenJoystick(leftjoystick,new Vector2(0,1));
		upDown.SetSmoothingTime(0.1f,0.05f);
		AddCustomAxis("UpDown",upDown);
		
		// For use on players who stick to the arrow keys (and virtual arrow keys with joysticks) for gravity manipulation
		CustomAxis gravityLeftRight = new CustomAxis();
		// Deadzone 0 keeps the analogue value. With no SetSmoothingTime call, both smoothing times
		// stay at the 0.1 default.
		gravityLeftRight.UseControllerAxis(ControlMap.Mapping.LeftRight1, 1.0f, 0f);
		gravityLeftRight.UseKeys(KeyCode.LeftArrow,KeyCode.RightArrow);
		gravityLeftRight.UseScreenJoystick(rightjoystick,new Vector2(1,0));
		AddCustomAxis("GravityLeftRight",gravityLeftRight);
		
		CustomAxis gravityUpDown = new CustomAxis();
		gravityUpDown.UseControllerAxis(ControlMap.Mapping.UpDown1, -1.0f, 0f);
		gravityUpDown.UseKeys(KeyCode.DownArrow,KeyCode.UpArrow);
		gravityUpDown.UseScreenJoystick(rightjoystick,new Vector2(0,1));
		AddCustomAxis("GravityUpDown",gravityUpDown);
		
		// Jump button
		CustomButton fire = new CustomButton();
		fire.AddKey(KeyCode.Return);
		fire.AddKey(KeyCode.Space);
		fire.AddButton(ControlMap.Mapping.A);
		AddCustomButton("Fire",fire);
		
		// Back button
		CustomButton back = new CustomButton();
		back.AddKey(KeyCode.Escape);
		back.AddButton(ControlMap.Mapping.B);
		AddCustomButton("Menu",back);
		
		// Start Button
		CustomButton triggerMenu = new CustomButton();
		triggerMenu.AddButton(ControlMap.Mapping.Start);
		// Escape is also bound to "Menu", so one press reports on both identifiers in the same
		// frame.
		triggerMenu.AddKey(KeyCode.Escape);
		AddCustomButton("TriggerMenu",triggerMenu);
	}
	
	// Whether the controls have been set up
	public static bool IsControlsSetup()
	{
		return controlsSetup;
	}
	
	
	// The singleton instance. Will automatically create and update it if nothing is there
	private static InputManager instance
	{
		get
		{
			// Controls are built before the component exists. StaticUpdate runs at once so the
			// first query sees this frame's input rather than zeros.
			if(_instance == null)
			{
				// Set up the default controls first
				SetupControls();
				
				// Create a persistent GameObject that runs the thing
				GameObject singleton = new GameObject("InputManager");
				DontDestroyOnLoad(singleton);
				_instance = singleton.AddComponent<InputManager>();		
			
				// Updates all controls
				StaticUpdate();
			}
			return _instance;
		}
	}
	
	// Updates all controls every frame
	private void Update()
	{
		StaticUpdate();
	}
#endregion
#region support_classes
	// A custom axis tied to an identifier that the user can call from elsewhere. Axes smooth their output
	public class CustomAxis
	{
		// A list of all inputs that feed into this axis
		private	ControlMap.Mapping		controllerAxis;
		private float					controllerDigital;
		private float					controllerScale;
		private KeyCode					keyLeft;
		private KeyCode					keyRight;
		private ScreenJoystick			screenJoystick;
		private Vector2					screenJoystickAxis;
			
		// Values
		private float	rawValue;
		private float	previousRawValue;
		private float	smoothedValue;
		private float	smoothingVelocity;
		private float	smoothIncreaseTime;
		private float	smoothDecreaseTime;
		
		// The constructor for the custom axis class. Set everything to 0, and make it smooth a little bit by default
		public CustomAxis()
		{
			// Set the inputs all to null
			controllerAxis		= ControlMap.Mapping.None;
			controllerDigital	= 0f;
			controllerScale		= 1f;
			keyLeft				= keyRight	= KeyCode.None;
			screenJoystick			= null;
			
			// Initialize the values back to 0
			rawValue = previousRawValue = 0f;
			smoothedValue		= 0f;
			smoothingVelocity	= 0f;
			smoothIncreaseTime = smoothDecreaseTime = 0.1f;
		}
		
		// Methods for associating inputs with the axis
		public void UseKeys(KeyCode left, KeyCode right)
		{
			keyLeft = left;
			keyRight = right;
		}
		
		public void UseControllerAxis(ControlMap.Mapping mapping, float scale = 1.0f, float digitalDeadzone = 0f)
		{
			// Associate the map to get inputs from
			controllerAxis = mapping;
			// Inverting and scaling the value are done via scale
			controllerScale = scale;
			// Whether or not to force digital outputs (at -1 or 1, nothing in between)
			controllerDigital = digitalDeadzone;
		}
		
		public void UseScreenJoystick(ScreenJoystick stick, Vector2 axis)
		{
			screenJoystick = stick;
			screenJoystickAxis = axis;
		}
		
		// Adjust how fast the axis' smoothing is
		public void SetSmoothingTime(float increaseTime, float decreaseTime)
		{
			smoothIncreaseTime = increaseTime;
			smoothDecreaseTime = decreaseTime;
		}
		
		// Force the value back to zero
		public void ResetSmoothing()
		{
			smoothedValue = 0f;
			smoothingVelocity = 0f;
		}
		
		// The update method, to be called every frame. Updates raw value and smoothed value
		public void Update()
		{
			// Values get tracked so we can tell when an axis crosses a theshold
			previousRawValue = rawValue;
			// Zeroed each frame and then summed from every source. Controller plus key can reach 2
			// before the clamp below.
			rawValue = 0;
			
			// Check for controller input first
			if(controllerAxis != ControlMap.Mapping.None)
			{
				float controllerValue = Input.GetAxisRaw(ControllerInspector.current.Mappings[controllerAxis].source);	// range -1 to 1, populated by Unity
				
				// Option to make the control digital (on or off)
				if(controllerDigital > 0)
					controllerValue = Mathf.Abs(controllerValue) > controllerDigital ? Mathf.Sign(controllerValue) : 0f;
				
				// Example: a reading of -0.7 with deadzone 0.6 becomes -1, and with scale -1 it
				// adds +1.
				rawValue += controllerValue * controllerScale;
			}
									
			// Check for keyboard input
			if(Input.GetKey(KeyLayoutInspector.current.keys[keyLeft]))
				rawValue -= 1;
			// Holding both keys cancels to 0.
			if(Input.GetKey(KeyLayoutInspector.current.keys[keyRight]))
				rawValue += 1;
			
			// Check for Mobile Joystick input
			if(screenJoystick != null && screenJoystick.enabled == true)
			{
				// The axis vector picks out one component of the stick position, e.g. (1,0) takes
				// x.
				rawValue += Vector2.Dot(screenJoystick.position,screenJoystickAxis);
			}
			
			// Ensure the value works in the range -1 to 1
			rawValue = Mathf.Clamp(rawValue, -1f,1f);
			
			// Use the same code that Unity does to smooth; apply different smoothing values depending on increasing or decreasing
			float smoothingTime = Mathf.Abs(rawValue) >= Mathf.Abs(smoothedValue) ? smoothIncreaseTime : smoothDecreaseTime;
			// Magnitude decides the time: moving from 0.2 toward 1 uses the increase time, and
			// releasing toward 0 uses the decrease time. SmoothDamp carries velocity between
			// frames, and ResetSmoothing clears it.
			smoothedValue = Mathf.SmoothDamp(smoothedValue, rawValue, ref smoothingVelocity, smoothingTime);
		}
		
		// Return raw axis value
		public float GetValueRaw()
		{
			return rawValue;
		}
		
		// Return smoothed axis value
		public float GetValue()
		{
			return smoothedValue;
		}
		
		// Return whether or not the axis crossed a certain threshold in the positive or negative direction
		public int PassedThreshold(float threshold)
		{
			// Fires only on the crossing frame. With threshold 0.9, going from 0.5 to 0.95 returns
			// 1, and holding at 0.95 returns 0 the next frame.
			if(previousRawValue < threshold && rawValue >= threshold)
			{
				return 1;
			}
			else if(previousRawValue > -threshold && rawValue <= -threshold)
			{
				return -1;
			}
			return 0;
		}
	}
	
	// A custom button. Much simpler class than Axis.
	public class CustomButton
	{
		// A list of all keys/buttons that map to this button
		private List<KeyCode>					keys;
		private List<ControlMap.Mapping>		unityButtons;
		
		// Values
		public bool	isPressed;
		public bool wasPressedThisFrame;

		// The constructor for the class, initializes values to false
		public CustomButton()
		{
			keys = new List<KeyCode>();
			unityButtons = new List<ControlMap.Mapping>();
			isPressed = false;
			wasPressedThisFrame = false;
		}
		
		// Associate a new key with the button
		public void AddKey(KeyCode code)
		{
			keys.Add(code);
		}
		
		// Associate a new Unity Input Mapping with the button
		public void AddButton(ControlMap.Mapping mapping)
		{
			unityButtons.Add(mapping);
		}
		
		// Check all inputs for button presses
		public void Update()
		{
			// Cleared every frame and then OR-ed over all keys and controller buttons, so any one
			// source sets the flag.
			isPressed = wasPressedThisFrame = false;
			
			// Check keyboard
			foreach(KeyCode k in keys)
			{
				KeyCode mappedInput = KeyLayoutInspector.current.keys[k];
			
				if(Input.GetKey(mappedInput))
				{
					isPressed = true;
				}
				if(Input.GetKeyDown(mappedInput))
				{
					wasPressedThisFrame = true;
				}
			}
			
			// Check controller
			foreach(ControlMap.Mapping mapping in unityButtons)
			{
				string s = ControllerInspector.current.Mappings[mapping].source;
				
				if(Input.GetButton(s))
				{
					isPressed = true;
				}
				if(Input.GetButtonDown(s))
				{
					wasPressedThisFrame = true;
				}
			}
		}
	}
#endregion
}
