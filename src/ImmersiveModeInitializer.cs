/*
 * On Awake, calls ImmersiveMode.AddCurrentActivity, which only returns false.
 */
using UnityEngine;

public class ImmersiveModeInitializer : MonoBehaviour {

	void Awake () {
		ImmersiveMode.AddCurrentActivity();
	}
}
