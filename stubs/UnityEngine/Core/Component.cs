// Stand-in for the Unity engine (UnityEngine): Component, the base of everything attached to a GameObject.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Holds the owning GameObject, which Attach sets and registers, and forwards the tag, lookup
	/// and SendMessage calls to it.
	/// </summary>
	public class Component : Object
	{
		private GameObject m_GameObject;
		// Awake has run (for a MonoBehaviour; for others: the object has been active).
		internal bool awoken;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		internal void Attach(GameObject gameObject)
		{
			m_GameObject = gameObject;
			gameObject.components.Add(this);
			EngineHost.RegisterComponent(this);
		}

		public bool CompareTag(string tag)
		{
			return m_GameObject.tag == tag;
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return m_GameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return m_GameObject.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return m_GameObject.GetComponentInParent<T>();
		}

		public T[] GetComponentsInParent<T>()
		{
			return m_GameObject.GetComponentsInParent<T>();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			m_GameObject.SendMessage(methodName, value, options);
		}
	}
}
