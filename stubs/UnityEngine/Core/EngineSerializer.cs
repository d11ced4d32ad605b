// Stand-in of the Unity engine's serialization (no Unity class of this name): what a scene file or a
// prefab would give the game's objects.
// Serialized fields: public or [SerializeField] instance fields, not [NonSerialized], static or readonly,
// of a serializable type (primitive, enum, string, UnityEngine.Object, a [Serializable] class or struct,
// an engine value type, or an array / List<T> of those).
// - InitFields (AddComponent, ScriptableObject.CreateInstance): a null serialized string, array, list or
//   [Serializable] class field gets "", an empty array / list or a new instance (and so on inside it).
// - Instantiate: a GameObject is cloned with its children and components; serialized fields are copied
//   (plain data deeply), references to objects inside the cloned hierarchy point at their clones; the
//   root clone is named "<name>(Clone)". Awake / OnEnable of the clone run once it is complete.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // Unity's [Serializable] / [NonSerialized] markers are read, nothing is formatted

namespace UnityEngine
{
	internal static class EngineSerializer
	{
		const int kMaxDepth = 10;
		static readonly Assembly s_Engine = typeof(Object).Assembly;
		static readonly Assembly s_CoreLib = typeof(object).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		// ---- which fields ----

		static bool IsCore(Type t)
		{
			return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
				|| t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject) || t == typeof(ScriptableObject);
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		// A class or struct serialized by value (its fields): [Serializable] ones of the game and plug-ins,
		// and the engine's own value types (Vector3, Color, AnimationCurve, ...).
		static bool IsPlainData(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsArray || t.IsAbstract || t.IsInterface) return false;
			if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.Assembly == s_CoreLib || t.IsGenericType) return false;
			if (t.Assembly == s_Engine) return t.IsValueType || (t.Attributes & TypeAttributes.Serializable) != 0;
			return (t.Attributes & TypeAttributes.Serializable) != 0;
		}

		static bool IsSerializableElement(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsPlainData(t);
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
			if (IsList(t)) return IsSerializableElement(t.GetGenericArguments()[0]);
			return IsSerializableElement(t);
		}

		static Type ElementType(Type t) { return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0]; }

		// The fields a copy carries: serialized fields of the game's and plug-ins' classes; every field of
		// the engine's own classes (their state is native in Unity). Delegates set on a prefab in
		// public or [SerializeField] fields are carried too (as a persistent call would be).
		static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] found;
			if (s_Fields.TryGetValue(type, out found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; !IsCore(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (t.Assembly == s_Engine) { list.Add(f); continue; }
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (IsSerializable(f.FieldType) || typeof(Delegate).IsAssignableFrom(f.FieldType)) list.Add(f);
				}
			}
			found = list.ToArray();
			s_Fields[type] = found;
			return found;
		}

		static object New(Type t)
		{
			if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(t, true);
			return RuntimeHelpers.GetUninitializedObject(t);
		}

		// The value Unity gives a serialized field that holds nothing: "", an empty array or list, a new
		// plain object; null for object references.
		static object EmptyValue(Type t, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (IsList(t)) return Activator.CreateInstance(t);
			if (IsPlainData(t) && !t.IsValueType && depth < kMaxDepth)
			{
				object o = New(t);
				InitFields(o, depth + 1);
				return o;
			}
			return null;
		}

		// ---- AddComponent / CreateInstance ----

		internal static void InitFields(object obj, int depth)
		{
			if (depth > kMaxDepth || obj.GetType().Assembly == s_Engine) return;
			foreach (FieldInfo f in Fields(obj.GetType()))
			{
				Type ft = f.FieldType;
				if (typeof(Delegate).IsAssignableFrom(ft)) continue;
				object v = f.GetValue(obj);
				if (v == null) f.SetValue(obj, EmptyValue(ft, depth));
				else if (IsPlainData(ft) && ft.Assembly != s_Engine)
				{
					InitFields(v, depth + 1);
					if (ft.IsValueType) f.SetValue(obj, v);
				}
				else if ((ft.IsArray || IsList(ft)) && IsPlainData(ElementType(ft)) && !ElementType(ft).IsValueType)
				{
					IList items = (IList)v;
					for (int i = 0; i < items.Count; i++)
					{
						if (items[i] == null) items[i] = EmptyValue(ElementType(ft), depth + 1);
						else InitFields(items[i], depth + 1);
					}
				}
			}
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, Transform parent, bool worldSpace, bool placed, Vector3 position, Quaternion rotation)
		{
			if (original is GameObject || original is Component)
			{
				GameObject source = original as GameObject ?? ((Component)original).gameObject;
				Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
				List<GameObject> outer = EngineLoop.s_Deferred;
				List<GameObject> created = outer ?? new List<GameObject>();
				EngineLoop.s_Deferred = created;
				GameObject clone;
				try
				{
					clone = CloneHierarchy(source, map);
					Transform t = clone.m_Transform;
					Transform st = source.m_Transform;
					if ((object)parent != null)
					{
						t.SetParentRaw(parent);
						if (placed) { t.position = position; t.rotation = rotation; }
						else if (worldSpace) { t.position = st.position; t.rotation = st.rotation; }
					}
					else if (placed) { t.localPosition = position; t.localRotation = rotation; }
					else { t.localPosition = st.position; t.localRotation = st.rotation; }
				}
				finally { EngineLoop.s_Deferred = outer; }
				if (outer == null && !clone.m_IsAsset) EngineLoop.AwakeObjects(created);
				return map[original];
			}
			if (original is ScriptableObject)
			{
				ScriptableObject so = (ScriptableObject)New(original.GetType());
				so.m_Name = original.m_Name + "(Clone)";
				CopyFields(original, so, null, 0);
				EngineLoop.s_ScriptableObjects.Add(so);
				EngineLoop.CallMessage(so, "Awake", null);
				EngineLoop.CallMessage(so, "OnEnable", null);
				return so;
			}
			Object copy = (Object)New(original.GetType());
			copy.m_Name = original.m_Name + "(Clone)";
			CopyFields(original, copy, null, 0);
			return copy;
		}

		static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneNode(source, null, map, pairs);
			root.m_Name = source.m_Name + "(Clone)";
			foreach (KeyValuePair<Component, Component> pair in pairs)
			{
				if (pair.Key is Behaviour) ((Behaviour)pair.Value).m_Enabled = ((Behaviour)pair.Key).m_Enabled;
				CopyFields(pair.Key, pair.Value, map, 0);
			}
			return root;
		}

		static GameObject CloneNode(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(source.m_Name);
			go.m_ActiveSelf = source.m_ActiveSelf;
			go.m_Tag = source.m_Tag;
			go.m_Layer = source.m_Layer;
			map[source] = go;
			map[source.m_Transform] = go.m_Transform;
			Transform t = go.m_Transform;
			t.localPosition = source.m_Transform.localPosition;
			t.localRotation = source.m_Transform.localRotation;
			t.localScale = source.m_Transform.localScale;
			if ((object)parent != null) t.SetParentRaw(parent);
			foreach (Component c in source.m_Components)
			{
				if (c is Transform) continue;
				Component copy = go.AddComponentInternal(c.GetType());
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in source.m_Transform.m_Children) CloneNode(child.m_GameObject, t, map, pairs);
			return go;
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in Fields(source.GetType()))
			{
				object value = f.GetValue(source);
				if (value == null && f.DeclaringType.Assembly == s_Engine) f.SetValue(target, null);
				else f.SetValue(target, CopyValue(value, f.FieldType, map, depth));
			}
		}

		static object CopyValue(object value, Type declared, Dictionary<Object, Object> map, int depth)
		{
			if (value == null) return typeof(Delegate).IsAssignableFrom(declared) ? null : EmptyValue(declared, depth);
			Object obj = value as Object;
			if ((object)obj != null)
			{
				Object mapped;
				return map != null && map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			Delegate d = value as Delegate;
			if (d != null) return CopyDelegate(d, map);
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || depth > kMaxDepth) return value;
			if (t.IsValueType && t.Assembly == s_Engine) return value;
			if (t.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++) copy.SetValue(CopyValue(source.GetValue(i), t.GetElementType(), map, depth + 1), i);
				return copy;
			}
			if (IsList(t))
			{
				IList source = (IList)value;
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in source) copy.Add(CopyValue(item, t.GetGenericArguments()[0], map, depth + 1));
				return copy;
			}
			if (IsPlainData(t))
			{
				object copy = New(t);
				CopyFields(value, copy, map, depth + 1);
				return copy;
			}
			return value;
		}

		// A delegate whose target is inside the cloned hierarchy is bound to the target's clone.
		static Delegate CopyDelegate(Delegate d, Dictionary<Object, Object> map)
		{
			if (map == null) return d;
			Delegate result = null;
			foreach (Delegate single in d.GetInvocationList())
			{
				Object target = single.Target as Object;
				Object mapped;
				Delegate part = (object)target != null && map.TryGetValue(target, out mapped)
					? Delegate.CreateDelegate(single.GetType(), mapped, single.Method)
					: single;
				result = Delegate.Combine(result, part);
			}
			return result;
		}
	}
}
