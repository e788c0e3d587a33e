// Stand-in for the Unity engine's UI layout and scrolling (ScrollRect, LayoutElement, GridLayoutGroup), written for this project.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
		[SerializeField]
		private RectTransform m_Content;
		private Vector2 m_Normalized = new Vector2(0f, 1f);

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }

		// 0,0 shows the content's bottom-left, 1,1 its top-right (content anchored at the top left).
		public Vector2 normalizedPosition
		{
			get { return m_Normalized; }
			set
			{
				m_Normalized = new Vector2(Mathf.Clamp01(value.x), Mathf.Clamp01(value.y));
				if (m_Content == null)
					return;
				RectTransform view = transform as RectTransform;
				Rect c = m_Content.rect, v = view != null ? view.rect : new Rect(0f, 0f, 0f, 0f);
				float hiddenX = Mathf.Max(0f, c.width - v.width), hiddenY = Mathf.Max(0f, c.height - v.height);
				m_Content.localPosition = new Vector3(v.xMin - hiddenX * m_Normalized.x - c.xMin, v.yMax + hiddenY * (1f - m_Normalized.y) - c.yMax, m_Content.localPosition.z);
			}
		}

		public float horizontalNormalizedPosition
		{
			get { return m_Normalized.x; }
			set { normalizedPosition = new Vector2(value, m_Normalized.y); }
		}

		public float verticalNormalizedPosition
		{
			get { return m_Normalized.y; }
			set { normalizedPosition = new Vector2(m_Normalized.x, value); }
		}
	}

	public class LayoutElement : UIBehaviour
	{
		public float minWidth = -1f;
		public float minHeight = -1f;
	}

	// Lays its active children out in rows of cells from the top left, as many per row as fit.
	public class GridLayoutGroup : UIBehaviour
	{
		[SerializeField]
		private Vector2 m_CellSize = new Vector2(100f, 100f);

		public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }

		private void LateUpdate()
		{
			RectTransform self = transform as RectTransform;
			float width = self != null ? self.rect.width : 0f;
			int cols = Mathf.Max(1, Mathf.FloorToInt((width + 0.001f) / m_CellSize.x));
			int i = 0;
			foreach (Transform child in transform)
			{
				RectTransform rt = child as RectTransform;
				if (rt == null || !rt.gameObject.activeSelf)
					continue;
				rt.anchorMin = rt.anchorMax = new Vector2(0f, 1f);
				rt.sizeDelta = m_CellSize;
				rt.anchoredPosition = new Vector2((i % cols) * m_CellSize.x + rt.pivot.x * m_CellSize.x,
					-((i / cols) * m_CellSize.y + (1f - rt.pivot.y) * m_CellSize.y));
				i++;
			}
		}
	}
}
