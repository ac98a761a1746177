// Stand-in for the Unity engine (UnityEngine): base of the 2D colliders; shapes are axis-aligned and follow the transform's position and lossyScale.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		[SerializeField]
		private Vector2 m_Offset;
		[SerializeField]
		private bool m_IsTrigger;
		[SerializeField]
		private PhysicsMaterial2D m_SharedMaterial;

		public Vector2 offset
		{
			get { return m_Offset; }
			set { m_Offset = value; }
		}

		public bool isTrigger
		{
			get { return m_IsTrigger; }
			set { m_IsTrigger = value; }
		}

		public PhysicsMaterial2D sharedMaterial
		{
			get { return m_SharedMaterial; }
			set { m_SharedMaterial = value; }
		}

		// The Rigidbody2D on this object or the nearest parent.
		public Rigidbody2D attachedRigidbody
		{
			get { return GetComponentInParent<Rigidbody2D>(); }
		}

		public Bounds bounds
		{
			get
			{
				Vector2 center = WorldCenter;
				Vector2 halfSize = WorldHalfSize;
				return new Bounds(new Vector3(center.x, center.y, transform.position.z), new Vector3(halfSize.x * 2f, halfSize.y * 2f, 0f));
			}
		}

		// The transform's position plus the offset scaled by the transform's lossyScale (shapes do not turn).
		internal Vector2 WorldCenter
		{
			get
			{
				Vector3 position = transform.position;
				Vector3 scale = transform.lossyScale;
				return new Vector2(position.x + m_Offset.x * scale.x, position.y + m_Offset.y * scale.y);
			}
		}

		// Half the width and height of the shape's box in world units.
		internal virtual Vector2 WorldHalfSize
		{
			get { return Vector2.zero; }
		}

		// The radius in world units of a circle; below zero for a box.
		internal virtual float WorldRadius
		{
			get { return -1f; }
		}
	}
}
