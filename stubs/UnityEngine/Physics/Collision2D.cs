// Stand-in for the Unity engine (UnityEngine): what OnCollisionEnter2D/Stay2D/Exit2D receive about the other collider.
namespace UnityEngine
{
	public class Collision2D
	{
		private Collider2D m_Collider;
		private Collider2D m_OtherCollider;
		private Rigidbody2D m_Rigidbody;
		private Vector2 m_RelativeVelocity;
		private ContactPoint2D[] m_Contacts;

		internal Collision2D(Collider2D collider, Collider2D otherCollider, Rigidbody2D rigidbody, Vector2 relativeVelocity, ContactPoint2D[] contacts)
		{
			m_Collider = collider;
			m_OtherCollider = otherCollider;
			m_Rigidbody = rigidbody;
			m_RelativeVelocity = relativeVelocity;
			m_Contacts = contacts;
		}

		// The collider that was hit (the other object's).
		public Collider2D collider { get { return m_Collider; } }

		public GameObject gameObject { get { return m_Collider != null ? m_Collider.gameObject : null; } }

		// Empty in OnCollisionExit2D, as in Unity.
		public ContactPoint2D[] contacts { get { return m_Contacts; } }
	}
}
