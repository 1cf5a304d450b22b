/*
 * The start, as the Unity player does it: registers the scenes, loads the first one, runs the frames in real
 * time, prints the game's log and the text of the labels on screen, and turns each line of standard input
 * into a tap "ObjectName Method [argument]" sent with SendMessage at the start of the next frame to the active
 * object of that name ("Name#2": the second one); the argument is read as the method's parameter type (an
 * object's name for a GameObject or component). "Item OnDragEnd Target" ends a drag over Target. End of
 * input or Application.Quit ends it. `--data <folder>` (or GAME_DATA_PATH) moves persistentDataPath.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static int Main(string[] args)
	{
		int d = Array.IndexOf(args, "--data");
		if (d >= 0 && d + 1 < args.Length) Application.SetPersistentDataPath(System.IO.Path.GetFullPath(args[d + 1]));
		Scenes.Register();
		SceneManager.LoadScene(Scenes.First);
		var taps = new ConcurrentQueue<string>();
		int ended = 0;
		new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null) taps.Enqueue(line);
			Volatile.Write(ref ended, 1);
		}) { IsBackground = true }.Start();
		var clock = Stopwatch.StartNew();
		double last = 0;
		while (!Engine.QuitRequested)
		{
			bool end = Volatile.Read(ref ended) == 1;
			while (taps.TryDequeue(out var line)) Tap(line);
			double now = clock.Elapsed.TotalSeconds;
			Engine.Frame((float)(now - last));
			last = now;
			Screen(now);
			if (end) break;
			int wait = (int)((last + 1.0 / 60 - clock.Elapsed.TotalSeconds) * 1000);
			if (wait > 0) Thread.Sleep(wait);
		}
		return 0;
	}

	static readonly Dictionary<UILabel, string> shown = new Dictionary<UILabel, string>();
	static readonly Dictionary<UILabel, (string, double)> seen = new Dictionary<UILabel, (string, double)>();

	static void Screen(double now)
	{
		var labels = UnityEngine.Object.FindObjectsOfType<UILabel>();
		foreach (var l in shown.Keys.Except(labels).ToArray()) { shown.Remove(l); seen.Remove(l); }
		foreach (var l in labels)
		{
			string t = l.text ?? "";
			if (shown.TryGetValue(l, out var s) && s == t) continue;
			if (!seen.TryGetValue(l, out var p) || p.Item1 != t) { seen[l] = (t, now); continue; }
			if (now - p.Item2 < 0.3) continue;
			shown[l] = t;
			if (t.Length > 0) Console.WriteLine("  [" + l.name + "] " + t);
		}
	}

	public static void Tap(string line)
	{
		var w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		for (int n = 1; n < w.Length; n++)
		{
			var go = Find(string.Join(" ", w, 0, n));
			if (go == null) continue;
			string arg = n + 1 < w.Length ? string.Join(" ", w, n + 1, w.Length - n - 1) : null;
			if (w[n] == "OnDragEnd" && arg != null) { UICamera.hoveredObject = Find(arg); arg = null; }
			var m = go.GetComponents<MonoBehaviour>().SelectMany(c => Methods(c.GetType()))
				.Where(x => x.Name == w[n] && x.GetParameters().Length == (arg == null ? 0 : 1)).FirstOrDefault();
			if (m == null) continue;
			Console.WriteLine("> " + line);
			object v = null;
			try { if (arg != null) v = Convert(arg, m.GetParameters()[0].ParameterType); }
			catch (Exception) { Console.WriteLine("> cannot read '" + arg + "' as " + m.GetParameters()[0].ParameterType.Name); return; }
			if (arg == null) go.SendMessage(w[n]);
			else go.SendMessage(w[n], v);
			return;
		}
		if (w.Length > 0) Console.WriteLine("> " + line + ": no active object with that method");
	}

	static IEnumerable<MethodInfo> Methods(Type t)
	{
		for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (var m in t.GetMethods(Any | BindingFlags.DeclaredOnly)) yield return m;
	}

	static GameObject Find(string name)
	{
		int k = name.LastIndexOf('#');
		if (k < 0 || !int.TryParse(name.Substring(k + 1), out int i)) return GameObject.Find(name);
		name = name.Substring(0, k);
		return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name && g.activeInHierarchy).Skip(i - 1).FirstOrDefault();
	}

	static object Convert(string arg, Type t)
	{
		if (t == typeof(string)) return arg;
		if (t == typeof(bool)) return arg == "1" || arg.Equals("true", StringComparison.OrdinalIgnoreCase);
		if (t.IsEnum) return Enum.Parse(t, arg, true);
		if (t == typeof(GameObject)) return Find(arg);
		if (typeof(Component).IsAssignableFrom(t)) return Find(arg)?.GetComponent(t);
		if (t == typeof(Vector2) || t == typeof(Vector3))
		{
			var f = arg.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).Concat(new[] { 0f, 0f }).ToArray();
			return t == typeof(Vector2) ? (object)new Vector2(f[0], f[1]) : new Vector3(f[0], f[1], f[2]);
		}
		return System.Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
	}
}
