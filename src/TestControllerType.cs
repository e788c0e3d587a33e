using UnityEngine;

[ExecuteInEditMode]
public class TestControllerType : MonoBehaviour {

	public bool test;
    // Update is called once per frame
    void Update () {

		// Inspector toggle used as a button: it clears itself after logging joystick names once,
		// in edit mode too.
		if(test)
		{
			test = false;
			string[] joys = Input.GetJoystickNames();
			for(int i = 0; i < joys.Length; i++)
			{
				Debug.Log(joys[i]);
			}
		}	
	}
}
