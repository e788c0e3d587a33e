// Stand-in for the Unity engine's RectTransform layout members, written for this project: anchors, pivot, size and anchored position over localPosition.
namespace UnityEngine
{
	public partial class RectTransform
	{
		[SerializeField]
		private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		[SerializeField]
		private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
		[SerializeField]
		private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
		[SerializeField]
		private Vector2 m_SizeDelta = new Vector2(100f, 100f);

		public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }
		public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }
		public Vector2 pivot { get { return m_Pivot; } }
		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }

		// Size is sizeDelta plus the share of the parent rect spanned by the anchors.
		public Rect rect
		{
			get
			{
				RectTransform par = parent as RectTransform;
				float w = m_SizeDelta.x, h = m_SizeDelta.y;
				if (par != null)
				{
					Rect pr = par.rect;
					w += pr.width * (m_AnchorMax.x - m_AnchorMin.x);
					h += pr.height * (m_AnchorMax.y - m_AnchorMin.y);
				}
				return new Rect(-m_Pivot.x * w, -m_Pivot.y * h, w, h);
			}
		}

		// The point in the parent rect that anchoredPosition is measured from.
		private Vector2 AnchorReference()
		{
			RectTransform par = parent as RectTransform;
			if (par == null)
				return Vector2.zero;
			Rect pr = par.rect;
			return new Vector2(pr.x + pr.width * Mathf.Lerp(m_AnchorMin.x, m_AnchorMax.x, m_Pivot.x),
				pr.y + pr.height * Mathf.Lerp(m_AnchorMin.y, m_AnchorMax.y, m_Pivot.y));
		}

		public Vector2 anchoredPosition
		{
			get
			{
				Vector3 p = localPosition;
				return new Vector2(p.x, p.y) - AnchorReference();
			}
			set
			{
				Vector2 p = value + AnchorReference();
				localPosition = new Vector3(p.x, p.y, localPosition.z);
			}
		}
	}
}
