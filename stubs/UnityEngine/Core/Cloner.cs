// Stand-in for the Unity engine (UnityEngine): Object.Instantiate, a deep copy of a GameObject hierarchy whose references
// into the copied hierarchy point to the copies.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Copies a GameObject hierarchy depth-first, mapping each original object and component to its
	/// copy, so the fields copied afterwards point into the clone. Awake and OnEnable wait until
	/// the copy is placed. An original that is not a GameObject or a component gets only a shallow
	/// field copy.
	/// </summary>
	internal static class Cloner
	{
		// parent: the clone's parent; worldSpace: keep the original's world place under it; position/rotation: world place.
		internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject originalObject = original as GameObject;
			if (originalObject == null && original is Component)
				originalObject = ((Component)original).gameObject;
			if (originalObject == null)
				return CloneAsset(original);

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component[]> pairs = new List<Component[]>();
			EngineHost.BeginDefer();
			try
			{
				GameObject clone = CloneHierarchy(originalObject, map, pairs);
				clone.name = originalObject.name + "(Clone)";
				foreach (Component[] pair in pairs)
				{
					Serialization.CopyFields(pair[0], pair[1], map, 0);
					Serialization.FillNullFields(pair[1]);
				}
				Transform transform = clone.transform;
				if (parent != null)
				{
					if (worldSpace || position.HasValue)
					{
						Vector3 worldPosition = position ?? originalObject.transform.position;
						Quaternion worldRotation = rotation ?? originalObject.transform.rotation;
						transform.SetParentQuietly(parent);
						transform.position = worldPosition;
						transform.rotation = worldRotation;
					}
					else
					{
						transform.SetParentQuietly(parent);
					}
				}
				else
				{
					transform.position = position ?? originalObject.transform.position;
					transform.rotation = rotation ?? originalObject.transform.rotation;
				}
				foreach (Component[] pair in pairs)
					EngineHost.Wake(pair[1]);
				return map[original];
			}
			finally
			{
				EngineHost.EndDefer();
			}
		}

		private static GameObject CloneHierarchy(GameObject original, Dictionary<Object, Object> map, List<Component[]> pairs)
		{
			GameObject clone = new GameObject(original.name);
			clone.tag = original.tag;
			clone.layer = original.layer;
			clone.hideFlags = original.hideFlags;
			if (!original.activeSelf)
				clone.SetActive(false);
			map[original] = clone;
			Transform transform = clone.transform;
			if (original.transform.GetType() != typeof(Transform))
				transform = clone.ReplaceTransform(original.transform.GetType());
			transform.CopyLocal(original.transform);
			foreach (Component component in original.components)
			{
				Component copy = component is Transform ? transform : (Component)Activator.CreateInstance(component.GetType(), true);
				if (!(component is Transform))
					copy.Attach(clone);
				Behaviour behaviour = component as Behaviour;
				if (behaviour != null)
					((Behaviour)copy).enabledSelf = behaviour.enabledSelf;
				map[component] = copy;
				pairs.Add(new Component[] { component, copy });
			}
			foreach (Transform child in original.transform.children)
			{
				GameObject childClone = CloneHierarchy(child.gameObject, map, pairs);
				childClone.transform.SetParentQuietly(transform);
			}
			return clone;
		}

		// Other engine objects (sprites, clips, ...): a shallow copy.
		private static Object CloneAsset(Object original)
		{
			Object clone = (Object)Activator.CreateInstance(original.GetType(), true);
			Serialization.CopyFields(original, clone, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), 0);
			clone.name = original.name + "(Clone)";
			return clone;
		}
	}
}
