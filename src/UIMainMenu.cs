/*
 * Menu component whose Unity message handlers all have empty bodies, so it has no run-time effect.
 */
using UnityEngine;

public class UIMainMenu : MonoBehaviour
{
	private void OnEnable()
	{
	}

	private void OnApplicationFocus(bool focusStatus)
	{
	}

	private void OnApplicationPause(bool pauseStatus)
	{
	}

	private void Update()
	{
	}
}
