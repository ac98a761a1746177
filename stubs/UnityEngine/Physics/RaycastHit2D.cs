// Stand-in for the Unity engine (UnityEngine): the result of a 2D ray cast; converts to false when nothing was hit.
namespace UnityEngine
{
	public struct RaycastHit2D
	{
		private Collider2D m_Collider;
		private Vector2 m_Point;
		private Vector2 m_Normal;
		private float m_Distance;

		internal RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal, float distance)
		{
			m_Collider = collider;
			m_Point = point;
			m_Normal = normal;
			m_Distance = distance;
		}

		public Collider2D collider { get { return m_Collider; } }

		public Vector2 point { get { return m_Point; } }

		public float distance { get { return m_Distance; } }

		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.m_Collider != null;
		}
	}
}
