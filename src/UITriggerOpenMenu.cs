using UnityEngine;

/// <summary>
/// The on-screen menu button of touch devices: a finger put down inside its screen area asks
/// MenuActivator to open the menu.
/// </summary>
public class UITriggerOpenMenu : MonoBehaviour
{
	// In screen fractions from the bottom left: the top right corner.
	public Rect area = new Rect(0.9f, 0.85f, 0.1f, 0.15f);

	private bool hidden;

	public static void Initialize()
	{
		GameObject go = new GameObject("UITriggerOpenMenu");
		DontDestroyOnLoad(go);
		go.AddComponent<UITriggerOpenMenu>();
	}

	public void Hide()
	{
		hidden = true;
	}

	private void Update()
	{
		if (hidden)
		{
			return;
		}
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began && area.Contains(new Vector2(touch.position.x / Screen.width, touch.position.y / Screen.height)))
			{
				MenuActivator.triggerOpenMenu = true;
			}
		}
	}
}
