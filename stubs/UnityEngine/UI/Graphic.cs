// Stand-in for the Unity engine's UI graphics (Graphic, MaskableGraphic, Text, Image, CanvasRenderer, Canvas, CanvasGroup), written for this project: no drawing, only state.
using UnityEngine.EventSystems;

namespace UnityEngine
{
	// Nothing is drawn and nothing reads a Graphic's alpha, so none is kept.
	public class CanvasRenderer : Component
	{
		public void SetAlpha(float alpha)
		{
		}
	}

	public sealed class Canvas : Behaviour
	{
	}

	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField]
		private float m_Alpha = 1f;

		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public CanvasRenderer canvasRenderer
		{
			get
			{
				CanvasRenderer r = GetComponent<CanvasRenderer>();
				return r != null ? r : gameObject.AddComponent<CanvasRenderer>();
			}
		}

		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
		}
	}

	public class Text : Graphic
	{
		[SerializeField]
		private string m_Text = string.Empty;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
	}

	public class Image : Graphic
	{
		[SerializeField]
		private Sprite m_Sprite;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
	}
}
