using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

/// <summary>
/// Gives each test the game's static state as a fresh start of the program has it: static fields back to
/// their first values, and the plain singletons (Singleton&lt;T&gt;, static readonly) and other read-only
/// statics emptied in place by copying a new object's fields into them.
/// </summary>
static class GameState
{
	const BindingFlags Statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	static List<KeyValuePair<FieldInfo, object>> first;

	public static void Fresh()
	{
		if (first == null)
			first = Types().SelectMany(t => t.GetFields(Statics)).Where(f => !f.IsLiteral)
				.Select(f => new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null)))).ToList();
		foreach (var p in first)
		{
			object now = p.Key.GetValue(null);
			if (!p.Key.IsInitOnly) p.Key.SetValue(null, Copy(p.Value));
			else if (now != null && !(now is string) && !now.GetType().IsValueType && now.GetType().GetConstructor(Type.EmptyTypes) != null)
			{
				object fresh = Activator.CreateInstance(now.GetType());
				for (var t = now.GetType(); t != null; t = t.BaseType)
				{
					foreach (var f in t.GetFields(Fields))
					{
						f.SetValue(now, f.GetValue(fresh));
					}
				}
			}
		}
	}

	static object Copy(object v)
	{
		if (v == null || v is string || v.GetType().IsValueType) return v;
		if (v is Array) return ((Array)v).Clone();
		// A collection is copied with what it holds (a static constructor may have filled it).
		var copy = v.GetType().GetConstructors().FirstOrDefault(c => c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType.IsInstanceOfType(v));
		if (copy != null) return copy.Invoke(new[] { v });
		return v.GetType().GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(v.GetType()) : v;
	}

	static IEnumerable<Type> Types()
	{
		var game = typeof(Character).Assembly.GetTypes().Where(t => !t.Name.Contains('<') && !t.ContainsGenericParameters).ToList();
		var plain = game.Where(t => t.IsClass && !t.IsAbstract && !typeof(UnityEngine.Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null);
		var mono = game.Where(t => typeof(UnityEngine.Component).IsAssignableFrom(t) && !t.IsAbstract);
		return game.Concat(plain.Select(t => typeof(Singleton<>).MakeGenericType(t)))
			.Concat(mono.Select(t => typeof(MonoSingleton<>).MakeGenericType(t)));
	}
}
