// Stand-in for the Unity engine (UnityEngine): one contact point of a Collision2D.
namespace UnityEngine
{
	public struct ContactPoint2D
	{
		private Vector2 m_Point;
		private Vector2 m_Normal;
		private Collider2D m_Collider;
		private Collider2D m_OtherCollider;

		internal ContactPoint2D(Vector2 point, Vector2 normal, Collider2D collider, Collider2D otherCollider)
		{
			m_Point = point;
			m_Normal = normal;
			m_Collider = collider;
			m_OtherCollider = otherCollider;
		}

		// World position of the contact.
		public Vector2 point { get { return m_Point; } }

		// Points out of collider into otherCollider's side (the way otherCollider was pushed out).
		public Vector2 normal { get { return m_Normal; } }

		// The collider of the object that receives the message.
		public Collider2D otherCollider { get { return m_OtherCollider; } }
	}
}
