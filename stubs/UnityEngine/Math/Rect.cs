// Stand-in for the Unity engine (UnityEngine): 2D rectangle given by x, y (the minimum corner), width and height.
namespace UnityEngine
{
	public struct Rect
	{
		float m_XMin;
		float m_YMin;
		float m_Width;
		float m_Height;

		public Rect(float x, float y, float width, float height)
		{
			m_XMin = x;
			m_YMin = y;
			m_Width = width;
			m_Height = height;
		}

		public float x { get { return m_XMin; } set { m_XMin = value; } }

		public Vector2 size { get { return new Vector2(m_Width, m_Height); } }
	}
}
