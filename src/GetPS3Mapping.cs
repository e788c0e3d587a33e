/*
 * Draws an on-screen controller diagnostic. It shows the first connected joystick's name, then one
 * row per joystick button 0 to 15 saying on or off with the control its label assigns, then both
 * thumbsticks' raw axes. Rows stack downward 20 pixels apart from y 40, and count holds the button
 * number printed in each row.
 */
using UnityEngine;

public class GetPS3Mapping : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// OnGUI runs at least once per GUI event, so every row is rebuilt from live input on each call
	/// and nothing is stored between calls.
	/// </summary>
	void OnGUI () {

		// GetJoystickNames is empty when nothing is connected, so the index is guarded and "none"
		// is shown instead.
		GUI.Label(new Rect(20,20,400,20), "Active Joystick: "+(Input.GetJoystickNames().Length > 0 ? Input.GetJoystickNames()[0] : "none")+".");
		// The row position and the printed button number advance together after each row, so count
		// matches the JoystickButton code being tested.
		float yOffSet = 40;
		int count = 0;

		// GetKey stays true for every frame the button is held, so the row reads "on" for as long
		// as the button is down.
		if(Input.GetKey(KeyCode.JoystickButton0)){
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
						+count+" on: Select");
		}else{
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" off: Select");
		}
		yOffSet+=20;
		count++;

		// Buttons 1 and 2 are labelled as the stick presses and button 3 as Start.
		if(Input.GetKey(KeyCode.JoystickButton1)){
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" on: Left Joystick Press");
		}else{
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" off: Left Joystick Press");
		}
		yOffSet+=20;
		count++;

		if(Input.GetKey(KeyCode.JoystickButton2)){
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" on: Right Joystick Press");
		}else{
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" off: Right Joystick Press");
		}
		yOffSet+=20;
		count++;

		if(Input.GetKey(KeyCode.JoystickButton3)){
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" on: Start");
		}else{
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" off: Start");
		}
		yOffSet+=20;
		count++;

		// Buttons 4 to 7 are labelled as the four pad directions.
		if(Input.GetKey(KeyCode.JoystickButton4)){
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" on: D-Pad Up");
		}else{
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" off: D-Pad Up");
		}
		yOffSet+=20;
		count++;

		if(Input.GetKey(KeyCode.JoystickButton5)){
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" on: D-Pad Right");
		}else{
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" off: D-Pad Right");
		}
		yOffSet+=20;
		count++;

		if(Input.GetKey(KeyCode.JoystickButton6)){
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" on: D-Pad Down");
		}else{
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" off: D-Pad Down");
		}
		yOffSet+=20;
		count++;

		if(Input.GetKey(KeyCode.JoystickButton7)){
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" on: D-Pad Left");
		}else{
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" off: D-Pad Left");
		}
		yOffSet+=20;
		count++;

		// Buttons 8 to 11 are labelled as the triggers and bumpers.
		if(Input.GetKey(KeyCode.JoystickButton8)){
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" on: Left Trigger");
		}else{
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" off: Left Trigger");
		}
		yOffSet+=20;
		count++;

		if(Input.GetKey(KeyCode.JoystickButton9)){
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" on: Right Trigger");
		}else{
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" off: Right Trigger");
		}
		yOffSet+=20;
		count++;

		if(Input.GetKey(KeyCode.JoystickButton10)){
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" on: Left Bumper");
		}else{
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" off: Left Bumper");
		}
		yOffSet+=20;
		count++;

		if(Input.GetKey(KeyCode.JoystickButton11)){
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" on: Right Bumper");
		}else{
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" off: Right Bumper");
		}
		yOffSet+=20;
		count++;

		// Buttons 12 to 15 are labelled as the four face buttons, each under three naming schemes.
		if(Input.GetKey(KeyCode.JoystickButton12)){
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" on: Green / Triangle / Upward");
		}else{
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" off: Green / Triangle / Upward");
		}
		yOffSet+=20;
		count++;

		if(Input.GetKey(KeyCode.JoystickButton13)){
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" on: Red / Circle / Rightward");
		}else{
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" off: Red / Circle / Rightward");
		}
		yOffSet+=20;
		count++;

		if(Input.GetKey(KeyCode.JoystickButton14)){
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" on: Blue / X / Downward");
		}else{
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" off: Blue / X / Downward");
		}
		yOffSet+=20;
		count++;

		if(Input.GetKey(KeyCode.JoystickButton15)){
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" on: Pink / Square / Leftward");
		}else{
			GUI.Label(new Rect(20,yOffSet,500,20), "Joy button "
			          	+count+" off: Pink / Square / Leftward");
		}
		yOffSet+=20;
		count++;

		// Raw axis values skip input smoothing, so they show the stick exactly. Axis names such as
		// L_XAxis_0 must exist in the project's input settings, or GetAxisRaw throws.
		GUI.Label(new Rect(20,yOffSet,500,20), "Left Thumbstick: "+
		          	(Input.GetAxisRaw("L_XAxis_0"))
		          	+","+
		          	(Input.GetAxisRaw("L_YAxis_0")));
		// count is not advanced here because the stick rows print no button number.
		yOffSet+=20;

		GUI.Label(new Rect(20,yOffSet,500,20), "Rite Thumbstick: "+
		          	(Input.GetAxisRaw("R_XAxis_0"))
		          	+","+
		          	(Input.GetAxisRaw("R_YAxis_0")));
			
	}
}
