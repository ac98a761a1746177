// Stand-in for the Unity engine (UnityEngine): an axis-aligned box collider.
namespace UnityEngine
{
	public class BoxCollider2D : Collider2D
	{
		[SerializeField]
		private Vector2 m_Size = new Vector2(1f, 1f);

		public Vector2 size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}

		internal override Vector2 WorldHalfSize
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return new Vector2(Mathf.Abs(m_Size.x * scale.x) * 0.5f, Mathf.Abs(m_Size.y * scale.y) * 0.5f);
			}
		}
	}
}
