// Stand-in of the Unity engine (UnityEngine.Object, core module): plain, only the members the game calls.
// Unity's "fake null" is kept: a destroyed object compares equal to null and is false as a bool.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Object
	{
		static int s_NextInstanceID = 1;

		internal readonly int m_InstanceID;
		internal string m_Name = "";
		internal bool m_Destroyed;

		public Object() { m_InstanceID = s_NextInstanceID++; }

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value; }

		public int GetInstanceID() { return m_InstanceID; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if ((object)o == null && other != null) return false;
			return CompareBaseObjects(this, o);
		}

		public override int GetHashCode() { return m_InstanceID; }

		static bool CompareBaseObjects(Object lhs, Object rhs)
		{
			bool lhsNull = (object)lhs == null;
			bool rhsNull = (object)rhs == null;
			if (lhsNull && rhsNull) return true;
			if (rhsNull) return lhs.m_Destroyed;
			if (lhsNull) return rhs.m_Destroyed;
			return ReferenceEquals(lhs, rhs);
		}

		public static bool operator ==(Object x, Object y) { return CompareBaseObjects(x, y); }
		public static bool operator !=(Object x, Object y) { return !CompareBaseObjects(x, y); }
		public static implicit operator bool(Object exists) { return !CompareBaseObjects(exists, null); }

		// Instantiate: see EngineSerializer for what a clone carries.
		public static Object Instantiate(Object original)
		{
			return EngineSerializer.Instantiate(original, null, false, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return Instantiate(original, parent, false);
		}

		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
		{
			return EngineSerializer.Instantiate(original, parent, instantiateInWorldSpace, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return EngineSerializer.Instantiate(original, null, true, true, position, rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			return EngineSerializer.Instantiate(original, parent, true, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

		// Destroyed at the end of the frame (or t seconds of game time later).
		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			EngineLoop.s_PendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t));
		}

		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (obj == null) return;
			EngineLoop.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObject;
			if ((object)go == null) return;
			if ((object)go.transform.m_Parent != null)
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			go.m_Scene = SceneManagement.SceneManager.DontDestroyScene();
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] all = FindObjectsOfType(typeof(T));
			T[] result = new T[all.Length];
			for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
			return result;
		}

		// Objects of active GameObjects in the loaded scenes (not prefabs), in creation order.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> result = new List<Object>();
			if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				foreach (ScriptableObject so in EngineLoop.s_ScriptableObjects)
					if (!so.m_Destroyed && type.IsInstanceOfType(so)) result.Add(so);
				return result.ToArray();
			}
			foreach (GameObject go in EngineLoop.s_GameObjects.ToArray())
			{
				if (go.m_Destroyed || go.m_IsAsset || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) result.Add(go);
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c)) result.Add(c);
			}
			return result.ToArray();
		}
	}
}
