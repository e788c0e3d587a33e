// Stand-in for the Unity engine's immediate-mode GUI, GUITexture, and TextAsset, written for this project: nothing is drawn; the labels of the last frame are kept for the host's `show`.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		internal static readonly List<string> labels = new List<string>();

		public static void Label(Rect position, string text) { labels.Add(text); }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		// The on-screen rect: the transform's viewport position and scale, plus the pixel inset.
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position, s = transform.localScale;
			float x = (p.x - s.x * 0.5f) * Screen.width + pixelInset.x;
			float y = (p.y - s.y * 0.5f) * Screen.height + pixelInset.y;
			return new Rect(x, y, s.x * Screen.width + pixelInset.width, s.y * Screen.height + pixelInset.height).Contains(screenPosition);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string text)
		{
			this.text = text;
		}
	}
}
