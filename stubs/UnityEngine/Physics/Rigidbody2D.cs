// Stand-in for the Unity engine (UnityEngine): a 2D body moved by Physics2D.Simulate (gravity, forces, velocity); it moves its Transform.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		[SerializeField]
		private float m_Mass = 1f;
		[SerializeField]
		private float m_GravityScale = 1f;
		[SerializeField]
		private float m_Drag;
		[SerializeField]
		private RigidbodyType2D m_BodyType = RigidbodyType2D.Dynamic;
		[SerializeField]
		private RigidbodyConstraints2D m_Constraints;
		[SerializeField]
		private bool m_Simulated = true;

		private Vector2 m_Velocity;
		private float m_AngularVelocity;
		private Vector2 m_Force;
		private float m_Torque;
		private bool m_HasMoveTarget;
		private Vector2 m_MoveTarget;

		public Vector2 velocity
		{
			get { return m_Velocity; }
			set { m_Velocity = value; }
		}

		// Degrees per second.
		public float angularVelocity
		{
			get { return m_AngularVelocity; }
			set { m_AngularVelocity = value; }
		}

		public float mass
		{
			get { return m_Mass; }
			set { m_Mass = Mathf.Max(value, 0.0001f); }
		}

		public float gravityScale
		{
			get { return m_GravityScale; }
			set { m_GravityScale = value; }
		}

		public RigidbodyType2D bodyType
		{
			get { return m_BodyType; }
			set { m_BodyType = value; }
		}

		public bool isKinematic
		{
			get { return m_BodyType == RigidbodyType2D.Kinematic; }
			set { m_BodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
		}

		public RigidbodyConstraints2D constraints
		{
			get { return m_Constraints; }
			set { m_Constraints = value; }
		}

		// A body that is not simulated and its colliders take no part in physics.
		public bool simulated
		{
			get { return m_Simulated; }
			set { m_Simulated = value; }
		}

		public Vector2 position
		{
			get { return transform.position; }
			// a teleport is the last word: it replaces a MovePosition still waiting for the next step
			set { m_HasMoveTarget = false; transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		// Degrees around z.
		public float rotation
		{
			get { return transform.eulerAngles.z; }
			set
			{
				Vector3 euler = transform.eulerAngles;
				transform.eulerAngles = new Vector3(euler.x, euler.y, value);
			}
		}

		// The centre of the attached solid colliders, relative to the body's position and rotation.
		public Vector2 centerOfMass
		{
			get
			{
				Vector2 sum = Vector2.zero;
				float area = 0f;
				foreach (Collider2D collider in GetComponentsInChildren<Collider2D>())
				{
					if (!collider.enabled || collider.isTrigger || collider.attachedRigidbody != this)
						continue;
					Vector2 halfSize = collider.WorldHalfSize;
					float a = Mathf.Max(halfSize.x * halfSize.y, 0.0001f);
					sum += collider.WorldCenter * a;
					area += a;
				}
				if (area == 0f)
					return Vector2.zero;
				Vector2 local = sum / area - position;
				return Rotate(local, -rotation);
			}
		}

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (m_BodyType != RigidbodyType2D.Dynamic)
				return;
			if (mode == ForceMode2D.Impulse)
				m_Velocity += force / m_Mass;
			else
				m_Force += force;
		}

		public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
		{
			if (m_BodyType != RigidbodyType2D.Dynamic)
				return;
			if (mode == ForceMode2D.Impulse)
				m_AngularVelocity += torque / Inertia() * Mathf.Rad2Deg;
			else
				m_Torque += torque;
		}

		// The body is moved there during the next physics step.
		public void MovePosition(Vector2 position)
		{
			m_HasMoveTarget = true;
			m_MoveTarget = position;
		}

		// A point given relative to the body (its position and rotation) in world space.
		public Vector2 GetRelativePoint(Vector2 relativePoint)
		{
			return position + Rotate(relativePoint, rotation);
		}

		// Applies gravity, the forces added since the last step and drag to the velocities, then the constraints.
		internal void IntegrateVelocity(float dt)
		{
			if (m_BodyType == RigidbodyType2D.Dynamic)
			{
				m_Velocity += (Physics2D.gravity * m_GravityScale + m_Force / m_Mass) * dt;
				m_Velocity *= 1f / (1f + dt * m_Drag);
				m_AngularVelocity += m_Torque / Inertia() * Mathf.Rad2Deg * dt;
			}
			m_Force = Vector2.zero;
			m_Torque = 0f;
			if ((m_Constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
				m_Velocity.x = 0f;
			if ((m_Constraints & RigidbodyConstraints2D.FreezePositionY) != 0)
				m_Velocity.y = 0f;
			if ((m_Constraints & RigidbodyConstraints2D.FreezeRotation) != 0)
				m_AngularVelocity = 0f;
		}

		// How far the body moves this step: to the MovePosition target if one was given, else by its velocity.
		internal Vector2 TakeStepMove(float dt)
		{
			Vector2 move = m_Velocity * dt;
			if (m_HasMoveTarget)
			{
				move = m_MoveTarget - position;
				m_HasMoveTarget = false;
			}
			if ((m_Constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
				move.x = 0f;
			if ((m_Constraints & RigidbodyConstraints2D.FreezePositionY) != 0)
				move.y = 0f;
			return move;
		}

		internal bool CanMoveOnAxis(int axis)
		{
			if (m_BodyType != RigidbodyType2D.Dynamic)
				return false;
			RigidbodyConstraints2D freeze = axis == 0 ? RigidbodyConstraints2D.FreezePositionX : RigidbodyConstraints2D.FreezePositionY;
			return (m_Constraints & freeze) == 0;
		}

		// Moment of inertia of a box around the attached colliders, with this body's mass.
		private float Inertia()
		{
			Vector2 size = Vector2.zero;
			foreach (Collider2D collider in GetComponentsInChildren<Collider2D>())
			{
				if (collider.attachedRigidbody != this)
					continue;
				Vector2 halfSize = collider.WorldHalfSize;
				size = new Vector2(Mathf.Max(size.x, halfSize.x * 2f), Mathf.Max(size.y, halfSize.y * 2f));
			}
			return Mathf.Max(m_Mass * (size.x * size.x + size.y * size.y) / 12f, 0.0001f);
		}

		private static Vector2 Rotate(Vector2 v, float degrees)
		{
			float rad = degrees * Mathf.Deg2Rad;
			float cos = Mathf.Cos(rad);
			float sin = Mathf.Sin(rad);
			return new Vector2(v.x * cos - v.y * sin, v.x * sin + v.y * cos);
		}
	}
}
