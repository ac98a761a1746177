// Stand-in for the Unity engine (UnityEngine): Transform, position, rotation and scale in a parent/child hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private Vector3 m_LocalPosition = Vector3.zero;
		private Quaternion m_LocalRotation = Quaternion.identity;
		private Vector3 m_LocalScale = Vector3.one;
		private Transform m_Parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 position
		{
			get { return m_Parent != null ? m_Parent.TransformPoint(m_LocalPosition) : m_LocalPosition; }
			set { m_LocalPosition = m_Parent != null ? m_Parent.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return m_Parent != null ? m_Parent.rotation * m_LocalRotation : m_LocalRotation; }
			set { m_LocalRotation = m_Parent != null ? Quaternion.Inverse(m_Parent.rotation) * value : value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		// The world scale, ignoring the skew a rotated parent can give (as Unity's lossyScale).
		public Vector3 lossyScale
		{
			get { return m_Parent != null ? Vector3.Scale(m_Parent.lossyScale, m_LocalScale) : m_LocalScale; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
			set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public int childCount { get { return children.Count; } }

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == m_Parent)
				return;
			bool activeBefore = gameObject.activeInHierarchy;
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			SetParentQuietly(parent);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = parent != null ? parent.lossyScale : Vector3.one;
				m_LocalScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
			if (gameObject.activeInHierarchy != activeBefore)
				EngineHost.ActiveChanged(gameObject, !activeBefore);
		}

		// Moves this into parent's children without keeping the world position and without messages.
		internal void SetParentQuietly(Transform parent)
		{
			if (m_Parent != null)
				m_Parent.children.Remove(this);
			m_Parent = parent;
			if (parent != null)
				parent.children.Add(this);
		}

		// This replaces old (a RectTransform taking the place of a Transform): same values, same place in the hierarchy.
		internal void TakeOver(Transform old)
		{
			Attach(old.gameObject);
			m_LocalPosition = old.m_LocalPosition;
			m_LocalRotation = old.m_LocalRotation;
			m_LocalScale = old.m_LocalScale;
			m_Parent = old.m_Parent;
			if (m_Parent != null)
				m_Parent.children[m_Parent.children.IndexOf(old)] = this;
			children.AddRange(old.children);
			foreach (Transform child in children)
				child.m_Parent = this;
		}

		internal void CopyLocal(Transform original)
		{
			m_LocalPosition = original.m_LocalPosition;
			m_LocalRotation = original.m_LocalRotation;
			m_LocalScale = original.m_LocalScale;
		}

		private static float Divide(float value, float by)
		{
			return by != 0f ? value / by : value;
		}

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, while Unity
		/// throws a UnityException.
		/// </summary>
		public Transform GetChild(int index)
		{
			return children[index];
		}

		// A child by name, or a path of names ("Arm/Hand").
		public Transform Find(string n)
		{
			Transform current = this;
			foreach (string part in n.Split('/'))
			{
				current = current.children.Find(child => child.name == part);
				if (current == null)
					return null;
			}
			return current;
		}

		public Transform FindChild(string n)
		{
			return Find(n);
		}

		/// <summary>
		/// Iterates over a copy of the children taken when the loop starts, so reparenting or
		/// destroying children inside a foreach does not skip any. Unity's enumerator reads the
		/// children by index as it goes.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		}

		public void Rotate(Vector3 eulers)
		{
			Rotate(eulers, Space.Self);
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion turn = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self)
				m_LocalRotation = m_LocalRotation * turn;
			else
				rotation = turn * rotation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
		}

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position);
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 inParent = m_LocalRotation * Vector3.Scale(m_LocalScale, position) + m_LocalPosition;
			return m_Parent != null ? m_Parent.TransformPoint(inParent) : inParent;
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 inParent = m_Parent != null ? m_Parent.InverseTransformPoint(position) : position;
			Vector3 unrotated = Quaternion.Inverse(m_LocalRotation) * (inParent - m_LocalPosition);
			return new Vector3(Divide(unrotated.x, m_LocalScale.x), Divide(unrotated.y, m_LocalScale.y), Divide(unrotated.z, m_LocalScale.z));
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}
	}
}
