// Stand-in for the Unity engine (UnityEngine): RectTransform, the Transform of UI objects (anchored position is the local x/y).
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		[SerializeField]
		private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		[SerializeField]
		private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
		[SerializeField]
		private Vector2 m_SizeDelta = new Vector2(100f, 100f);
		[SerializeField]
		private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 anchorMin
		{
			get { return m_AnchorMin; }
			set { m_AnchorMin = value; }
		}

		public Vector2 anchorMax
		{
			get { return m_AnchorMax; }
			set { m_AnchorMax = value; }
		}

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set { m_SizeDelta = value; }
		}

		public Vector2 pivot
		{
			get { return m_Pivot; }
			set { m_Pivot = value; }
		}

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
			set
			{
				Vector2 change = value - offsetMin;
				m_SizeDelta -= change;
				anchoredPosition += Vector2.Scale(change, Vector2.one - m_Pivot);
			}
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
			set
			{
				Vector2 change = value - offsetMax;
				m_SizeDelta += change;
				anchoredPosition += Vector2.Scale(change, m_Pivot);
			}
		}

		// Size = the parent's size over the anchors plus sizeDelta (a root takes sizeDelta).
		public Rect rect
		{
			get
			{
				Vector2 size = m_SizeDelta;
				RectTransform parentRect = parent as RectTransform;
				if (parentRect != null)
					size += Vector2.Scale(parentRect.rect.size, m_AnchorMax - m_AnchorMin);
				return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
			}
		}
	}
}
