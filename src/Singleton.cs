/*
 * Two singleton bases: Singleton builds its instance eagerly with new T(), while MonoSingleton
 * looks up an existing scene component on first access and caches it.
 */
using UnityEngine;

public class Singleton<T> where T : new()
{
    private static readonly T instance = new T();

    public static T Instance { get { return instance; } }
}

public abstract class MonoSingleton<T> : MonoBehaviour where T : Component
{
    protected MonoSingleton() { }

    static T mInstance;

    public static T Instance
    {
        get
        {
            // A destroyed component compares equal to null, so the next access searches again.
            if (mInstance == null) mInstance = FindObjectOfType<T>();
            return mInstance;
        }
    }

    public static bool Instantiated
    {
        get
        {
            return mInstance != null;
        }
    }
}
