using UnityEngine;

/// <summary>
/// Tints the renderers of its platform with the colour of the Button that drives it. Button.Start
/// sets button and calls Start by hand; Unity's own call before that finds no button.
/// </summary>
public class ChangeColorOfPlatform : MonoBehaviour
{
	public Button button;
	// Indexed by Button.Color: Blue, Red, Yellow.
	public Color[] colors = { new Color(0.25f, 0.55f, 1f), new Color(1f, 0.3f, 0.25f), new Color(1f, 0.85f, 0.2f) };

	public void Start()
	{
		if (button == null) return;
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			r.material.color = colors[(int)button.color];
		}
	}
}
