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
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			return !(wait is Coroutine || wait is WaitForEndOfFrame);
		}

		internal void Step()
		{
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (done) return;
			if (!more)
			{
				Stop();
				foreach (var w in waiters)
				{
					if (!w.done && w.wait == this) w.Step();
				}
				return;
			}
			wait = routine.Current;
			frame = Time.frameCount;
			if (wait is IEnumerator) wait = owner.StartCoroutine((IEnumerator)wait);
			if (wait is WaitForSeconds) until = Time.timeD + ((WaitForSeconds)wait).seconds;
			else if (wait is Coroutine && !done)
			{
				var awaited = (Coroutine)wait;
				if (awaited.done) wait = null;
				else awaited.waiters.Add(this);
			}
		}

		internal void Stop()
		{
			done = true;
			Engine.routines.Remove(this);
		}
	}
}
