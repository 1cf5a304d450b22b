/*
 * The start, as the Unity player does it: registers the scenes, loads the first one, runs the frames in real
 * time, prints the game's log and the text of the labels on screen, and turns each line of standard input
 * into a tap "ObjectName Method [argument]" delivered at the start of the next frame to the active object of
 * that name ("Name#2": the second one). A tap reaches what a touch reaches: the events NGUI's UICamera sends
 * to a widget (sent with SendMessage) and the public void methods a button's EventDelegate can name; in a
 * developer scene also the public coroutines the editor's buttons start. The argument is read as the
 * method's parameter type (an object's name for a GameObject or component, which must be active).
 * "Item OnDragEnd Target" ends a drag over Target (over nothing if none is active). End of input or
 * Application.Quit ends it.
 * `--data <folder>` (or GAME_DATA_PATH) moves persistentDataPath. `--scene <name>` opens a developer scene
 * instead, as the editor opens one in the project (the working folder is the project, dataPath its Assets),
 * with the game's own scenes left out: they begin at the start screen.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	static readonly string[] TouchEvents = { "OnHover", "OnPress", "OnSelect", "OnClick", "OnDoubleClick", "OnDragStart", "OnDrag", "OnDragOver", "OnDragOut", "OnDragEnd", "OnDrop", "OnKey", "OnScroll", "OnTooltip" };

	public static int Main(string[] args)
	{
		string dataFolder = Option(args, "--data");
		if (dataFolder != null)
		{
			Application.SetPersistentDataPath(Path.GetFullPath(dataFolder));
		}
		string firstScene = Scenes.First;
		string developerScene = Option(args, "--scene");
		if (developerScene != null)
		{
			if (Array.IndexOf(Scenes.Developer, developerScene) < 0)
			{
				Console.WriteLine("'" + developerScene + "' is not a developer scene (" + string.Join(", ", Scenes.Developer) + ")");
				return 1;
			}
			Application.SetDataPath(Path.GetFullPath("Assets"));
			firstScene = developerScene;
		}
		Scenes.Register(developerScene != null);
		SceneManager.LoadScene(firstScene);
		var taps = new ConcurrentQueue<string>();
		int inputEnded = 0;
		var reader = new Thread(() =>
		{
			string typed;
			while ((typed = Console.ReadLine()) != null)
			{
				taps.Enqueue(typed);
			}
			Volatile.Write(ref inputEnded, 1);
		});
		reader.IsBackground = true;
		reader.Start();
		var clock = Stopwatch.StartNew();
		double lastFrame = 0;
		while (!Engine.QuitRequested)
		{
			bool lastRound = Volatile.Read(ref inputEnded) == 1;
			string tap;
			while (taps.TryDequeue(out tap))
			{
				Tap(tap);
			}
			double now = clock.Elapsed.TotalSeconds;
			Engine.Frame((float)(now - lastFrame));
			lastFrame = now;
			Screen(now);
			if (lastRound)
			{
				break;
			}
			int wait = (int)((lastFrame + 1.0 / 60 - clock.Elapsed.TotalSeconds) * 1000);
			if (wait > 0)
			{
				Thread.Sleep(wait);
			}
		}
		return 0;
	}

	static string Option(string[] args, string name)
	{
		int index = Array.IndexOf(args, name);
		if (index < 0 || index + 1 >= args.Length)
		{
			return null;
		}
		return args[index + 1];
	}

	static readonly Dictionary<object, string> shownTexts = new Dictionary<object, string>();
	static readonly Dictionary<object, string> seenTexts = new Dictionary<object, string>();
	static readonly Dictionary<object, double> seenSince = new Dictionary<object, double>();

	/// <summary>Prints each label (and each label of the last GUI pass) once its text has stood for 0.3 s.</summary>
	static void Screen(double now)
	{
		var texts = new Dictionary<object, string>();
		var names = new Dictionary<object, string>();
		foreach (var label in UnityEngine.Object.FindObjectsOfType<UILabel>())
		{
			texts[label] = label.text == null ? "" : label.text;
			names[label] = label.name;
		}
		for (int i = 0; i < GUI.labels.Count; i++)
		{
			string key = "GUI" + i;
			texts[key] = GUI.labels[i];
			names[key] = "GUI";
		}
		foreach (var gone in seenTexts.Keys.Except(texts.Keys).ToArray())
		{
			shownTexts.Remove(gone);
			seenTexts.Remove(gone);
			seenSince.Remove(gone);
		}
		foreach (var entry in texts)
		{
			string shown;
			if (shownTexts.TryGetValue(entry.Key, out shown) && shown == entry.Value)
			{
				continue;
			}
			string seen;
			if (!seenTexts.TryGetValue(entry.Key, out seen) || seen != entry.Value)
			{
				seenTexts[entry.Key] = entry.Value;
				seenSince[entry.Key] = now;
				continue;
			}
			if (now - seenSince[entry.Key] < 0.3)
			{
				continue;
			}
			shownTexts[entry.Key] = entry.Value;
			if (entry.Value.Length > 0)
			{
				Console.WriteLine("  [" + names[entry.Key] + "] " + entry.Value);
			}
		}
	}

	public static void Tap(string line)
	{
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		for (int nameLength = 1; nameLength < words.Length; nameLength++)
		{
			GameObject target = Find(string.Join(" ", words, 0, nameLength));
			if (target == null)
			{
				continue;
			}
			string methodName = words[nameLength];
			string argument = null;
			if (nameLength + 1 < words.Length)
			{
				argument = string.Join(" ", words, nameLength + 1, words.Length - nameLength - 1);
			}
			bool dragEndOver = methodName == "OnDragEnd" && argument != null;
			int parameterCount = argument == null || dragEndOver ? 0 : 1;
			foreach (var component in target.GetComponents<MonoBehaviour>())
			{
				MethodInfo handler = Handler(component.GetType(), methodName, parameterCount);
				if (handler == null)
				{
					continue;
				}
				Console.WriteLine("> " + line);
				object value = null;
				if (dragEndOver)
				{
					UICamera.hoveredObject = Find(argument);
				}
				else if (argument != null)
				{
					Type parameterType = handler.GetParameters()[0].ParameterType;
					try
					{
						value = Convert(argument, parameterType);
					}
					catch (Exception)
					{
						Console.WriteLine("> cannot read '" + argument + "' as " + parameterType.Name);
						return;
					}
					if (value == null)
					{
						Console.WriteLine("> no active " + parameterType.Name + " named '" + argument + "'");
						return;
					}
				}
				if (Array.IndexOf(TouchEvents, methodName) >= 0)
				{
					target.SendMessage(methodName, value);
				}
				else
				{
					Invoke(component, handler, value);
				}
				return;
			}
		}
		if (words.Length > 0)
		{
			Console.WriteLine("> " + line + ": no active object with that method");
		}
	}

	/// <summary>The method of that name a touch reaches on the component (the walk stops at MonoBehaviour, so
	/// StartCoroutine, Invoke and SendMessage are never reached).</summary>
	static MethodInfo Handler(Type type, string methodName, int parameterCount)
	{
		bool developerScene = Array.IndexOf(Scenes.Developer, SceneManager.GetActiveScene().name) >= 0;
		for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
		{
			foreach (var method in type.GetMethods(Declared))
			{
				if (method.Name != methodName || method.GetParameters().Length != parameterCount)
				{
					continue;
				}
				if (Array.IndexOf(TouchEvents, methodName) >= 0)
				{
					return method;
				}
				if (method.IsPublic && (method.ReturnType == typeof(void) || developerScene && method.ReturnType == typeof(IEnumerator)))
				{
					return method;
				}
			}
		}
		return null;
	}

	/// <summary>Calls the method as a button's EventDelegate does (a coroutine is started); what it throws is logged.</summary>
	static void Invoke(MonoBehaviour component, MethodInfo handler, object value)
	{
		object[] arguments = null;
		if (handler.GetParameters().Length == 1)
		{
			arguments = new object[] { value };
		}
		try
		{
			var routine = handler.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null) as IEnumerator;
			if (routine != null)
			{
				component.StartCoroutine(routine);
			}
		}
		catch (Exception exception)
		{
			UnityEngine.Debug.LogException(exception);
		}
	}

	static GameObject Find(string name)
	{
		int hash = name.LastIndexOf('#');
		int position;
		if (hash < 0 || !int.TryParse(name.Substring(hash + 1), out position))
		{
			return GameObject.Find(name);
		}
		name = name.Substring(0, hash);
		return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name && g.activeInHierarchy).Skip(position - 1).FirstOrDefault();
	}

	static object Convert(string argument, Type type)
	{
		if (type == typeof(string))
		{
			return argument;
		}
		if (type == typeof(bool))
		{
			return argument == "1" || argument.Equals("true", StringComparison.OrdinalIgnoreCase);
		}
		if (type.IsEnum)
		{
			return Enum.Parse(type, argument, true);
		}
		if (type == typeof(GameObject))
		{
			return Find(argument);
		}
		if (typeof(Component).IsAssignableFrom(type))
		{
			GameObject named = Find(argument);
			if (named == null)
			{
				return null;
			}
			return named.GetComponent(type);
		}
		if (type == typeof(Vector2) || type == typeof(Vector3))
		{
			var numbers = argument.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).Concat(new[] { 0f, 0f }).ToArray();
			if (type == typeof(Vector2))
			{
				return new Vector2(numbers[0], numbers[1]);
			}
			return new Vector3(numbers[0], numbers[1], numbers[2]);
		}
		return System.Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
	}
}
