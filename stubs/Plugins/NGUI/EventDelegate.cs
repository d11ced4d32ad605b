// Stand-in of NGUI (EventDelegate): a call to make when something happens (a button's click, a slider's
// change, a tween's end). Made from a callback; one whose target is a MonoBehaviour is kept as that target
// and the method's name (serialized, so a copy made by Instantiate calls the copy's component), like a
// call wired in a scene. A destroyed target is not called.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public partial class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[NonSerialized] Callback mCallback;

	public EventDelegate()
	{
	}

	public EventDelegate(Callback call)
	{
		mCallback = call;
		if (call != null && call.Target is MonoBehaviour target)
		{
			mTarget = target;
			mMethodName = call.Method.Name;
		}
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	bool Matches(Callback call)
	{
		if (call == null)
			return false;
		if (mCallback != null && mCallback == call)
			return true;
		return call.Target is MonoBehaviour target && (object)mTarget == target && mMethodName == call.Method.Name;
	}

	// Runs the call; false when there is none to run.
	public bool Execute()
	{
		if ((object)mTarget != null)
		{
			if (mTarget == null)
				return false;
			if (mCallback == null || mCallback.Target != (object)mTarget)
			{
				MethodInfo method = null;
				for (Type t = mTarget.GetType(); method == null && t != null; t = t.BaseType)
					method = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
						| BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method == null)
					return false;
				mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, method);
			}
		}
		if (mCallback == null)
			return false;
		mCallback();
		return true;
	}

	// Adds the callback unless the list already has it; answers its delegate.
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate del in list)
			if (del != null && del.Matches(callback))
				return del;
		var added = new EventDelegate(callback);
		list.Add(added);
		return added;
	}

	// Makes the callback the list's only one.
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		return Add(list, callback);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != null && list[i].Matches(callback))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}

	// Runs every delegate of the list as it is now (null entries are skipped).
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		foreach (EventDelegate del in list.ToArray())
			if (del != null)
				del.Execute();
	}
}
