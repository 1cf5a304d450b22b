/*
 * A MonoBehaviour with empty Start and Update methods; it holds no data and does nothing.
 */
using UnityEngine;

public class ItemPrefabDataChestArmor : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
    }
}
