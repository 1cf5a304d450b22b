// Stand-in for Unity's Coroutine, stepped as Unity's player loop does.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object wait;
		internal double until;
		internal int frame;
		internal bool done;
		List<Coroutine> waiters = new List<Coroutine>();

		internal bool Ready()
		{
			if (wait is WaitForSeconds) return Time.timeD + 1e-6 >= until;
			if (wait is AsyncOperation op) return op.isDone;
			return !(wait is Coroutine || wait is WaitForEndOfFrame);
		}

		internal void Step()
		{
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (done) return;
			if (!more) { Stop(); foreach (var w in waiters) if (!w.done && w.wait == this) w.Step(); return; }
			wait = routine.Current;
			frame = Time.frameCount;
			if (wait is IEnumerator e2) wait = owner.StartCoroutine(e2);
			if (wait is WaitForSeconds s) until = Time.timeD + s.seconds;
			else if (wait is Coroutine c && !done) { if (c.done) wait = null; else c.waiters.Add(this); }
		}

		internal void Stop()
		{
			done = true;
			Engine.routines.Remove(this);
		}
	}
}
