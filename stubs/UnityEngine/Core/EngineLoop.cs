// Stand-in of the Unity engine's player loop (no Unity class of this name): the start and the tests run
// frames through it. Deterministic: time advances by a fixed step per frame, never by the wall clock.
//
// One Frame():
//   1. time advances (unscaled by Time.fixedDeltaTime, game time by that times Time.timeScale)
//   2. pending scene loads / unloads (SceneManager)
//   3. Start of behaviours that are enabled and not started yet (Awake / OnEnable ran at creation)
//   4. FixedUpdate (once a frame, not while timeScale is 0), then coroutines waiting on WaitForFixedUpdate
//   5. Update, then coroutines waiting on null / WaitForSeconds / WaitUntil / WaitWhile / an operation
//   6. Invoke / InvokeRepeating timers that are due
//   7. LateUpdate, then coroutines waiting on WaitForEndOfFrame
//   8. objects passed to Destroy (whose delay has run out) are destroyed; key presses / releases of
//      the frame are forgotten (Input.EndFrame)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static partial class EngineLoop
	{
		internal const double TimeEpsilon = 1e-5;

		internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<ScriptableObject> s_ScriptableObjects = new List<ScriptableObject>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, double>> s_PendingDestroy = new List<KeyValuePair<Object, double>>();
		static readonly List<InvokeTimer> s_Invokes = new List<InvokeTimer>();
		internal static long s_Stamp;
		static long s_InvokeSeq;
		static int s_PrefabDepth;
		// Objects created while a scene is built or an object is cloned: their messages wait for the end.
		internal static List<GameObject> s_Deferred;

		sealed class InvokeTimer
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float repeatRate;
			public long seq;
			public bool removed;
		}

		/// <summary>Runs one frame.</summary>
		public static void Frame()
		{
			double step = (double)(decimal)Time.fixedDeltaTime;
			double scaled = step * Time.timeScale;
			Time.s_FrameCount++;
			Time.s_UnscaledDeltaTime = (float)step;
			Time.s_DeltaTime = (float)scaled;
			Time.s_UnscaledTime += step;
			Time.s_Time += scaled;

			SceneManager.ProcessPending();
			RunStarts();
			if (Time.timeScale > 0f)
			{
				Time.s_FixedTime += scaled;
				CallAll("FixedUpdate");
				Resume(Coroutine.Wait.FixedUpdate);
			}
			CallAll("Update");
			Resume(Coroutine.Wait.NextFrame);
			RunInvokes();
			CallAll("LateUpdate");
			Resume(Coroutine.Wait.EndOfFrame);
			RunDestroys();
			Input.EndFrame();

			s_GameObjects.RemoveAll(g => g.m_Destroyed);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			s_ScriptableObjects.RemoveAll(s => s.m_Destroyed);
			s_Coroutines.RemoveAll(c => c.m_Done);
			s_Invokes.RemoveAll(t => t.removed);
		}

		/// <summary>Runs frames until that much game time has passed (unscaled time while timeScale is 0).</summary>
		public static void Run(float seconds)
		{
			double start = Time.s_Time;
			double unscaledStart = Time.s_UnscaledTime;
			while (true)
			{
				double passed = Time.timeScale == 0f ? Time.s_UnscaledTime - unscaledStart : Time.s_Time - start;
				if (passed + TimeEpsilon >= seconds) return;
				Frame();
			}
		}

		/// <summary>
		/// Forgets every object, scene (and scene builder), timer, input, time and screen size (for tests). Old scene
		/// objects read as destroyed (== null); prefabs and ScriptableObjects stay usable.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in s_GameObjects)
			{
				if (go.m_IsAsset) continue;
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
			}
			foreach (Coroutine co in s_Coroutines) co.Stop();
			s_GameObjects.Clear();
			s_Behaviours.Clear();
			s_ScriptableObjects.Clear();
			s_Coroutines.Clear();
			s_PendingDestroy.Clear();
			s_Invokes.Clear();
			s_Stamp = 0;
			s_PrefabDepth = 0;
			s_Deferred = null;
			SceneManager.ResetAll();
			Time.Reset();
			Input.ResetInputAxes();
			Screen.SetResolution(1920, 1080, true);
		}

		/// <summary>
		/// Stand-in extra (Unity keeps prefabs as assets): every object that build creates is a prefab:
		/// in no scene, never found by Find / FindObjectOfType, no messages run, kept across scene loads.
		/// Instantiate makes live copies of it.
		/// </summary>
		public static GameObject BuildPrefab(Func<GameObject> build)
		{
			s_PrefabDepth++;
			try { return build(); }
			finally { s_PrefabDepth--; }
		}

		internal static void Register(GameObject go)
		{
			if (s_PrefabDepth > 0) go.m_IsAsset = true;
			else
			{
				go.m_Scene = SceneManager.TargetScene();
				if (s_Deferred != null)
				{
					go.m_Loading = true;
					s_Deferred.Add(go);
				}
			}
			s_GameObjects.Add(go);
		}

		internal static GameObject[] LiveObjects()
		{
			List<GameObject> result = new List<GameObject>(s_GameObjects.Count);
			foreach (GameObject go in s_GameObjects)
				if (!go.m_Destroyed && !go.m_IsAsset) result.Add(go);
			return result.ToArray();
		}

		// ---- lifecycle ----

		internal static void Activate(MonoBehaviour mb)
		{
			GameObject go = mb.m_GameObject;
			if (mb.m_Destroyed || !go.activeInHierarchy) return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				CallMessage(mb, "Awake", null);
			}
			if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && go.activeInHierarchy)
			{
				mb.m_OnEnableCalled = true;
				CallMessage(mb, "OnEnable", null);
			}
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.m_OnEnableCalled) return;
			mb.m_OnEnableCalled = false;
			CallMessage(mb, "OnDisable", null);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			GameObject go = mb.m_GameObject;
			if (go.m_Loading || go.m_IsAsset || mb.m_Destroyed || !go.activeInHierarchy) return;
			if (mb.m_Enabled) Activate(mb);
			else Disable(mb);
		}

		// Awake / OnEnable (or OnDisable, and the coroutines stop) down the subtree whose activeInHierarchy changed.
		internal static void HierarchyActiveChanged(GameObject root, bool active)
		{
			Visit(root, root, active);
		}

		static void Visit(GameObject go, GameObject root, bool active)
		{
			if (!ReferenceEquals(go, root) && !go.m_ActiveSelf) return;
			if (!go.m_Loading && !go.m_IsAsset && !go.m_Destroyed)
			{
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb == null || mb.m_Destroyed) continue;
					if (active) Activate(mb);
					else
					{
						Disable(mb);
						mb.StopAllCoroutines();
					}
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) Visit(child.m_GameObject, root, active);
		}

		// End of a scene build or a clone: Awake / OnEnable for the active ones, in creation order.
		internal static void AwakeObjects(List<GameObject> objects)
		{
			foreach (GameObject go in objects) go.m_Loading = false;
			foreach (GameObject go in objects)
			{
				if (go.m_Destroyed || go.m_IsAsset || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb != null) Activate(mb);
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is GameObject) { DestroyGameObject((GameObject)obj); return; }
			if (obj is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
				return;
			}
			Component comp = obj as Component;
			if ((object)comp != null)
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if ((object)mb != null) Dispose(mb);
				comp.m_Destroyed = true;
				comp.m_GameObject.m_Components.Remove(comp);
				return;
			}
			if (obj is ScriptableObject)
			{
				CallMessage(obj, "OnDisable", null);
				CallMessage(obj, "OnDestroy", null);
			}
			obj.m_Destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.m_Destroying) return;
			List<GameObject> all = new List<GameObject>();
			GameObject.AddSubtree(go, all);
			foreach (GameObject g in all) g.m_Destroying = true;
			if (!go.m_IsAsset)
			{
				foreach (GameObject g in all)
				{
					if (g.m_Loading || !g.activeInHierarchy) continue;
					foreach (Component c in g.m_Components.ToArray())
						if (c is MonoBehaviour) Disable((MonoBehaviour)c);
				}
				foreach (GameObject g in all)
					foreach (Component c in g.m_Components.ToArray())
						if (c is MonoBehaviour) Dispose((MonoBehaviour)c);
			}
			Transform parent = go.m_Transform.m_Parent;
			if ((object)parent != null) parent.m_Children.Remove(go.m_Transform);
			foreach (GameObject g in all)
			{
				g.m_Destroyed = true;
				foreach (Component c in g.m_Components) c.m_Destroyed = true;
			}
		}

		// OnDisable, coroutines and timers stop, OnDestroy (only after an Awake, as Unity does).
		static void Dispose(MonoBehaviour mb)
		{
			if (mb.m_Destroyed) return;
			Disable(mb);
			mb.StopAllCoroutines();
			CancelInvokes(mb, null);
			if (mb.m_Awoken) CallMessage(mb, "OnDestroy", null);
		}

		static void RunDestroys()
		{
			if (s_PendingDestroy.Count == 0) return;
			List<Object> due = new List<Object>();
			for (int i = 0; i < s_PendingDestroy.Count; i++)
			{
				if (s_PendingDestroy[i].Value > Time.s_Time + TimeEpsilon) continue;
				due.Add(s_PendingDestroy[i].Key);
				s_PendingDestroy.RemoveAt(i--);
			}
			foreach (Object obj in due)
				if (!obj.m_Destroyed) DestroyNow(obj);
		}

		// An object already passed to Destroy (due now) gets no Start, as in Unity (e.g. a duplicate
		// singleton that destroys itself in Awake).
		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				{
					if (mb.m_Destroyed || !mb.m_OnEnableCalled || mb.m_Started || IsBeingDestroyed(mb)) continue;
					mb.m_Started = true;
					any = true;
					MethodInfo m = FindMethod(mb.GetType(), "Start");
					if (m == null) continue;
					IEnumerator routine = Call(m, mb, null) as IEnumerator;
					if (routine != null) mb.StartCoroutine(routine);
				}
			}
		}

		static bool IsBeingDestroyed(MonoBehaviour mb)
		{
			foreach (KeyValuePair<Object, double> pending in s_PendingDestroy)
			{
				if (pending.Value > Time.s_Time + TimeEpsilon) continue;
				if (ReferenceEquals(pending.Key, mb)) return true;
				GameObject go = pending.Key as GameObject;
				if ((object)go == null) continue;
				for (Transform t = mb.m_GameObject.m_Transform; (object)t != null; t = t.m_Parent)
					if (ReferenceEquals(t.m_GameObject, go)) return true;
			}
			return false;
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Destroyed || !mb.m_OnEnableCalled || !mb.m_Started) continue;
				MethodInfo m = FindMethod(mb.GetType(), message);
				if (m != null) Call(m, mb, null);
			}
		}

		static void Resume(Coroutine.Wait phase)
		{
			long stamp = ++s_Stamp;
			foreach (Coroutine co in s_Coroutines.ToArray())
				if (co.ReadyIn(phase, stamp)) co.Step();
		}

		// ---- Invoke timers ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeatRate)
		{
			s_Invokes.Add(new InvokeTimer { owner = owner, method = method, due = Time.s_Time + time, repeatRate = repeatRate, seq = s_InvokeSeq++ });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			foreach (InvokeTimer t in s_Invokes)
				if (ReferenceEquals(t.owner, owner) && (method == null || t.method == method)) t.removed = true;
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			foreach (InvokeTimer t in s_Invokes)
				if (!t.removed && ReferenceEquals(t.owner, owner) && (method == null || t.method == method)) return true;
			return false;
		}

		static void RunInvokes()
		{
			List<InvokeTimer> due = s_Invokes.FindAll(t => !t.removed && t.due <= Time.s_Time + TimeEpsilon);
			due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.seq.CompareTo(b.seq));
			foreach (InvokeTimer t in due)
			{
				if (t.removed || t.owner.m_Destroyed) continue;
				if (t.repeatRate > 0f) t.due += t.repeatRate;
				else t.removed = true;
				MethodInfo m = FindMethod(t.owner.GetType(), t.method);
				if (m == null)
				{
					Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
					t.removed = true;
					continue;
				}
				Call(m, t.owner, null);
			}
		}

		// ---- messages by reflection ----

		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Overloads = new Dictionary<(Type, string), MethodInfo[]>();
		const BindingFlags kDeclared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static bool IsEngineBase(Type t)
		{
			return t == null || t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component)
				|| t == typeof(ScriptableObject) || t == typeof(Object) || t == typeof(object);
		}

		// The parameterless method of that name, on the class or its bases (private ones too), or null.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			(Type, string) key = (type, name);
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; !IsEngineBase(t) && found == null; t = t.BaseType)
				found = t.GetMethod(name, kDeclared, null, Type.EmptyTypes, null);
			s_Methods[key] = found;
			return found;
		}

		// Methods of that name with no parameter or one, most derived first.
		static MethodInfo[] FindOverloads(Type type, string name)
		{
			(Type, string) key = (type, name);
			MethodInfo[] found;
			if (s_Overloads.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; !IsEngineBase(t); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(kDeclared))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) list.Add(m);
			found = list.ToArray();
			s_Overloads[key] = found;
			return found;
		}

		static MethodInfo PickOverload(Type type, string name, object value)
		{
			MethodInfo none = null, one = null;
			foreach (MethodInfo m in FindOverloads(type, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (none == null) none = m; }
				else if (one == null && (value == null || ps[0].ParameterType.IsInstanceOfType(value))) one = m;
			}
			if (value != null) return one ?? none;
			return none ?? one;
		}

		// SendMessage-style call: true when the target has the method. A returned IEnumerator runs as a coroutine.
		internal static bool CallMessage(object target, string name, object value)
		{
			MethodInfo m = value == null ? FindMethod(target.GetType(), name) : null;
			if (m == null) m = PickOverload(target.GetType(), name, value);
			if (m == null) return false;
			object[] args = null;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new object[] { value == null && pt.IsValueType ? Activator.CreateInstance(pt) : value };
			}
			IEnumerator routine = Call(m, target, args) as IEnumerator;
			if (routine != null && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine(routine);
			return true;
		}

		internal static IEnumerator CallForCoroutine(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = PickOverload(mb.GetType(), name, value);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
			return Call(m, mb, args) as IEnumerator;
		}

		// Exceptions of the game's code are logged and the frame goes on, as in Unity.
		static object Call(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e)
			{
				Debug.LogException(e);
				return null;
			}
		}
	}
}
