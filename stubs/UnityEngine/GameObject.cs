// Stand-in for Unity's GameObject.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal Engine.SceneRec sceneRec;
		internal bool template;
		bool _active = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { go = this };
			comps.Add(transform);
			if (Engine.templating > 0) template = true;
			else
			{
				Engine.objects.Add(this);
				sceneRec = Engine.building != null ? Engine.building : Engine.active;
			}
		}

		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any number is accepted here; Unity logs an error for a layer outside 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && !template && !destroyed && (ReferenceEquals(transform._parent, null) || transform._parent.go.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (_active == value) return;
			bool was = activeInHierarchy;
			_active = value;
			if (!was && activeInHierarchy) Engine.Activate(this);
			else if (was && !activeInHierarchy) Engine.Deactivate(this);
		}

		internal void SetScene(Engine.SceneRec rec)
		{
			sceneRec = rec;
			foreach (var t in transform.children)
			{
				t.go.SetScene(rec);
			}
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (ReferenceEquals(GetComponent(r.m_Type0), null)) AddComponent(r.m_Type0);
			}
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			Serialization.Fill(c);
			if (c is MonoBehaviour && Engine.deferring == 0) Engine.Wake((MonoBehaviour)c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.go = this;
			comps.Add(c);
			if (c is MonoBehaviour && !template) Engine.behaviours.Add((MonoBehaviour)c);
		}

		public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return comps.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return comps.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Tree(includeInactive).SelectMany(g => g.comps.OfType<T>()).ToArray(); }

		internal IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !_active) yield break;
			yield return this;
			foreach (var t in transform.children.ToArray())
			{
				foreach (var g in t.go.Tree(includeInactive))
				{
					yield return g;
				}
			}
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Send(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		bool Send(string methodName, object value)
		{
			bool any = false;
			if (!activeInHierarchy) return false;
			foreach (var c in comps.OfType<MonoBehaviour>().ToArray())
			{
				var m = Serialization.Method(c.GetType(), methodName);
				if (m == null) continue;
				any = true;
				Engine.Call(c, m, value);
			}
			return any;
		}

		public static GameObject Find(string name)
		{
			var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (var g in Engine.objects.ToArray())
			{
				if (!(ReferenceEquals(g.transform._parent, null) && parts.Length > 1 || parts.Length == 1) || g.name != parts[0] || !g.activeInHierarchy) continue;
				var t = parts.Length > 1 ? g.transform.Find(parts[1]) : g.transform;
				if (!ReferenceEquals(t, null) && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}

		/// <summary>
		/// An undefined tag gives null or an empty array here; Unity throws for a tag missing from
		/// its tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}
}
