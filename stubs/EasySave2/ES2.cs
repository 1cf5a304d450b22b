// Stands in for Easy Save 2's ES2: saves a record as JSON (its public fields and settable properties) in a file
// under persistentDataPath/ES2. The options after '?' in a path (encryption, password) are ignored.
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true, IgnoreReadOnlyFields = true };

	static string DefaultFolder { get { return Path.Combine(Application.persistentDataPath, "ES2"); } }

	static string FilePath(string path) { return Path.Combine(DefaultFolder, path.Split('?')[0]); }

	public static void Save<T>(T data, string path)
	{
		Directory.CreateDirectory(DefaultFolder);
		File.WriteAllText(FilePath(path), JsonSerializer.Serialize(data, options));
	}

	public static T Load<T>(string path) { return JsonSerializer.Deserialize<T>(File.ReadAllText(FilePath(path)), options); }

	public static bool Exists(string path) { return File.Exists(FilePath(path)); }

	public static void Delete(string path) { File.Delete(FilePath(path)); }

	public static void DeleteDefaultFolder()
	{
		if (Directory.Exists(DefaultFolder)) Directory.Delete(DefaultFolder, true);
	}
}
