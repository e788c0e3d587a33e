/*
 * Each time the object is enabled, turns input back on after `wait` seconds, using Invoke by
 * method name.
 */
using UnityEngine;

public class EnableInput : MonoBehaviour
{

	public float wait = 0.0f;

	void OnEnable()
	{
		Invoke("_EnableInput", wait);
	}

	void _EnableInput()
	{
		InputManager.Enable();
	}
}
