// Stand-in of the Unity engine (UnityEngine.GameObject, core module): plain, only the members the game
// calls; components, activation with Unity's Awake/OnEnable/OnDisable rules, tags, Find, messages.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal string m_Tag = "Untagged";
		internal int m_Layer;
		internal EngineScene m_Scene;   // authoritative on root objects only
		internal bool m_IsAsset;        // built by EngineLoop.BuildPrefab: no lifecycle, in no scene
		internal bool m_Loading;        // created in a scene build or a clone: lifecycle waits for it to end
		internal bool m_Destroying;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			m_Name = name;
			EngineLoop.Register(this);
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }

		public string tag
		{
			get { return m_Tag; }
			set { m_Tag = value; }
		}

		public bool CompareTag(string tag) { return m_Tag == tag; }

		public int layer
		{
			get { return m_Layer; }
			set { m_Layer = value; }
		}

		public Scene scene { get { return new Scene(transform.root.gameObject.m_Scene); } }

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			bool now = activeInHierarchy;
			if (was != now) EngineLoop.HierarchyActiveChanged(this, now);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			Component c = AddComponentInternal(componentType);
			EngineSerializer.InitFields(c, 0);
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null && !m_Loading && !m_IsAsset && activeInHierarchy) EngineLoop.Activate(mb);
			return c;
		}

		internal Component AddComponentInternal(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null && !m_IsAsset) EngineLoop.s_Behaviours.Add(mb);
			return c;
		}

		// GetComponent forms: the first (or every) component assignable to the type.
		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() { return Cast<T>(Collect(typeof(T), 0, true, false)); }
		public Component[] GetComponents(Type type) { return Collect(type, 0, true, false).ToArray(); }

		// InChildren: this object and its descendants, depth first; inactive objects only with includeInactive.
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			List<Component> found = Collect(typeof(T), 1, includeInactive, true);
			return found.Count > 0 ? (T)(object)found[0] : default(T);
		}

		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			List<Component> found = Collect(type, 1, includeInactive, true);
			return found.Count > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(Collect(typeof(T), 1, includeInactive, false)); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Collect(type, 1, includeInactive, false).ToArray(); }

		// InParent: this object and its ancestors; inactive objects only with includeInactive.
		public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }

		public T GetComponentInParent<T>(bool includeInactive)
		{
			List<Component> found = Collect(typeof(T), 2, includeInactive, true);
			return found.Count > 0 ? (T)(object)found[0] : default(T);
		}

		public Component GetComponentInParent(Type type)
		{
			List<Component> found = Collect(type, 2, false, true);
			return found.Count > 0 ? found[0] : null;
		}

		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive) { return Cast<T>(Collect(typeof(T), 2, includeInactive, false)); }

		static T[] Cast<T>(List<Component> list)
		{
			T[] result = new T[list.Count];
			for (int i = 0; i < list.Count; i++) result[i] = (T)(object)list[i];
			return result;
		}

		// where: 0 this object, 1 children, 2 parents.
		List<Component> Collect(Type type, int where, bool includeInactive, bool firstOnly)
		{
			List<Component> result = new List<Component>();
			if (where == 0) AddMatches(this, type, result, firstOnly);
			else if (where == 1) CollectInChildren(this, type, includeInactive, firstOnly, result);
			else
			{
				for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
				{
					if (includeInactive || t.m_GameObject.activeInHierarchy) AddMatches(t.m_GameObject, type, result, firstOnly);
					if (firstOnly && result.Count > 0) break;
				}
			}
			return result;
		}

		static void CollectInChildren(GameObject go, Type type, bool includeInactive, bool firstOnly, List<Component> result)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			AddMatches(go, type, result, firstOnly);
			foreach (Transform child in go.m_Transform.m_Children)
			{
				if (firstOnly && result.Count > 0) return;
				CollectInChildren(child.m_GameObject, type, includeInactive, firstOnly, result);
			}
		}

		static void AddMatches(GameObject go, Type type, List<Component> result, bool firstOnly)
		{
			foreach (Component c in go.m_Components)
			{
				if (!type.IsInstanceOfType(c)) continue;
				result.Add(c);
				if (firstOnly) return;
			}
		}

		// Find: the first active object of that name; a name with '/' is a path (leading '/': from a root).
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			bool fromRoot = name.StartsWith("/");
			foreach (GameObject go in EngineLoop.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				Transform t = go.m_Transform;
				int i = parts.Length - 1;
				while (i >= 0 && parts[i].Length > 0 && (object)t != null && t.m_GameObject.m_Name == parts[i])
				{
					t = t.m_Parent;
					i--;
				}
				bool matched = fromRoot ? i == 0 && (object)t == null : i < 0;
				if (matched) return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in EngineLoop.LiveObjects())
				if (go.m_Tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> result = new List<GameObject>();
			foreach (GameObject go in EngineLoop.LiveObjects())
				if (go.m_Tag == tag && go.activeInHierarchy) result.Add(go);
			return result.ToArray();
		}

		// Messages: every MonoBehaviour (enabled or not) of active objects that has the method.
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Deliver(new List<GameObject> { this }, methodName, value, options);
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			List<GameObject> targets = new List<GameObject>();
			AddSubtree(this, targets);
			Deliver(targets, methodName, parameter, options);
		}

		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			List<GameObject> targets = new List<GameObject>();
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent) targets.Add(t.m_GameObject);
			Deliver(targets, methodName, value, options);
		}

		internal static void AddSubtree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.m_Transform.m_Children) AddSubtree(child.m_GameObject, list);
		}

		void Deliver(List<GameObject> targets, string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets)
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb == null || mb.m_Destroyed) continue;
					if (EngineLoop.CallMessage(mb, methodName, value)) received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver && activeInHierarchy)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
