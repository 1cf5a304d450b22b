/*
 * Editor helpers that build a grid of world part objects under WorldSceneLoader, then move objects
 * under Placer into the scene named after the part whose area holds them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;

public class WorldSceneCreation : MonoBehaviour
{
    public int width;
    public int height;
    public int NumbersInX = 15;
    public int NumbersInY = 15;
    public static bool ShowDrawAllTheTime = false;

    public void CreateWorldParts()
    {
        // y runs from 0 to NumbersInY inclusive and x from 0 to NumbersInX - 1, so the defaults
        // build 15 × 16 = 240 parts; NumbersInX must be at least 1 for rows to wrap.
        int x = 0;
        int y = 0;
        while (true)
        {
            GameObject parentObject = new GameObject(x + "." + y);
            GameObject inside = new GameObject(x + "." + y + "In");
            GameObject outside = new GameObject(x + "." + y + "Out");
            BoxCollider2D insideCollider = inside.AddComponent<BoxCollider2D>();
            insideCollider.isTrigger = true;
            // The child is parented before the part moves, so its box stays centred on the part:
            // In reaches 10 units past each edge and Out 30, overlapping neighbours.
            insideCollider.transform.parent = parentObject.transform;
            insideCollider.size = new Vector2(width + 20, height + 20f);
            // Both tags must be defined in the project or assigning them throws.
            insideCollider.tag = "WorldPartScene";

            BoxCollider2D outsideCollider = outside.AddComponent<BoxCollider2D>();
            outsideCollider.isTrigger = true;
            outsideCollider.transform.parent = parentObject.transform;
            outsideCollider.size = new Vector2(width + 60, height + 60f);
            outsideCollider.tag = "WorldPartSceneOut";
            parentObject.transform.parent = GameObject.Find("WorldSceneLoader").transform;
            parentObject.transform.position = new Vector2(x * width, y * height);
            var drawComp = parentObject.AddComponent<DrawWorldPart>();
            drawComp.Init(x, y);
            x++;
            if (x == NumbersInX)
            {
                x = 0;
                y++;
            }
            if (y > NumbersInY)
            {
                break;
            }
        }
    }

    [ContextMenu("Toogle draw")]
    public void ToogleDraw()
    {
        // Static, so the flag is shared by all instances.
        ShowDrawAllTheTime = !ShowDrawAllTheTime;
    }

    [ContextMenu("Put in right scene")]
    public void PutInRightScene()
    {
        Transform root = GameObject.Find("Placer").transform;
        var children = root.GetComponentsInChildren<Transform>(true);
        var partWorlds = new System.Collections.Generic.List<DrawWorldPart>();
        var childrenparts = GameObject.Find("WorldSceneLoader").transform.GetComponentsInChildren<Transform>(true);
        foreach (var child in childrenparts)
        {
            var part = child.GetComponent<DrawWorldPart>();
            if (part != null)
            {
                partWorlds.Add(part);
            }
        }
        foreach (var placed in children)
        {
            foreach (var part in partWorlds)
            {
                if (part.ShouldContainGameObject(placed.position))
                {
                    if (placed.name != "Placer")
                    {
                        Debug.Log(part.name);
                        // GetSceneByName finds only loaded scenes, so the part's scene must be
                        // open; the object goes under that scene's first root object.
                        var scene = SceneManager.GetSceneByName(part.name);
                        var go = scene.GetRootGameObjects().First();
                        // Every descendant moves on its own, so nested objects land directly under
                        // the scene root; unclaimed ones stay under Placer.
                        placed.parent = go.transform;
                        break;
                    }
                }
            }
        }
    }
}
