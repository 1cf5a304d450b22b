// Stand-in for Unity's UnityEngine.Object: destroyed objects compare equal to null.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; } = "";

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!ReferenceEquals(obj, null) && !obj.destroyed) Engine.doomed.Add(new System.Collections.Generic.KeyValuePair<Object, double>(obj, Time.timeD + t));
		}
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			var g = target as GameObject;
			if (ReferenceEquals(g, null) && target is Component) g = ((Component)target).gameObject;
			if (!ReferenceEquals(g, null)) g.transform.root.go.SetScene(Engine.ddol);
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.Cast<Object>().Prepend(g)).Where(type.IsInstanceOfType).ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Clone(original, null, false, t =>
			{
				t.position = position;
				t.rotation = rotation;
			});
		}

		static Object Clone(Object original, Transform parent, bool worldPositionStays, Action<Transform> place)
		{
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			var g = original as GameObject;
			if (ReferenceEquals(g, null) && original is Component) g = ((Component)original).gameObject;
			if (ReferenceEquals(g, null))
			{
				// Any object that is not a GameObject or Component is copied field by field here,
				// so arrays, lists and other references stay shared with the original; Unity
				// copies serialized data through its serializer.
				var o = (Object)original.MemberwiseClone();
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = Serialization.Clone(g, parent, worldPositionStays);
			var root = (GameObject)map[g];
			root.name = g.name + "(Clone)";
			if (place != null) place(root.transform);
			if (Engine.deferring == 0 && root.activeInHierarchy) Engine.Activate(root);
			return map[original];
		}
	}
}
