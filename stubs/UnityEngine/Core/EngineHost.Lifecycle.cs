// Stand-in for the Unity engine (UnityEngine): the engine's side of EngineHost: the registry of objects, the messages
// (called by reflection), Awake/OnEnable/OnDisable, deferred Destroy and the order of the frame loop's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		private struct PendingDestroy
		{
			public Object target;
			public double time;
		}

		private static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		private static readonly Dictionary<Type, int> s_ExecutionOrder = new Dictionary<Type, int>();
		private static MonoBehaviour[] s_Ordered;
		private static readonly List<PendingDestroy> s_DestroyQueue = new List<PendingDestroy>();
		// While above 0 (a scene builder or an Instantiate runs), Awake/OnEnable wait in s_Pending.
		private static int s_DeferDepth;
		private static readonly List<Component> s_Pending = new List<Component>();
		private static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		internal static void RegisterGameObject(GameObject gameObject)
		{
			s_GameObjects.Add(gameObject);
		}

		internal static void RegisterComponent(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				s_Behaviours.Add(behaviour);
				s_Ordered = null;
			}
		}

		// Every GameObject not destroyed, in creation order (assets too: callers check activeInHierarchy).
		internal static IEnumerable<GameObject> LiveGameObjects()
		{
			for (int i = 0; i < s_GameObjects.Count; i++)
			{
				if (!s_GameObjects[i].destroyed)
					yield return s_GameObjects[i];
			}
		}

		private static List<GameObject> RootObjects()
		{
			return LiveGameObjects().Where(gameObject => gameObject.transform.parent == null && !gameObject.isAsset).ToList();
		}

		private static void Compact()
		{
			s_GameObjects.RemoveAll(gameObject => gameObject.destroyed);
			if (s_Behaviours.RemoveAll(behaviour => behaviour.destroyed) > 0)
				s_Ordered = null;
		}

		// Script execution order first, then creation order.
		private static MonoBehaviour[] Ordered()
		{
			if (s_Ordered == null)
			{
				s_Ordered = s_Behaviours.Where(behaviour => !behaviour.destroyed).OrderBy(behaviour =>
				{
					int order;
					s_ExecutionOrder.TryGetValue(behaviour.GetType(), out order);
					return order;
				}).ToArray();
			}
			return s_Ordered;
		}

		private static bool Runs(MonoBehaviour behaviour)
		{
			return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		private static void RunStarts()
		{
			bool started = true;
			while (started)
			{
				started = false;
				foreach (MonoBehaviour behaviour in Ordered())
				{
					if (!behaviour.started && behaviour.awoken && Runs(behaviour))
					{
						behaviour.started = true;
						started = true;
						Send(behaviour, "Start", null);
					}
				}
			}
		}

		private static void Broadcast(string message)
		{
			foreach (MonoBehaviour behaviour in Ordered())
			{
				if (behaviour.started && Runs(behaviour))
					Send(behaviour, message, null);
			}
		}

		// To every script on an active object (enabled or not), as Unity sends OnApplicationPause/OnApplicationQuit.
		private static void SendToAll(string message, object arg)
		{
			foreach (MonoBehaviour behaviour in Ordered())
			{
				if (!behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
					Send(behaviour, message, arg);
			}
		}

		// Awake (once) and OnEnable, when the component's object is active in the hierarchy.
		internal static void Wake(Component component)
		{
			if (s_DeferDepth > 0)
			{
				s_Pending.Add(component);
				return;
			}
			if (component.destroyed || !component.gameObject.activeInHierarchy)
				return;
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (!component.awoken)
			{
				component.awoken = true;
				if (behaviour != null)
					Send(behaviour, "Awake", null);
			}
			Behaviour switchable = component as Behaviour;
			if (switchable != null && switchable.enabledSelf && !switchable.live && !switchable.destroyed && switchable.gameObject.activeInHierarchy)
			{
				switchable.live = true;
				if (behaviour != null)
					Send(behaviour, "OnEnable", null);
			}
		}

		internal static void Sleep(Component component)
		{
			Behaviour switchable = component as Behaviour;
			if (switchable != null && switchable.live)
			{
				switchable.live = false;
				if (switchable is MonoBehaviour)
					Send((MonoBehaviour)switchable, "OnDisable", null);
			}
		}

		internal static void BeginDefer()
		{
			s_DeferDepth++;
		}

		internal static void EndDefer()
		{
			s_DeferDepth--;
			if (s_DeferDepth > 0)
				return;
			while (s_Pending.Count > 0)
			{
				Component[] pending = s_Pending.ToArray();
				s_Pending.Clear();
				foreach (Component component in pending)
					Wake(component);
			}
		}

		// The object and its children whose activeInHierarchy changed with it.
		private static List<GameObject> Affected(GameObject gameObject)
		{
			List<GameObject> affected = new List<GameObject>();
			Stack<GameObject> todo = new Stack<GameObject>();
			todo.Push(gameObject);
			while (todo.Count > 0)
			{
				GameObject current = todo.Pop();
				affected.Add(current);
				for (int i = current.transform.children.Count - 1; i >= 0; i--)
				{
					GameObject child = current.transform.children[i].gameObject;
					if (child.activeSelf)
						todo.Push(child);
				}
			}
			return affected;
		}

		// Called when a SetActive or SetParent changed gameObject's activeInHierarchy.
		internal static void ActiveChanged(GameObject gameObject, bool active)
		{
			foreach (GameObject current in Affected(gameObject))
			{
				foreach (Component component in current.components.ToArray())
				{
					if (active)
					{
						Wake(component);
					}
					else
					{
						Sleep(component);
						if (component is MonoBehaviour)
							Scheduler.Stop((MonoBehaviour)component, routine => true);
					}
				}
			}
		}

		internal static void DestroyLater(Object target, float delay)
		{
			PendingDestroy pending = new PendingDestroy();
			pending.target = target;
			pending.time = Time.s_Time + delay;
			s_DestroyQueue.Add(pending);
		}

		private static void RunDestroys()
		{
			while (true)
			{
				List<PendingDestroy> due = s_DestroyQueue.Where(pending => pending.time <= Time.s_Time + 1e-5).ToList();
				if (due.Count == 0)
					return;
				s_DestroyQueue.RemoveAll(pending => pending.time <= Time.s_Time + 1e-5);
				foreach (PendingDestroy pending in due)
					DestroyNow(pending.target);
			}
		}

		internal static void DestroyNow(Object target)
		{
			if (target.destroyed)
				return;
			GameObject gameObject = target as GameObject;
			Component component = target as Component;
			if (gameObject != null)
			{
				gameObject.transform.SetParentQuietly(null);
				DestroyHierarchy(gameObject, true);
			}
			else if (component is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + component.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
			}
			else if (component != null)
			{
				Sleep(component);
				if (component.awoken && component is MonoBehaviour)
					Send((MonoBehaviour)component, "OnDestroy", null);
				component.gameObject.components.Remove(component);
				Kill(component);
			}
			else
			{
				target.destroyed = true;
			}
		}

		// OnDisable, then OnDestroy (for components that were awake), then the whole hierarchy is null.
		private static void DestroyHierarchy(GameObject gameObject, bool messages)
		{
			List<GameObject> all = gameObject.GetComponentsInChildren<Transform>(true).Select(transform => transform.gameObject).ToList();
			if (messages)
			{
				foreach (GameObject current in all)
				{
					foreach (Component component in current.components.ToArray())
						Sleep(component);
				}
				foreach (GameObject current in all)
				{
					foreach (Component component in current.components.ToArray())
					{
						if (component.awoken && !component.destroyed && component is MonoBehaviour)
							Send((MonoBehaviour)component, "OnDestroy", null);
					}
				}
			}
			foreach (GameObject current in all)
			{
				foreach (Component component in current.components)
					Kill(component);
				current.destroyed = true;
			}
		}

		private static void Kill(Component component)
		{
			component.destroyed = true;
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				Scheduler.Stop(behaviour, routine => true);
				Scheduler.CancelInvokes(behaviour, null);
				s_Ordered = null;
			}
		}

		// The generic sender: the message to every MonoBehaviour of the object (disabled ones too, as Unity does for
		// trigger and collision messages). Used by the physics step and by the renderers' visibility check.
		internal static void SendPhysicsMessage(GameObject gameObject, string message, object arg)
		{
			SendMessage(gameObject, message, arg, true);
		}

		// Returns whether some component has the method.
		internal static bool SendMessage(GameObject gameObject, string message, object arg, bool activeOnly)
		{
			bool received = false;
			foreach (Component component in gameObject.components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null && !behaviour.destroyed && (!activeOnly || gameObject.activeInHierarchy))
					received |= Send(behaviour, message, arg);
			}
			return received;
		}

		// Calls the method (public or not, no parameter or one); a returned IEnumerator runs as a coroutine.
		// Exceptions are logged and the caller goes on, as in Unity.
		internal static bool Send(MonoBehaviour target, string message, object arg)
		{
			MethodInfo method = FindMethod(target.GetType(), message, arg != null);
			if (method == null)
				return false;
			IEnumerator routine = Invoke(target, method, arg) as IEnumerator;
			if (routine != null)
				Scheduler.Start(target, routine, null);
			return true;
		}

		// Calls the named method and returns what it returns (null when it is missing or throws).
		internal static object Call(MonoBehaviour target, string methodName, object arg)
		{
			MethodInfo method = FindMethod(target.GetType(), methodName, arg != null);
			return method != null ? Invoke(target, method, arg) : null;
		}

		internal static bool HasMethod(MonoBehaviour target, string methodName)
		{
			return FindMethod(target.GetType(), methodName, false) != null;
		}

		private static object Invoke(MonoBehaviour target, MethodInfo method, object arg)
		{
			object[] args = new object[0];
			ParameterInfo[] parameters = method.GetParameters();
			if (parameters.Length == 1)
			{
				Type type = parameters[0].ParameterType;
				args = new object[] { arg == null && type.IsValueType ? Activator.CreateInstance(type) : arg };
			}
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		// The most derived instance method of that name below MonoBehaviour; with an argument, one taking it is preferred.
		private static MethodInfo FindMethod(Type type, string name, bool withArgument)
		{
			Dictionary<string, MethodInfo[]> methods;
			if (!s_Methods.TryGetValue(type, out methods))
			{
				methods = new Dictionary<string, MethodInfo[]>();
				s_Methods[type] = methods;
			}
			MethodInfo[] found;
			if (!methods.TryGetValue(name, out found))
			{
				found = new MethodInfo[2];
				for (Type current = type; current != null && current != typeof(MonoBehaviour); current = current.BaseType)
				{
					foreach (MethodInfo method in current.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						int count = method.GetParameters().Length;
						if (method.Name == name && count < 2 && !method.IsGenericMethodDefinition && found[count] == null)
							found[count] = method;
					}
				}
				methods[name] = found;
			}
			if (withArgument)
				return found[1] ?? found[0];
			return found[0] ?? found[1];
		}
	}
}
