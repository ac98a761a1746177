// Stand-in for the Unity engine (UnityEngine): which fields Unity serializes, and the copy Instantiate makes of them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Serialization
	{
		private static readonly object Skip = new object();
		private static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

		// Public or [SerializeField] instance fields (inherited ones too, below the engine's base classes), not
		// [NonSerialized], readonly, const or delegates.
		internal static List<FieldInfo> Fields(Type type)
		{
			List<FieldInfo> fields;
			if (s_Fields.TryGetValue(type, out fields))
				return fields;
			fields = new List<FieldInfo>();
			for (Type current = type; current != null && current != typeof(object) && current != typeof(Object) && current != typeof(Component) && current != typeof(Behaviour) && current != typeof(MonoBehaviour) && current != typeof(Transform); current = current.BaseType)
			{
				foreach (FieldInfo field in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsInitOnly || field.IsNotSerialized || typeof(Delegate).IsAssignableFrom(field.FieldType))
						continue;
					if (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
						fields.Add(field);
				}
			}
			s_Fields[type] = fields;
			return fields;
		}

		private static bool IsSerializableClass(Type type)
		{
			return type.IsClass && !type.IsAbstract && (type.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Object).IsAssignableFrom(type) && type != typeof(string) && !type.IsArray && !typeof(Delegate).IsAssignableFrom(type);
		}

		private static bool IsList(Type type)
		{
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
		}

		// As Unity's serializer does: null fields of string, [Serializable] class, array or List type get an empty value.
		internal static void FillNullFields(object target)
		{
			foreach (FieldInfo field in Fields(target.GetType()))
			{
				if (field.GetValue(target) != null)
					continue;
				Type type = field.FieldType;
				if (type == typeof(string))
					field.SetValue(target, "");
				else if (type.IsArray && type.GetArrayRank() == 1)
					field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
				else if (IsList(type) || (IsSerializableClass(type) && type.GetConstructor(Type.EmptyTypes) != null))
					field.SetValue(target, Activator.CreateInstance(type));
			}
		}

		// Copies the serialized fields of original into copy; references to objects in map are replaced by their clones.
		internal static void CopyFields(object original, object copy, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo field in Fields(original.GetType()))
			{
				object value = CopyValue(field.GetValue(original), map, depth);
				if (value != Skip)
					field.SetValue(copy, value);
			}
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null)
				return null;
			Object unityObject = value as Object;
			if ((object)unityObject != null)
			{
				Object clone;
				return map.TryGetValue(unityObject, out clone) ? clone : unityObject;
			}
			// The copy takes the value's runtime type, whereas Unity's serializer uses the field's
			// declared type. Structs are copied as they stand, even ones Unity would not
			// serialize, with any references inside them shared.
			Type type = value.GetType();
			if (type.IsValueType || value is string)
				return value;
			if (depth > 10)
				return Skip;
			if (type.IsArray && type.GetArrayRank() == 1)
			{
				Array array = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyElement(array.GetValue(i), map, depth), i);
				return copy;
			}
			if (IsList(type))
			{
				IList list = (IList)value;
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object element in list)
					copy.Add(CopyElement(element, map, depth));
				return copy;
			}
			if (IsSerializableClass(type))
			{
				object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(type, true)
					: RuntimeHelpers.GetUninitializedObject(type);
				CopyFields(value, copy, map, depth + 1);
				return copy;
			}
			// Unity does not serialize other types: the copy keeps what its own initializer gave it.
			return Skip;
		}

		private static object CopyElement(object element, Dictionary<Object, Object> map, int depth)
		{
			object copy = CopyValue(element, map, depth + 1);
			return copy == Skip ? element : copy;
		}
	}
}
