/*
 * Instantiates its prefab either as a child at the spawner's origin or as a free object at the
 * spawner's world position.
 */
using UnityEngine;

public class FXPrefabSpawner : MonoBehaviour {

    public GameObject prefab;

    public void Spawn(bool freeFromParent = false)
    {
        GameObject go = Instantiate(prefab);
        if (!freeFromParent)
        {
            // Parented copies then move with the spawner.
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
        }
        else
        {
            go.transform.position = transform.position;
        }
    }
}
