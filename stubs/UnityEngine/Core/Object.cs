// Stand-in for the Unity engine (UnityEngine): Object, the base of every engine object, with Unity's null for destroyed objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private static int s_NextInstanceID = 1;

		private string m_Name = "";
		private readonly int m_InstanceID = s_NextInstanceID++;
		internal bool destroyed;

		public string name
		{
			get
			{
				Component component = this as Component;
				return (object)component != null && (object)component.gameObject != null ? component.gameObject.name : m_Name;
			}
			set
			{
				Component component = this as Component;
				if (component != null)
					component.gameObject.name = value;
				else
					m_Name = value;
			}
		}

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID()
		{
			return m_InstanceID;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
				return false;
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return m_InstanceID;
		}

		/// <summary>
		/// Two destroyed objects count as equal here, since both count as null, even when they are
		/// different objects. Unity compares them by instance ID once neither reference is really
		/// null, so two different destroyed objects are unequal there.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object exists)
		{
			return exists != null;
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj != null)
				EngineHost.DestroyLater(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj != null)
				EngineHost.DestroyNow(obj);
		}

		/// <summary>
		/// The flag is set on the GameObject even when it has a parent. Unity applies
		/// DontDestroyOnLoad only to root GameObjects, or to components on them, and only logs a
		/// warning for a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject gameObject = target as GameObject;
			if (gameObject == null && target is Component)
				gameObject = ((Component)target).gameObject;
			if (gameObject != null)
				gameObject.dontDestroyOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original, null, false, null, null);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return Cloner.Instantiate(original, parent, false, null, null);
		}

		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
		{
			return Cloner.Instantiate(original, parent, instantiateInWorldSpace, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, null, false, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, parent);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)Instantiate((Object)original, parent, worldPositionStays);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Array.ConvertAll(FindObjectsOfType(typeof(T)), found => (T)found);
		}

		// Like Unity: only objects of the loaded scenes that are active in the hierarchy, never assets.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject gameObject in EngineHost.LiveGameObjects())
			{
				if (!gameObject.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(gameObject))
					found.Add(gameObject);
				foreach (Component component in gameObject.components)
				{
					if (type.IsInstanceOfType(component))
						found.Add(component);
				}
			}
			return found.ToArray();
		}
	}
}
