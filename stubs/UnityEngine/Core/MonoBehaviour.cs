// Stand-in of the Unity engine (UnityEngine.MonoBehaviour, core module): the messages (Awake, OnEnable,
// Start, Update, ...) are called by EngineLoop on the concrete class by reflection, private ones too;
// coroutines and Invoke timers run in EngineLoop's frames.
using System.Collections;

namespace UnityEngine
{
	public partial class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_OnEnableCalled;

		public static void print(object message) { Debug.Log(message); }

		// Runs the routine up to its first yield now; null when the object is inactive (Unity's rule).
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutine.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = EngineLoop.CallForCoroutine(this, methodName, value);
			if (routine == null) return null;
			return Coroutine.Start(this, routine, methodName);
		}

		// Stops the coroutine started with this very enumerator (a new enumerator matches none).
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in EngineLoop.s_Coroutines.ToArray())
				if (ReferenceEquals(co.m_Owner, this) && co.m_Routine == routine) co.Stop();
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && ReferenceEquals(routine.m_Owner, this)) routine.Stop();
		}

		// Stops the coroutines started by this method name.
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in EngineLoop.s_Coroutines.ToArray())
				if (ReferenceEquals(co.m_Owner, this) && co.m_MethodName == methodName) co.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in EngineLoop.s_Coroutines.ToArray())
				if (ReferenceEquals(co.m_Owner, this)) co.Stop();
		}

		// Invoke timers use game time (they do not fire while timeScale is 0).
		public void Invoke(string methodName, float time)
		{
			EngineLoop.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineLoop.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke() { EngineLoop.CancelInvokes(this, null); }
		public void CancelInvoke(string methodName) { EngineLoop.CancelInvokes(this, methodName); }

		public bool IsInvoking() { return EngineLoop.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }
	}
}
