using UnityEngine;

/// <summary>
/// The menu's sounds: moving back, up and down, selecting and refusing.
/// </summary>
public class MenuAudio : MonoBehaviour
{
	public void PlayBack()
	{
		AudioManager.Instance().Play2D("menu-back", 1f, 1f);
	}

	public void PlayUpRaw()
	{
		AudioManager.Instance().Play2D("menu-up", 1f, 1f);
	}

	public void PlayDownRaw()
	{
		AudioManager.Instance().Play2D("menu-down", 1f, 1f);
	}

	public void PlaySelectRaw()
	{
		AudioManager.Instance().Play2D("menu-select", 1f, 1f);
	}

	public void PlayErrorRaw()
	{
		AudioManager.Instance().Play2D("menu-error", 1f, 1f);
	}
}
