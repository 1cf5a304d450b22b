// Stands in for the JSONObject library: JSON text parsed into a tree. An object keeps its values in list and
// their names in keys, an array its elements in list; a string is in str, a number in f and i.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public class JSONObject
{
	public List<JSONObject> list;
	public List<string> keys;
	public string str;
	public float f;
	public long i;

	public JSONObject(string text) : this(JsonDocument.Parse(text).RootElement) { }

	JSONObject(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				keys = e.EnumerateObject().Select(p => p.Name).ToList();
				list = e.EnumerateObject().Select(p => new JSONObject(p.Value)).ToList();
				break;
			case JsonValueKind.Array:
				list = e.EnumerateArray().Select(x => new JSONObject(x)).ToList();
				break;
			case JsonValueKind.String:
				str = e.GetString();
				break;
			case JsonValueKind.Number:
				f = (float)e.GetDouble();
				long l;
				i = e.TryGetInt64(out l) ? l : (long)e.GetDouble();
				break;
		}
	}

	// The value of a key of an object; null when there is no such key.
	public JSONObject this[string key]
	{
		get
		{
			int index = keys == null ? -1 : keys.IndexOf(key);
			return index < 0 ? null : list[index];
		}
	}
}
