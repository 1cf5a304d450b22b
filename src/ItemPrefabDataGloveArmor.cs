/*
 * An ItemPrefabData subclass whose populate override only calls the base method, so it behaves
 * exactly like ItemPrefabData.
 */
using UnityEngine;

public class ItemPrefabDataGloveArmor : ItemPrefabData {
    public ItemPrefabDataGloveArmor() {

    }

    public override void popuplateItemPrefab(ItemPrefab itemPrefab) {
        base.popuplateItemPrefab(itemPrefab);
    }
}
