// Stand-in for the Unity engine (UnityEngine): 2D ray; the direction is kept normalized.
namespace UnityEngine
{
	public struct Ray2D
	{
		Vector2 m_Origin;
		Vector2 m_Direction;

		public Ray2D(Vector2 origin, Vector2 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector2 origin { get { return m_Origin; } set { m_Origin = value; } }
		public Vector2 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
	}
}
