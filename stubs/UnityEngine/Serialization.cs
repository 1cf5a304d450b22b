// Stand-in for Unity's serialization: message lookup, scene-load field pass, Instantiate copies, prefab data files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class Serialization
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, FieldInfo[]> allFields = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static readonly HashSet<GameObject> placeholders = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);

		internal static MethodInfo Method(Type t, string name, bool noArgs = false)
		{
			string key = t.FullName + ":" + name + noArgs;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (var b = t; m == null && b != null && b != typeof(MonoBehaviour); b = b.BaseType)
				{
					m = b.GetMethods(Declared).FirstOrDefault(x => x.Name == name && !x.IsGenericMethod && x.GetParameters().Length <= (noArgs ? 0 : 1));
				}
				methods[key] = m;
			}
			return m;
		}

		static bool Stub(Type t) { return t.Assembly == typeof(Engine).Assembly; }

		internal static FieldInfo[] Fields(Type t, bool all = false)
		{
			Dictionary<Type, FieldInfo[]> fieldsByType = all ? allFields : fields;
			FieldInfo[] r;
			if (!fieldsByType.TryGetValue(t, out r))
			{
				var l = new List<FieldInfo>();
				for (var b = t; b != null && b != typeof(MonoBehaviour) && b != typeof(Behaviour) && b != typeof(Component) && b != typeof(Object) && b != typeof(object); b = b.BaseType)
				{
					l.AddRange(b.GetFields(Declared).Where(f => !f.IsInitOnly && !f.IsNotSerialized
						&& (all || f.IsPublic || f.IsDefined(typeof(SerializeField)))));
				}
				fieldsByType[t] = r = l.ToArray();
			}
			return r;
		}

		static bool Plain(Type t)
		{
			return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
				&& !(t.Namespace == null ? "" : t.Namespace).StartsWith("System") && t.GetConstructor(Type.EmptyTypes) != null;
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
		static bool Skip(object o) { return o is Transform || o.GetType().Namespace == "UnityEngine"; }

		internal static void Fill(object o) { if (!Skip(o)) Fill(o, null, null, 0); }

		static void Fill(object o, GameObject g, Engine.SceneRec rec, int depth)
		{
			if (depth > 7) return;
			foreach (var f in Fields(o.GetType()))
			{
				Type t = f.FieldType;
				object v = f.GetValue(o), n = null;
				if (v != null && !(v is Object && ((Object)v).destroyed))
				{
					if (Plain(t)) Fill(v, g, rec, depth + 1);
					else if (v is IList && Plain(t.IsArray ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : t))
					{
						foreach (var e in (IList)v)
						{
							if (e != null) Fill(e, g, rec, depth + 1);
						}
					}
					continue;
				}
				if (t == typeof(string)) n = "";
				else if (t.IsArray) n = Array.CreateInstance(t.GetElementType(), 0);
				else if (IsList(t)) n = Activator.CreateInstance(t);
				else if (Plain(t)) Fill(n = Activator.CreateInstance(t), g, rec, depth + 1);
				else if (ReferenceEquals(g, null) || !typeof(Object).IsAssignableFrom(t) || t == typeof(Object)) continue;
				else if (t == typeof(GameObject) || t == typeof(Transform)) n = t == typeof(GameObject) ? (object)Placeholder(g, f.Name) : Placeholder(g, f.Name).transform;
				else if (typeof(Component).IsAssignableFrom(t))
				{
					// For an unassigned Component field this stub uses the scene's only component
					// of that type, or else adds one on a new child named after the field when the
					// type is not abstract; Unity leaves the field null.
					var own = Engine.objects.Where(x => x.sceneRec == rec && (!Stub(t) || !placeholders.Contains(x))).SelectMany(x => x.comps).Where(t.IsInstanceOfType).Take(2).ToList();
					if (own.Count == 1) n = own[0];
					else if (!t.IsAbstract) n = Placeholder(g, f.Name).AddComponent(t);
				}
				else if (!t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
				{
					// Any other unassigned Object field whose type has a parameterless constructor
					// gets a new instance named after the field, whereas Unity leaves it null.
					var a = (Object)Activator.CreateInstance(t);
					a.name = f.Name;
					Fill(a);
					n = a;
				}
				if (n != null) f.SetValue(o, n);
			}
		}

		static GameObject Placeholder(GameObject g, string name)
		{
			var p = new GameObject(name);
			placeholders.Add(p);
			p.transform.SetParent(g.transform, false);
			return p;
		}

		internal static void ScenePass(Engine.SceneRec rec)
		{
			for (int i = 0; i < Engine.objects.Count; i++)
			{
				var g = Engine.objects[i];
				if (g.sceneRec == rec)
				{
					foreach (var c in g.comps.ToArray())
					{
						if (!Skip(c)) Fill(c, g, rec, 0);
					}
				}
			}
			placeholders.Clear();
		}

		internal static Dictionary<Object, Object> Clone(GameObject g, Transform parent, bool worldPositionStays)
		{
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			Engine.deferring++;
			try
			{
				var root = CloneTree(g, map);
				if (!ReferenceEquals(parent, null)) root.transform.SetParent(parent, worldPositionStays);
				foreach (var p in map.ToArray())
				{
					if (p.Key is Component && !(p.Key is Transform))
					{
						var c = (Component)p.Key;
						foreach (var f in Fields(c.GetType(), Stub(c.GetType())))
						{
							var v = Copy(f.GetValue(c), map, 0, Stub(c.GetType()));
							if (v != Keep) f.SetValue(p.Value, v);
						}
					}
				}
			}
			finally { Engine.deferring--; }
			return map;
		}

		static GameObject CloneTree(GameObject g, Dictionary<Object, Object> map)
		{
			var n = new GameObject(g.name) { tag = g.tag, layer = g.layer };
			if (!g.activeSelf) n.SetActive(false);
			map[g] = n;
			map[g.transform] = n.transform;
			n.transform.localPosition = g.transform.localPosition;
			n.transform.localRotation = g.transform.localRotation;
			n.transform.localScale = g.transform.localScale;
			foreach (var c in g.comps)
			{
				if (c is Transform) continue;
				var k = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour) ((Behaviour)k)._enabled = ((Behaviour)c)._enabled;
				n.Attach(k);
				map[c] = k;
			}
			foreach (var t in g.transform.children)
			{
				CloneTree(t.go, map).transform.SetParent(n.transform, false);
			}
			return n;
		}

		static readonly object Keep = new object();

		static object Copy(object v, Dictionary<Object, Object> map, int depth, bool all)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object)
			{
				Object copied;
				return map.TryGetValue((Object)v, out copied) ? copied : (Object)v;
			}
			var t = v.GetType();
			if (depth > 7) return Keep;
			if (v is Array)
			{
				var a = (Array)v;
				var r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					r.SetValue(Copy(a.GetValue(i), map, depth + 1, all), i);
				}
				return r;
			}
			if (IsList(t))
			{
				var r = (IList)Activator.CreateInstance(t);
				foreach (var x in (IList)v)
				{
					r.Add(Copy(x, map, depth + 1, all));
				}
				return r;
			}
			if (Plain(t))
			{
				var r = Activator.CreateInstance(t);
				foreach (var f in Fields(t))
				{
					var x = Copy(f.GetValue(v), map, depth + 1, all);
					if (x != Keep) f.SetValue(r, x);
				}
				return r;
			}
			return all ? v : Keep;
		}

		internal static Type FindType(string name)
		{
			Type t;
			if (!types.TryGetValue(name, out t))
				types[name] = t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
					.Where(x => x.FullName == name || x.Name == name).OrderBy(x => typeof(Component).IsAssignableFrom(x) ? 0 : 1).FirstOrDefault();
			return t;
		}

		internal static GameObject BuildPrefab(string json)
		{
			var set = new List<Action>();
			Engine.templating++;
			Engine.deferring++;
			try
			{
				using (var doc = JsonDocument.Parse(json))
				{
					var root = Build(doc.RootElement, null, set, null);
					foreach (var s in set)
					{
						s();
					}
					return root;
				}
			}
			finally
			{
				Engine.templating--;
				Engine.deferring--;
			}
		}

		static GameObject Build(JsonElement e, Transform parent, List<Action> set, GameObject root)
		{
			JsonElement n;
			var g = new GameObject(e.TryGetProperty("name", out n) ? n.GetString() : "GameObject");
			if (ReferenceEquals(root, null)) root = g;
			if (parent != null) g.transform.SetParent(parent, false);
			JsonElement tag;
			if (e.TryGetProperty("tag", out tag)) g.tag = tag.GetString();
			JsonElement act;
			if (e.TryGetProperty("active", out act) && act.ValueKind == JsonValueKind.False) g.SetActive(false);
			JsonElement cs;
			if (e.TryGetProperty("components", out cs))
			{
				foreach (var c in cs.EnumerateArray())
				{
					var tn = c.GetProperty("type").GetString();
					var type = FindType(tn);
					if (type == null)
					{
						Debug.LogError("Prefab component type not found: " + tn);
						continue;
					}
					var comp = type == typeof(Transform) ? g.transform : g.AddComponent(type);
					JsonElement fs;
					if (c.TryGetProperty("fields", out fs))
					{
						foreach (var p in fs.EnumerateObject())
						{
							var fv = p.Value.Clone();
							set.Add(() => SetMember(comp, p.Name, fv, root));
						}
					}
				}
			}
			JsonElement ch;
			if (e.TryGetProperty("children", out ch))
			{
				foreach (var c in ch.EnumerateArray())
				{
					Build(c, g.transform, set, root);
				}
			}
			return g;
		}

		static void SetMember(object o, string name, JsonElement v, GameObject root)
		{
			var f = Fields(o.GetType()).FirstOrDefault(x => x.Name == name);
			if (f != null)
			{
				f.SetValue(o, FromJson(v, f.FieldType, root));
				return;
			}
			var p = o.GetType().GetProperty(name);
			if (p != null && p.CanWrite) p.SetValue(o, FromJson(v, p.PropertyType, root));
			else Debug.LogWarning("Prefab field not found: " + o.GetType().Name + "." + name);
		}

		static object FromJson(JsonElement v, Type t, GameObject root)
		{
			switch (v.ValueKind)
			{
				case JsonValueKind.Null: return null;
				case JsonValueKind.Array:
					var el = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
					var items = v.EnumerateArray().Select(x => FromJson(x, el, root)).ToArray();
					if (!t.IsArray)
					{
						var l = (IList)Activator.CreateInstance(t);
						foreach (var x in items)
						{
							l.Add(x);
						}
						return l;
					}
					var a = Array.CreateInstance(el, items.Length);
					for (int i = 0; i < items.Length; i++)
					{
						a.SetValue(items[i], i);
					}
					return a;
				case JsonValueKind.Object:
					var o = Activator.CreateInstance(t);
					foreach (var p in v.EnumerateObject())
					{
						SetMember(o, p.Name, p.Value, root);
					}
					return o;
			}
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				var path = v.GetString();
				var tr = path == "" ? root.transform : root.transform.Find(path);
				if (ReferenceEquals(tr, null)) return null;
				return t == typeof(GameObject) ? (object)tr.go : tr.GetComponent(t);
			}
			if (typeof(Object).IsAssignableFrom(t)) return Resources.Load(v.GetString(), t);
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
			object raw = v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Number ? (object)v.GetDouble() : v.GetBoolean();
			if (t.IsInstanceOfType(raw)) return raw;
			if (t.IsPrimitive || t == typeof(string) || t == typeof(decimal)) return Convert.ChangeType(raw, t, System.Globalization.CultureInfo.InvariantCulture);
			foreach (var src in raw is double ? new[] { typeof(int), typeof(long), typeof(float), typeof(double) } : new[] { raw.GetType() })
			{
				var m = t.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(x => x.Name == "op_Implicit" && x.ReturnType == t && x.GetParameters()[0].ParameterType == src);
				if (m != null && (src == typeof(double) || !(raw is double) || src == typeof(float) || (double)raw == Math.Floor((double)raw)))
					return m.Invoke(null, new[] { Convert.ChangeType(raw, src, System.Globalization.CultureInfo.InvariantCulture) });
			}
			throw new ArgumentException("Cannot convert " + v + " to " + t);
		}
	}
}
