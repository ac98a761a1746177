// Stand-in for the Unity engine (UnityEngine): RectTransform, the Transform of UI objects (anchored position is the local x/y).
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		[SerializeField]
		private Vector2 m_SizeDelta = new Vector2(100f, 100f);
		[SerializeField]
		private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set { m_SizeDelta = value; }
		}

		/// <summary>
		/// Unity measures the offsets from the anchors; here they are the rect's corners in the
		/// parent's local space.
		/// </summary>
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
	}
}
