// Stand-in for Unity's PlayerPrefs: kept in a JSON file under persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> i { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> s { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string loadedFrom;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Store Data
		{
			get
			{
				if (store == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					store = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(loadedFrom)) : new Store();
				}
				return store;
			}
		}

		static void Set<T>(Dictionary<string, T> d, string key, T value)
		{
			DeleteKey(key);
			d[key] = value;
			// Each change is written to disk at once here; Unity keeps changes in memory until
			// Save or a normal quit.
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int v;
			return Data.i.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return Data.s.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(Data.i, key, value); }
		public static void SetString(string key, string value) { Set(Data.s, key, value); }
		public static bool HasKey(string key) { return Data.i.ContainsKey(key) || Data.s.ContainsKey(key); }
		public static void DeleteKey(string key) { Data.i.Remove(key); Data.s.Remove(key); Save(); }
		public static void DeleteAll() { store = new Store(); Save(); }
		public static void Save() { File.WriteAllText(loadedFrom = FilePath, JsonSerializer.Serialize(Data)); }
	}
}
