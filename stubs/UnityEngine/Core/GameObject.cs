// Stand-in for the Unity engine (UnityEngine): GameObject, a named holder of components in the scene hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		internal bool dontDestroyOnLoad;
		private Transform m_Transform;
		private bool m_ActiveSelf = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.Attach(this);
			EngineHost.RegisterGameObject(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// This stub accepts any string as a tag, while Unity throws when the tag is not defined in
		/// the Tag Manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return m_ActiveSelf; } }

		// Prefab assets are never active in the hierarchy.
		public bool activeInHierarchy
		{
			get
			{
				if (!m_ActiveSelf)
					return false;
				Transform parent = m_Transform.parent;
				return parent != null ? parent.gameObject.activeInHierarchy : !isAsset;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			bool before = activeInHierarchy;
			m_ActiveSelf = value;
			if (activeInHierarchy != before)
				EngineHost.ActiveChanged(this, !before);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// Adds the components named by [RequireComponent] first, as Unity does.
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type required in new Type[] { require.m_Type0, require.m_Type1, require.m_Type2 })
				{
					if (required != null && GetComponent(required) == null)
						AddComponent(required);
				}
			}
			if (typeof(Transform).IsAssignableFrom(componentType))
				return ReplaceTransform(componentType);
			Component component = (Component)Activator.CreateInstance(componentType, true);
			Serialization.FillNullFields(component);
			component.Attach(this);
			EngineHost.Wake(component);
			return component;
		}

		// A RectTransform takes the place of the plain Transform (as for UI objects in Unity).
		internal Transform ReplaceTransform(Type transformType)
		{
			if (m_Transform.GetType() == transformType)
				return m_Transform;
			Transform replacement = (Transform)Activator.CreateInstance(transformType, true);
			replacement.TakeOver(m_Transform);
			components.Remove(replacement);
			components[components.IndexOf(m_Transform)] = replacement;
			m_Transform.destroyed = true;
			m_Transform = replacement;
			return replacement;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T)
					return (T)(object)component;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component component in components)
			{
				if (type.IsInstanceOfType(component))
					return component;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component component in components)
			{
				if (component is T)
					found.Add((T)(object)component);
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] found = GetComponentsInChildren<T>(includeInactive);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			CollectInChildren(this, includeInactive, found);
			return found.ToArray();
		}

		private static void CollectInChildren<T>(GameObject gameObject, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !gameObject.activeInHierarchy)
				return;
			found.AddRange(gameObject.GetComponents<T>());
			foreach (Transform child in gameObject.transform.children)
				CollectInChildren(child.gameObject, includeInactive, found);
		}

		public T GetComponentInParent<T>()
		{
			T[] found = GetComponentsInParent<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInParent<T>()
		{
			List<T> found = new List<T>();
			for (Transform current = m_Transform; current != null; current = current.parent)
			{
				if (current.gameObject.activeInHierarchy)
					found.AddRange(current.gameObject.GetComponents<T>());
			}
			return found.ToArray();
		}

		// A name, or a path of names ("Canvas/Panel/Button"; a leading '/' means from a root object). Active objects only.
		public static GameObject Find(string name)
		{
			bool fromRoot = name.StartsWith("/");
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject candidate in EngineHost.LiveGameObjects())
			{
				if (!candidate.activeInHierarchy)
					continue;
				Transform current = candidate.transform;
				int index = path.Length - 1;
				while (index >= 0 && current != null && current.name == path[index])
				{
					current = current.parent;
					index--;
				}
				if (index < 0 && (!fromRoot || current == null))
					return candidate;
			}
			return null;
		}

		/// <summary>
		/// In this stub, a tag that is not defined simply finds nothing. Unity, by contrast, throws
		/// a UnityException for it.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject candidate in EngineHost.LiveGameObjects())
			{
				if (candidate.activeInHierarchy && candidate.tag == tag)
					found.Add(candidate);
			}
			return found.ToArray();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!EngineHost.SendMessage(this, methodName, value, false) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
