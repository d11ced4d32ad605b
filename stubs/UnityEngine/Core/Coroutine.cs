// Stand-in of the Unity engine (UnityEngine.Coroutine, core module): a running coroutine. It steps its
// enumerator (and nested enumerators) and waits on what they yield; EngineLoop resumes it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed partial class Coroutine : YieldInstruction
	{
		internal enum Wait { None, NextFrame, Seconds, FixedUpdate, EndOfFrame, Operation, Coroutine }

		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal bool m_Done;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal Wait m_Wait;
		internal int m_YieldFrame;
		internal long m_YieldStamp;
		internal double m_WaitUntil;
		internal AsyncOperation m_Operation;
		internal Coroutine m_WaitFor;
		readonly List<Coroutine> m_Waiters = new List<Coroutine>();

		Coroutine() { }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
			co.m_Stack.Push(routine);
			EngineLoop.s_Coroutines.Add(co);
			co.Step();
			return co;
		}

		internal void Stop()
		{
			m_Done = true;
			m_Wait = Wait.None;
		}

		// Runs until the routine yields something to wait for, or ends.
		internal void Step()
		{
			m_Wait = Wait.None;
			while (!m_Done)
			{
				IEnumerator top = m_Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish();
					return;
				}
				if (m_Done) return;
				if (!moved)
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0) { Finish(); return; }
					continue;
				}
				if (Await(top.Current)) return;
			}
		}

		// true when the coroutine now waits; false when it goes on at once.
		bool Await(object yielded)
		{
			m_YieldFrame = Time.s_FrameCount;
			m_YieldStamp = EngineLoop.s_Stamp;
			if (yielded is IEnumerator)
			{
				m_Stack.Push((IEnumerator)yielded);
				return false;
			}
			if (yielded is WaitForSeconds)
			{
				m_Wait = Wait.Seconds;
				m_WaitUntil = Time.s_Time + ((WaitForSeconds)yielded).m_Seconds;
			}
			else if (yielded is WaitForFixedUpdate) m_Wait = Wait.FixedUpdate;
			else if (yielded is WaitForEndOfFrame) m_Wait = Wait.EndOfFrame;
			else if (yielded is AsyncOperation)
			{
				m_Operation = (AsyncOperation)yielded;
				if (m_Operation.isDone) return false;
				m_Wait = Wait.Operation;
			}
			else if (yielded is Coroutine)
			{
				m_WaitFor = (Coroutine)yielded;
				if (m_WaitFor.m_Done) return false;
				m_WaitFor.m_Waiters.Add(this);
				m_Wait = Wait.Coroutine;
			}
			else m_Wait = Wait.NextFrame;
			return true;
		}

		void Finish()
		{
			m_Done = true;
			m_Wait = Wait.None;
			foreach (Coroutine waiter in m_Waiters.ToArray())
				if (!waiter.m_Done && waiter.m_Wait == Wait.Coroutine && waiter.m_WaitFor == this) waiter.Step();
			m_Waiters.Clear();
		}

		// Whether the coroutine may go on in the phase of the frame that is running.
		internal bool ReadyIn(Wait phase, long phaseStamp)
		{
			if (m_Done) return false;
			switch (m_Wait)
			{
				case Wait.FixedUpdate: return phase == Wait.FixedUpdate && m_YieldStamp < phaseStamp;
				case Wait.EndOfFrame: return phase == Wait.EndOfFrame && m_YieldStamp < phaseStamp;
				case Wait.NextFrame: return phase == Wait.NextFrame && m_YieldFrame < Time.s_FrameCount;
				case Wait.Seconds: return phase == Wait.NextFrame && m_YieldFrame < Time.s_FrameCount && Time.s_Time + EngineLoop.TimeEpsilon >= m_WaitUntil;
				case Wait.Operation: return phase == Wait.NextFrame && m_Operation.isDone;
				default: return false;
			}
		}
	}
}
