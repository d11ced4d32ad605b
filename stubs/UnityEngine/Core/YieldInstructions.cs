// Stand-in of the Unity engine (UnityEngine yield instructions, core module): what a coroutine may
// yield; EngineLoop resumes each at its place in the frame (see EngineLoop.Frame).
using System;
using System.Collections;

namespace UnityEngine
{
	public partial class YieldInstruction { }

	// Resumes after Update once that much game (scaled) time has passed.
	public sealed partial class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	// Resumes after LateUpdate of the frame.
	public sealed partial class WaitForEndOfFrame : YieldInstruction { }

	// Resumes after the next FixedUpdate.
	public sealed partial class WaitForFixedUpdate : YieldInstruction { }

	// Run as a nested enumerator: checked every frame after Update while keepWaiting.
	public abstract partial class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	// Unscaled time (runs while timeScale is 0).
	public partial class WaitForSecondsRealtime : CustomYieldInstruction
	{
		double m_WaitUntil = -1;

		public WaitForSecondsRealtime(float time) { waitTime = time; }

		public float waitTime { get; set; }

		public override bool keepWaiting
		{
			get
			{
				if (m_WaitUntil < 0) m_WaitUntil = Time.s_UnscaledTime + waitTime;
				bool wait = Time.s_UnscaledTime + EngineLoop.TimeEpsilon < m_WaitUntil;
				if (!wait) Reset();
				return wait;
			}
		}

		public override void Reset() { m_WaitUntil = -1; }
	}

	public sealed partial class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return !m_Predicate(); } }
	}

	public sealed partial class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return m_Predicate(); } }
	}

	// A scene load or a web request; yielding it waits for isDone.
	public partial class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone;
		internal float m_Progress;

		public bool isDone { get { return m_IsDone; } }
		public float progress { get { return m_Progress; } }
		public bool allowSceneActivation { get; set; } = true;
		internal void Finish()
		{
			m_IsDone = true;
			m_Progress = 1f;
		}
	}
}
