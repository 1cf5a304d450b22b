/*
 * A scene component that lists a shop's stock. Special item IDs come first, then items drawn for
 * each criteria entry, and the whole list is capped at maxItems. Reseeding Unity's global random
 * generator from the level and/or quest value makes the same selection repeat until that value
 * changes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ShopInWorld : MonoBehaviour {
    public string shopName;
    public int maxItems;
    public bool changeOnLevelup;
    public bool changeOnQuestComplete;
    public string[] specialItems;
    public ShopItemsAmountAndType[] criterias;

    [System.Serializable]
    public struct ShopItemsAmountAndType {
        public int amount;
        public int tierMin;
        public int tierMax;
        public ItemRarity rarity;
        public PrimaryType primaryType;
        public WeaponType weaponType;
    }

    List<Item> getItemsFromAmountAndType(ShopItemsAmountAndType itemsAmountAndType, int currentLevel, int lastQuestComplete) {

        // With both flags set, the seed is the sum of the two values, so level 5 with 3 quests and
        // level 6 with 2 quests both seed 8. With one flag set, that value alone is the seed. With
        // neither flag set, nothing is reseeded and the stock differs on every call. InitState
        // changes UnityEngine.Random for every other caller as well.
        if (changeOnLevelup && changeOnQuestComplete) {
            Random.InitState(currentLevel + lastQuestComplete);
        } else if (changeOnLevelup) {
            Random.InitState(currentLevel);
        } else if (changeOnQuestComplete) {
            Random.InitState(lastQuestComplete);
        }

        ItemsFilter filter = new ItemsFilter();
        filter.ItemType = itemsAmountAndType.primaryType;
        List<Item> items = Singleton<ItemRepository>.Instance.GetItems(filter);
        items = items.Where(x => x.Rarity.Equals(itemsAmountAndType.rarity)).ToList();

        if (itemsAmountAndType.primaryType.Equals(PrimaryType.HandHeld)) {
            if (itemsAmountAndType.weaponType != WeaponType.None) {
                // The cast assumes every item listed under the HandHeld type is a HandHeld
                // instance.
                items = items.Where(x => ((HandHeld)x).weaponType.Equals(itemsAmountAndType.weaponType)).ToList();
            }
        }

        // Both tier bounds are exclusive. For example, tierMin 2 and tierMax 5 keep only levels 3
        // and 4.
        items = items.Where(x => x.ItemLevel < itemsAmountAndType.tierMax && x.ItemLevel > itemsAmountAndType.tierMin).ToList();
        // Each item draws one random key, so the order is a uniform shuffle.
        items = items.OrderBy(x => Random.Range(0f, 1f)).ToList();
        return items.Take(itemsAmountAndType.amount).ToList();
    }

    public List<Item> loadItems(int currentLevel, int lastQuestComplete) {
        List<Item> itemsToAdd = new List<Item>();

        // Special items that cannot be found, or that the player already owns, are left out.
        foreach (string itemId in specialItems) {
            var item = Singleton<ItemRepository>.Instance.GetItem(itemId);
            if (item != null) {
                bool hasItem = Singleton<CharacterInventory>.Instance.HasItem(item);
                if (!hasItem) {
                    itemsToAdd.Add(item);
                }
            }
        }

        foreach (ShopItemsAmountAndType criteria in criterias) {
            itemsToAdd.AddRange(getItemsFromAmountAndType(criteria, currentLevel, lastQuestComplete));
        }

        // Specials are added first, so trimming to maxItems drops criteria items before any
        // special.
        return itemsToAdd.Take(maxItems).ToList();
    }
}
