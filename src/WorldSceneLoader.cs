/*
 * Keeps a static list of the world-part scene names currently in scope and asks SceneLoader to
 * load or unload them asynchronously. Names already in the list are skipped, and scenes that are
 * already loaded are not requested again. It also finds the world part closest to the player among
 * the children of the object named WorldSceneLoader, and caches that part's name until it is
 * reset.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WorldSceneLoader : MonoBehaviour
{
    /// <summary>
    /// Static and shared; LoadScene adds a name only when it is absent, so each name appears at
    /// most once.
    /// </summary>
    public static List<string> WorldPartInScope = new List<string>();
    public static string closestWorldPartAtLoad;

    public WorldSceneLoader()
    {
    }

    public static void LoadScene(string sceneName)
    {
        if (!WorldPartInScope.Any(x => x == sceneName))
        {
            WorldPartInScope.Add(sceneName);
            H.print("Adding " + sceneName);
            // A scene that is already loaded is still recorded as in scope, but no second load is
            // requested.
            if (!SceneManager.GetSceneByName(sceneName).isLoaded)
            {
                SceneLoader.Instance.LoadSceneAsync(sceneName);
            }
        }
    }

    public static void SetClosestWorldPart()
    {
        // Throws when the map object has no children, because GetClosestWorldPart then returns
        // null.
        closestWorldPartAtLoad = GetClosestWorldPart().name;
    }

    public static void ResetClosestWorldPart()
    {
        closestWorldPartAtLoad = string.Empty;
    }

    public static string GetClosestWorldPartAtLoad()
    {
        // Recomputes lazily when the cache is null or empty, for example after
        // ResetClosestWorldPart.
        if(string.IsNullOrEmpty(closestWorldPartAtLoad))
        {
            closestWorldPartAtLoad = GetClosestWorldPart().name;
        }

        return closestWorldPartAtLoad;
    }   

    public static void UnloadScene(string sceneName)
    {
        if (WorldPartInScope.Any(x => x == sceneName))
        {
            // The updated scope list, without this scene, is passed on to UnLoadSceneAsync.
            WorldPartInScope.RemoveAt(WorldPartInScope.IndexOf(sceneName));
            SceneLoader.Instance.UnLoadSceneAsync(sceneName, WorldPartInScope);
        }
    }

    public static void ClearAll()
    {
        WorldPartInScope.Clear();
    }

    internal static int GetNumberOfLoadedScenes()
    {
        return WorldPartInScope.Count;
    }

    private static Transform GetClosestWorldPart()
    {
        // Expects a scene object named WorldSceneLoader whose direct children are the world parts;
        // if no such object exists, the loop below throws.
        var mapMaster = GameObject.Find("WorldSceneLoader");

        List<Transform> partList = new List<Transform>();
        foreach (Transform child in mapMaster.transform)
        {
            partList.Add(child);
        }
        Transform[] allPartsOfMap = partList.ToArray();
        Transform bestTarget = null;
        float closestDistance = Mathf.Infinity;
        Vector3 currentPosition = CharacterMovement.Instance.transform.position;
        foreach (Transform part in allPartsOfMap)
        {
            float distanceToTarget = Vector3.Distance(part.position, currentPosition);
            // Strict less-than keeps the earliest child on ties: for parts at distances 5, 3 and
            // 3, the second part wins.
            if (distanceToTarget < closestDistance)
            {
                closestDistance = distanceToTarget;
                bestTarget = part;
            }
        }
        return bestTarget;
    }
}
