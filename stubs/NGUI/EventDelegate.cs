// Stand-in for NGUI's EventDelegate: a callback that lists of handlers (onClick, onChange, onFinished...) run.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	MonoBehaviour mTarget;
	Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	// A handler wired by name, as a scene wires it (private methods too).
	public EventDelegate(MonoBehaviour target, string methodName)
		: this((Callback)Delegate.CreateDelegate(typeof(Callback), target, target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)))
	{
		mTarget = target;
	}

	public void Execute()
	{
		// A handler whose object was destroyed no longer runs.
		if (!ReferenceEquals(mTarget, null) && mTarget == null) return;
		mCallback();
	}

	public static void Execute(List<EventDelegate> list)
	{
		// By index, so a handler that clears the list ends the run.
		if (list != null)
		{
			for (int i = 0; i < list.Count; ++i)
			{
				list[i].Execute();
			}
		}
	}

	public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate(callback)); }
}
