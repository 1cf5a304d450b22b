// Stand-in for Unity's MonoBehaviour: coroutines and Invoke.
using System.Collections;
using System.Linq;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledCalled;

		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Serialization.Method(GetType(), methodName);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Begin(m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator, methodName);
		}

		Coroutine Begin(IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine, methodName = methodName };
			Engine.routines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(IEnumerator routine) { Stop(c => c.routine == routine); }
		public void StopCoroutine(string methodName) { Stop(c => c.methodName == methodName); }
		public void StopAllCoroutines() { Stop(c => true); }

		void Stop(System.Func<Coroutine, bool> match)
		{
			foreach (var c in Engine.routines.Where(c => ReferenceEquals(c.owner, this) && match(c)).ToArray())
			{
				c.Stop();
			}
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { mb = this, name = methodName, at = Time.timeD + time, rate = repeatRate });
		}
		public void CancelInvoke() { Engine.invokes.RemoveAll(v => ReferenceEquals(v.mb, this)); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(v => ReferenceEquals(v.mb, this) && v.name == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
