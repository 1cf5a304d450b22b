// Stand-in for the Unity player loop: scene registry, frames, object life (stand-in only API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal class SceneRec { public string name; public int index = -1; public bool loaded; }
		internal class Invocation { public MonoBehaviour mb; public string name; public double at; public float rate; }
		class Pending { public SceneRec rec; public LoadSceneMode mode; public bool unload; public AsyncOperation op; }

		static readonly List<KeyValuePair<string, Action>> registered = new List<KeyValuePair<string, Action>>();
		static List<Pending> pending = new List<Pending>();
		internal static List<SceneRec> scenes = new List<SceneRec>();
		internal static SceneRec active, building, ddol = new SceneRec { name = "DontDestroyOnLoad", loaded = true };
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		internal static int deferring, templating;
		static bool inFrame;
		static double fixedTime;
		internal static Action physics;
		public static bool QuitRequested;

		public static void RegisterScene(string name, Action build)
		{
			int i = registered.FindIndex(r => r.Key == name);
			if (i < 0) registered.Add(new KeyValuePair<string, Action>(name, build));
			else registered[i] = new KeyValuePair<string, Action>(name, build);
		}

		internal static int SceneIndex(string name) { return registered.FindIndex(r => r.Key == name); }

		internal static AsyncOperation RequestLoad(string name, LoadSceneMode mode)
		{
			int i = SceneIndex(name);
			if (i < 0)
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			var p = new Pending { rec = new SceneRec { name = name, index = i }, mode = mode, op = new AsyncOperation() };
			if (!inFrame && pending.Count == 0 && !scenes.Any(s => s.loaded)) Run(p);
			else
			{
				scenes.Add(p.rec);
				pending.Add(p);
			}
			return p.op;
		}

		internal static AsyncOperation RequestUnload(SceneRec rec)
		{
			var p = new Pending { rec = rec, unload = true, op = new AsyncOperation() };
			pending.Add(p);
			return p.op;
		}

		static void Run(Pending p)
		{
			if (p.unload) Unload(p.rec);
			else Load(p.rec, p.mode);
			p.op.isDone = true;
		}

		static void Unload(SceneRec rec)
		{
			foreach (var g in objects.Where(o => o.sceneRec == rec && ReferenceEquals(o.transform._parent, null)).ToArray())
			{
				DestroyNow(g);
			}
			rec.loaded = false;
			scenes.Remove(rec);
			if (active == rec) active = scenes.FirstOrDefault(s => s.loaded);
		}

		static void Load(SceneRec rec, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (var s in scenes.ToArray())
				{
					if (s != rec) Unload(s);
				}
				active = rec;
			}
			if (!scenes.Contains(rec)) scenes.Add(rec);
			if (active == null) active = rec;
			var prev = building;
			building = rec;
			deferring++;
			try
			{
				registered[rec.index].Value();
				Serialization.ScenePass(rec);
			}
			finally
			{
				deferring--;
				building = prev;
			}
			rec.loaded = true;
			foreach (var g in objects.Where(o => o.sceneRec == rec && ReferenceEquals(o.transform._parent, null)).ToArray())
			{
				if (g.activeInHierarchy) Activate(g);
			}
		}

		public static void Frame(float deltaTime)
		{
			inFrame = true;
			try
			{
				var p = pending;
				pending = new List<Pending>();
				foreach (var x in p)
				{
					Run(x);
				}
				Time.Advance(deltaTime);
				MonoBehaviour[] fresh;
				while ((fresh = behaviours.Where(b => !b.started && b.awoken && !b.destroyed && b.isActiveAndEnabled).ToArray()).Length > 0)
				{
					foreach (var b in fresh)
					{
						if (!b.started)
						{
							b.started = true;
							Call(b, b.Messages().start);
						}
					}
				}
				float dt = Time.deltaTime;
				while (fixedTime + Time.fixedDeltaTime <= Time.timeD + 1e-6)
				{
					fixedTime += Time.fixedDeltaTime;
					Time.deltaTime = Time.fixedDeltaTime;
					Each(m => m.fixedUpdate);
					if (physics != null) physics();
				}
				Time.deltaTime = dt;
				Each(m => m.update);
				foreach (var c in routines.ToArray())
				{
					if (!c.done && c.frame < Time.frameCount && c.Ready()) c.Step();
				}
				foreach (var v in invokes.ToArray())
				{
					if (!invokes.Contains(v) || Time.timeD + 1e-6 < v.at) continue;
					if (v.mb.destroyed)
					{
						invokes.Remove(v);
						continue;
					}
					if (v.rate > 0) v.at += v.rate;
					else invokes.Remove(v);
					var m = Serialization.Method(v.mb.GetType(), v.name);
					if (m == null) Debug.LogError("Trying to Invoke method: " + v.mb.GetType().Name + "." + v.name + " couldn't be called.");
					else Call(v.mb, m);
				}
				Each(m => m.lateUpdate);
				GUI.labels.Clear();
				// OnGUI runs once per frame here; Unity calls it for each GUI event, such as
				// layout and repaint.
				Each(m => m.onGUI);
				foreach (var c in routines.ToArray())
				{
					if (!c.done && c.wait is WaitForEndOfFrame) c.Step();
				}
				// Delayed destroys run after end-of-frame coroutines here; Unity carries them out
				// after the update loop, before rendering.
				foreach (var d in doomed.ToArray())
				{
					if (d.Value <= Time.timeD + 1e-6)
					{
						doomed.Remove(d);
						DestroyNow(d.Key);
					}
				}
			}
			finally { inFrame = false; }
		}

		static void Each(Func<Hooks, MethodInfo> pick)
		{
			foreach (var b in behaviours.ToArray())
			{
				var m = pick(b.Messages());
				if (m != null && b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, m);
			}
		}

		public static void Reset()
		{
			foreach (var g in objects.Where(o => ReferenceEquals(o.transform._parent, null)).ToArray())
			{
				DestroyNow(g);
			}
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			invokes.Clear();
			doomed.Clear();
			pending.Clear();
			scenes.Clear();
			active = building = null;
			deferring = templating = 0;
			fixedTime = 0;
			inFrame = QuitRequested = false;
			Time.timeScale = 1f;
			Time.Advance(0f);
			Time.frameCount = 0;
			Time.unscaledTime = 0;
			Time.timeD = 0;
			Resources.cache.Clear();
			GameSparks.Api.Messages.ScriptMessage.Listener = null;
			Application.SetDataPath(null);
		}

		internal class Hooks { public MethodInfo awake, onEnable, start, update, fixedUpdate, lateUpdate, onGUI, onDisable, onDestroy; }
		static readonly Dictionary<Type, Hooks> messages = new Dictionary<Type, Hooks>();

		internal static Hooks Messages(this MonoBehaviour b)
		{
			var t = b.GetType();
			Hooks m;
			if (!messages.TryGetValue(t, out m))
				messages[t] = m = new Hooks
				{
					awake = Serialization.Method(t, "Awake", true), onEnable = Serialization.Method(t, "OnEnable", true), start = Serialization.Method(t, "Start", true),
					update = Serialization.Method(t, "Update", true), fixedUpdate = Serialization.Method(t, "FixedUpdate", true), lateUpdate = Serialization.Method(t, "LateUpdate", true), onGUI = Serialization.Method(t, "OnGUI", true),
					onDisable = Serialization.Method(t, "OnDisable", true), onDestroy = Serialization.Method(t, "OnDestroy", true)
				};
			return m;
		}

		internal static object Call(object target, MethodInfo m, object arg = null)
		{
			if (m == null) return null;
			try
			{
				var r = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
				// Any message method that returns an enumerator starts as a coroutine here; Unity
				// does this for Start but not for Awake or Update.
				if (r is IEnumerator && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine((IEnumerator)r);
				return r;
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return null;
			}
		}

		internal static void Activate(GameObject g)
		{
			if (deferring > 0) return;
			foreach (var c in g.comps.ToArray())
			{
				if (c is MonoBehaviour) Wake((MonoBehaviour)c);
			}
			foreach (var t in g.transform.children.ToArray())
			{
				if (t.go.activeSelf && g.activeInHierarchy) Activate(t.go);
			}
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (b.destroyed || !b.go.activeInHierarchy) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, b.Messages().awake);
			}
			if (b._enabled && !b.enabledCalled && b.go.activeInHierarchy && !b.destroyed)
			{
				b.enabledCalled = true;
				Call(b, b.Messages().onEnable);
			}
		}

		internal static void Deactivate(GameObject g)
		{
			foreach (var c in g.comps.ToArray())
			{
				if (c is MonoBehaviour)
				{
					StopAndDisable((MonoBehaviour)c);
				}
			}
			foreach (var t in g.transform.children.ToArray())
			{
				if (t.go.activeSelf) Deactivate(t.go);
			}
		}

		/// <summary>Its coroutines end, and OnDisable runs if OnEnable has.</summary>
		static void StopAndDisable(MonoBehaviour b)
		{
			b.StopAllCoroutines();
			if (b.enabledCalled)
			{
				b.enabledCalled = false;
				Call(b, b.Messages().onDisable);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is GameObject)
			{
				var g = (GameObject)o;
				if (g.activeInHierarchy) Deactivate(g);
				if (!ReferenceEquals(g.transform._parent, null)) g.transform._parent.children.Remove(g.transform);
				g.transform._parent = null;
				Kill(g);
			}
			else if (o is Component && !(o is Transform))
			{
				var c = (Component)o;
				if (c is MonoBehaviour)
				{
					StopAndDisable((MonoBehaviour)c);
				}
				KillComponent(c);
			}
			else o.destroyed = true;
		}

		static void Kill(GameObject g)
		{
			foreach (var t in g.transform.children.ToArray())
			{
				Kill(t.go);
			}
			foreach (var c in g.comps.ToArray())
			{
				KillComponent(c);
			}
			objects.Remove(g);
			g.destroyed = true;
		}

		static void KillComponent(Component c)
		{
			if (c is MonoBehaviour)
			{
				var b = (MonoBehaviour)c;
				b.StopAllCoroutines();
				invokes.RemoveAll(v => ReferenceEquals(v.mb, b));
				if (b.awoken) Call(b, b.Messages().onDestroy);
				behaviours.Remove(b);
			}
			if (!(c is Transform)) c.go.comps.Remove(c);
			c.destroyed = true;
		}
	}
}
