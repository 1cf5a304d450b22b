// Stand-in for Unity's Resources: text files, prefab data files and blank placeholders for art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static Dictionary<string, string[]> index;
		static readonly string[] texts = { ".txt", ".json", ".bytes" };

		static Dictionary<string, string[]> Index()
		{
			if (index == null)
			{
				var root = Path.Combine(AppContext.BaseDirectory, "Resources");
				index = (Directory.Exists(root) ? Directory.GetFiles(root, "*", SearchOption.AllDirectories) : new string[0])
					.Where(f => !f.EndsWith(".meta"))
					.GroupBy(f => Path.ChangeExtension(Path.GetRelativePath(root, f), null).Replace('\\', '/').ToLowerInvariant())
					.ToDictionary(g => g.Key, g => g.ToArray());
			}
			return index;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			var key = path.Trim('/').ToLowerInvariant();
			string cacheKey = systemTypeInstance.FullName + ":" + key;
			Object r;
			if (cache.TryGetValue(cacheKey, out r) && r) return r;
			string[] files;
			Index().TryGetValue(key, out files);
			if (files == null) files = new string[0];
			var prefab = files.FirstOrDefault(f => f.EndsWith(".prefab"));
			var text = files.FirstOrDefault(f => texts.Contains(Path.GetExtension(f)));
			string name = Path.GetFileName(path.Trim('/'));
			r = null;
			if (prefab != null && systemTypeInstance.IsAssignableFrom(typeof(GameObject))) r = Serialization.BuildPrefab(File.ReadAllText(prefab));
			else if (text != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				r = new TextAsset { name = name, text = File.ReadAllText(text) };
			else if (systemTypeInstance != typeof(Object) && !typeof(GameObject).IsAssignableFrom(systemTypeInstance) && !typeof(Component).IsAssignableFrom(systemTypeInstance)
				&& !systemTypeInstance.IsAbstract && systemTypeInstance.GetConstructor(Type.EmptyTypes) != null)
			{
				// Such a type is made even when no file exists at the path; Unity returns null for
				// a path with no asset.
				r = (Object)Activator.CreateInstance(systemTypeInstance);
				r.name = name;
			}
			cache[cacheKey] = r;
			return r;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			var dir = path.Trim('/').ToLowerInvariant();
			return Index().Where(p => p.Key == dir || dir == "" || p.Key.StartsWith(dir + "/"))
				.Where(p => typeof(T).IsAssignableFrom(typeof(GameObject)) ? p.Value.Any(f => f.EndsWith(".prefab"))
					: typeof(T).IsAssignableFrom(typeof(TextAsset)) ? p.Value.Any(f => texts.Contains(Path.GetExtension(f)))
					: p.Value.Any(f => !f.EndsWith(".prefab") && !texts.Contains(Path.GetExtension(f))))
				.Select(p => Load<T>(p.Key)).Where(x => x != null).ToArray();
		}
	}
}
