// Stand-in for the Unity engine's UI graphics (Graphic, MaskableGraphic, Text, Image, CanvasRenderer, Canvas, CanvasGroup), written for this project: no drawing, only state.
using UnityEngine.EventSystems;

namespace UnityEngine
{
	// Holds the alpha a Graphic is drawn with; a cross-fade is worked out from the clock when read.
	public class CanvasRenderer : Component
	{
		private float m_From = 1f, m_To = 1f, m_Start, m_Duration;
		private bool m_Unscaled;

		private float now { get { return m_Unscaled ? Time.unscaledTime : Time.time; } }

		public float GetAlpha()
		{
			if (m_Duration <= 0f)
				return m_To;
			return Mathf.Lerp(m_From, m_To, Mathf.Clamp01((now - m_Start) / m_Duration));
		}

		public void SetAlpha(float alpha)
		{
			m_From = m_To = alpha;
			m_Duration = 0f;
		}

		internal void FadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			m_From = GetAlpha();
			m_To = alpha;
			m_Unscaled = ignoreTimeScale;
			m_Start = now;
			m_Duration = duration;
		}
	}

	public sealed class Canvas : Behaviour
	{
	}

	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField]
		private float m_Alpha = 1f;
		[SerializeField]
		private bool m_Interactable = true;

		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField]
		private Color m_Color = Color.white;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }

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
			canvasRenderer.FadeAlpha(alpha, duration, ignoreTimeScale);
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		[SerializeField]
		private string m_Text = string.Empty;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
	}

	public class Image : MaskableGraphic
	{
		[SerializeField]
		private Sprite m_Sprite;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
	}
}
