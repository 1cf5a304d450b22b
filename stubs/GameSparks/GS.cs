// Stand-in for the GameSparks SDK's core: GS (the service state), GSData and GSRequestData.
// The service is the in-process GSServer, always up; a handler added to GameSparksAvailable hears so at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace GameSparks.Core
{
	public static class GS
	{
		/// <summary>
		/// This is always true here, while in the SDK it follows whether the connection is up.
		/// </summary>
		public static bool Available { get { return true; } }
		/// <summary>
		/// Read from the saved server state, so it stays true across runs once this machine is
		/// registered.
		/// </summary>
		public static bool Authenticated { get { return GSServer.Load().PlayerId != null; } }
		/// <summary>
		/// The handler is called once and never kept, so it hears no later change, and removing it
		/// does nothing.
		/// </summary>
		public static event Action<bool> GameSparksAvailable { add { value(true); } remove { } }
	}

	public class GSData
	{
		protected readonly Dictionary<string, object> data;

		public GSData() : this(new Dictionary<string, object>()) { }
		public GSData(Dictionary<string, object> data) { this.data = data; }

		public bool ContainsKey(string key) { return data.ContainsKey(key); }
		object Get(string key) { object v; return data.TryGetValue(key, out v) ? v : null; }
		public string GetString(string key) { var v = Get(key); return v == null ? null : Convert.ToString(v, CultureInfo.InvariantCulture); }
		public double? GetNumber(string key) { var v = Get(key); return v == null ? (double?)null : Convert.ToDouble(v, CultureInfo.InvariantCulture); }
		public long? GetLong(string key) { var v = Get(key); return v == null ? (long?)null : Convert.ToInt64(v, CultureInfo.InvariantCulture); }
		public int? GetInt(string key) { var v = Get(key); return v == null ? (int?)null : Convert.ToInt32(v, CultureInfo.InvariantCulture); }
		public bool? GetBoolean(string key) { return Get(key) as bool?; }
		public GSData GetGSData(string key) { var d = Get(key) as Dictionary<string, object>; return d == null ? null : new GSData(d); }
		public List<GSData> GetGSDataList(string key)
		{
			var l = Get(key) as IEnumerable<object>;
			return l == null ? null : l.Select(d => new GSData((Dictionary<string, object>)d)).ToList();
		}
		public string JSON { get { return JsonSerializer.Serialize(data); } }
		public override string ToString() { return JSON; }

		// Plain values (dictionaries, lists, strings, numbers, bools) from parsed JSON.
		internal static object Plain(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Plain(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Plain).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number:
					long l;
					return e.TryGetInt64(out l) ? l : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}

	public class GSRequestData : GSData
	{
		public GSRequestData AddString(string key, string value) { data[key] = value; return this; }
		public GSRequestData AddNumber(string key, long value) { data[key] = value; return this; }
	}
}
