/*
 * Small helpers for picking a random list element, cloning a collection of items, swapping two
 * list entries by index, and building an object's hierarchy path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ExtensionMethods
{
    public static T GetRandomFromList<T>(this List<T> list)
    {
        // An empty list returns the type's default value, null for reference types, instead of
        // throwing.
        if (list.Count == 0) return default(T);
        // Unity's integer Random.Range excludes the upper bound, so any index from 0 to Count-1
        // can be picked.
        return list[Random.Range(0, list.Count)];
    }
    public static List<Item> CloneItemCollection(this IEnumerable<Item> collection)
    {
        List<Item> newList = new List<Item>();
        foreach(Item p in collection) newList.Add((Item)p.Clone());
        return newList;
    }

    public static void Swap<T>(this IList<T> list, int indexA, int indexB)
    {
        // Both indexes must be valid for the list, or the indexer throws.
        T tmp = list[indexA];
        list[indexA] = list[indexB];
        list[indexB] = tmp;
    }

    public static string GetGameObjectPath(this GameObject obj)
    {
        // Example: an object "Sword" under "Hand" under the root "Player" gives
        // "/Player/Hand/Sword".
        string path = "/" + obj.name;
        while (obj.transform.parent != null)
        {
            obj = obj.transform.parent.gameObject;
            path = "/" + obj.name + path;
        }
        return path;
    }

}
