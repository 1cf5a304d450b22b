/*
 * A singleton that keeps the stock for each shop, keyed by world object ID. It creates a shop's
 * stock on the first visit and adds items once level or quest progress passes the shop's refresh
 * thresholds. It converts stores to and from PersistenceStore for saving. Selection is seeded from
 * the level, the finished quest segments and the shop ID, so a draw repeats until one of these
 * changes.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class ShopManager : Singleton<ShopManager> {
    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so loading an ID that is already present throws,
    /// whether SetUpItems created it or LoadStore ran twice.
    /// </summary>
    Dictionary<WorldObjectId, Store> stores = new Dictionary<WorldObjectId, Store>();

    public ShopManager() {
    }

    /// <summary>
    /// Saved item IDs that no longer resolve are silently dropped.
    /// </summary>
    public void LoadStore(List<PersistenceStore> storesToLoad) {
        foreach (PersistenceStore store in storesToLoad) {
            Store newStore = new Store();
            newStore.lastLevelChange = store.lastLevelChange;
            newStore.lastQuestChange = store.lastQuestChange;
            foreach (PersistenceItem item in store.items) {
                var storeItem = Singleton<ItemRepository>.Instance.GetItem(item.Id);
                if (storeItem != null) {
                    newStore.items.Add(storeItem);
                }
            }
            newStore.Id = (WorldObjectId)store.storeId;
            // A store with this ID is logged and skipped instead of being registered.
            if (newStore.Id == WorldObjectId.NoneImportant) {
                Debug.Log("Trying to load store with id none important");
                continue;
            }
            stores.Add(newStore.Id, newStore);
        }
    }

    /// <summary>
    /// For an existing store, NeedsItemRefresh both checks and resets the counters; new items are
    /// added only if no stocked item has the same name, so stock only grows. A new store records
    /// the current level and quest count as its baseline.
    /// </summary>
    public List<Item> SetUpItems(ShopArea area) {
        if (stores.ContainsKey(area.id)) {
            Store store = stores[area.id];
            if (store.NeedsItemRefresh(area)) {
                var newItems = CreateItems(area, true);
                foreach (Item item in newItems) {
                    if (!store.items.Any(x => x.Name == item.Name)) {
                        store.items.Add(item);
                    }
                }
            }
            // This is the live list, so any change a caller makes alters the stored stock.
            return store.items;
        } else {
            Store store = new Store();
            store.lastLevelChange = Singleton<Character>.Instance.Level;
            store.lastQuestChange = Singleton<QuestManager>.Instance.GetNumberOfFinishedQuestsSegments();

            var itemsToAdd = CreateItems(area, false);
            store.items.AddRange(itemsToAdd);

            stores.Add(area.id, store);
            return store.items;
        }
    }

    /// <summary>
    /// Special items are added only on the first stocking, not on refreshes.
    /// </summary>
    public List<Item> CreateItems(ShopArea area, bool isRefresh) {
        List<Item> itemsToAdd = new List<Item>();
        if (!isRefresh) {
            foreach (int itemId in area.specialItems) {
                var item = Singleton<ItemRepository>.Instance.GetItem(itemId);
                if (item != null) {
                    itemsToAdd.Add(item);
                } else {
                    H.print("Special item dosen't exist!");
                }
            }
        }

        foreach (ShopItemsAmountAndType criteria in area.criterias) {
            itemsToAdd.AddRange(GetItemsFromAmountAndType(criteria, Singleton<Character>.Instance.Level, Singleton<QuestManager>.Instance.GetNumberOfFinishedQuestsSegments(), area));
        }

        // The check runs after collection and writes to the area object, so the raised maxItems
        // stays on that area.
        if (area.maxItems < area.specialItems.Count()) {
            area.maxItems = area.specialItems.Count();
            H.print("Special items don't fit in store. Expanding store!");
        }

        var amountOfItemsToAdd = area.maxItems;
        if (isRefresh) {
            amountOfItemsToAdd = area.refreshAmount;
        }

        // Deduplicating by ID keeps the first occurrence, so specials win. For example, specials
        // [10] plus criteria items [10, 12, 15] with a limit of 2 give [10, 12]. On a refresh the
        // limit is refreshAmount.
        return itemsToAdd.GroupBy(x => x.ID).Select(y => y.First()).Take(amountOfItemsToAdd).ToList();
    }

    List<Item> GetItemsFromAmountAndType(ShopItemsAmountAndType itemsAmountAndType, int currentLevel, int finishedQuestCount, ShopArea area) {
        // For example, level 4, 3 finished quests and area ID 2 seed 432. Every criteria entry in
        // one CreateItems call reseeds with the same value, so each draw starts from the same
        // sequence.
        UnityEngine.Random.InitState(currentLevel * 100 + finishedQuestCount * 10 + (int)area.id);
        ItemsFilter filter = new ItemsFilter();
        filter.ItemType = itemsAmountAndType.PrimaryType;
        List<Item> items = Singleton<ItemRepository>.Instance.GetItems(filter);
        // Rarity None means any rarity is accepted.
        if (itemsAmountAndType.Rarity != ItemRarity.None) {
            items = items.Where(x => x.Rarity.Equals(itemsAmountAndType.Rarity)).ToList();
        }

        if (itemsAmountAndType.PrimaryType.Equals(PrimaryType.HandHeld)) {
            if (itemsAmountAndType.WeaponType != WeaponType.None) {
                items = items.Where(x => ((HandHeld)x).weaponType.Equals(itemsAmountAndType.WeaponType)).ToList();
            }
        }

        // Unlike in ShopInWorld, both tier bounds here are inclusive.
        items = items.Where(x => x.ItemLevel <= itemsAmountAndType.TierMax).Where(x => x.ItemLevel >= itemsAmountAndType.TierMin).ToList();
        items = items.OrderBy(x => UnityEngine.Random.Range(0f, 1f)).ToList();
        return items.Take(itemsAmountAndType.Amount).ToList();
    }

    /// <summary>
    /// The reverse of LoadStore: it writes each store's counters, its ID and its items as
    /// PersistenceItem entries.
    /// </summary>
    public List<PersistenceStore> GetDataAsPersistenceItems() {
        List<PersistenceStore> newStores = new List<PersistenceStore>();
        foreach (var store in stores) {
            PersistenceStore newStore = new PersistenceStore();
            newStore.lastQuestChange = store.Value.lastQuestChange;
            newStore.lastLevelChange = store.Value.lastLevelChange;
            newStore.items = new List<PersistenceItem>();
            newStore.storeId = (int)store.Key;
            foreach (Item item in store.Value.items) {
                newStore.items.Add(new PersistenceItem(item));
            }

            newStores.Add(newStore);
        }

        return newStores;
    }
}
