/*
 * A singleton that rolls the rewards for a fight. The item count and the level cap come from a
 * random roll and the highest-level enemy, while gold and XP come from one enemy's level, each
 * scaled by the character's bonuses. When the first enemy is the starting rat, a fixed quest item
 * replaces the rolled drops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LootManager : Singleton<LootManager> {
    public LootManager() {

    }

    /// <summary>
    /// No enemies (a null or empty list) give no loot.
    /// </summary>
    public List<Item> GetLoot(List<EnemyData> enemyData = null) {
        List<Item> newItems = new List<Item>();
        if (enemyData == null || enemyData.Count == 0)
            return newItems;
        // The int overload excludes its maximum, so the roll is 0–99 before the drop-rate bonus is
        // added, and the bonus can push it past 99.
        var roll = UnityEngine.Random.Range(0, 100);
        var amountOfItems = 0;

        roll += Singleton<Character>.Instance.ItemDropRateBonus();
        // The highest-level enemy sets the item level cap below, even when the list holds weaker
        // enemies.
        EnemyData enemy = enemyData.OrderByDescending(x => x.Level).First();

        // With no bonus: 0–55 drops nothing (56%), 56–85 drops one item (30%), 86–96 drops two
        // (11%), and 97–99 drops three (3%).
        if (roll <= 55)
            amountOfItems = 0;
        else if (roll <= 85)
            amountOfItems = 1;
        else if (roll <= 96)
            amountOfItems = 2;
        else
            amountOfItems = 3;

        List<Item> items = null;
        if (enemyData != null) {
            ItemsFilter filter = new ItemsFilter();

            // The cap is the level divided by 2.5 and rounded up. Level 7 gives 2.8, so 3; level 5
            // gives exactly 2.
            var maxItemLevel = (int)System.Math.Ceiling((decimal)(enemy.Level / 2.50f));
            // Keeps rarities ordered below Set in the enum. Usable items are removed unless their
            // ID is 33, 118 or 119.
            items = Singleton<ItemRepository>.Instance.GetItems().Where(x => x.ItemLevel <= maxItemLevel).Where(x => x.Rarity < ItemRarity.Set).ToList();
            items = items.Where(x => x.PrimaryType != PrimaryType.UsableItem || x.ID == 33 || x.ID == 118 || x.ID == 119).ToList();
        }

        // Each pick is independent, so the same item can drop more than once.
        for (int i = 0; i < amountOfItems; i++) {
            var item = items.GetRandomFromList();
            if (newItems != null)
                newItems.Add(item);
        }

        // The special check uses the first enemy in the list, not the highest-level one. A
        // non-null result replaces the rolled drops completely.
        List<Item> secialItems = DoFightSpecialItems(enemyData.FirstOrDefault());
        if (secialItems != null) {
            newItems = secialItems;
        }

        return newItems;
    }

    public int GetGold(EnemyData enemyData) {
        int gold = 0;
        if (enemyData != null) {
            // Float Range is inclusive, so adding 1 lets the truncation reach the maximum; the
            // per-level amount is multiplied by enemy level.
            gold = enemyData.Level * (int)UnityEngine.Random.Range((float)GameConstants.GoldPerLevelFromEnemyMin, (float)GameConstants.GoldPerLevelFromEnemyMax + 1f);
        } else {
            // With int arguments the maximum is excluded, so this always yields 1.
            gold = UnityEngine.Random.Range(1, 2);
        }

        // The result is rounded up after the bonus is applied. For example, a bonus of 1.1 on 7
        // gold gives 7.7, so 8.
        return (int)System.Math.Ceiling(Singleton<Character>.Instance.GoldBonus() * gold);
    }

    /// <summary>
    /// The enemy level times the per-level constant is rounded to the nearest whole number. With no
    /// enemy the value is 1–4, because the int range excludes 5. The bonus is then applied and the
    /// result rounded up.
    /// </summary>
    public int getXP(EnemyData enemyData) {
        int xp = 0;
        if (enemyData != null) {
            xp = Mathf.RoundToInt(enemyData.Level * GameConstants.XpPerLevelFromEnemy);
        } else {
            xp = UnityEngine.Random.Range(1, 5);
        }

        return (int)System.Math.Ceiling(Singleton<Character>.Instance.XpBonus() * xp);
    }

    /// <summary>
    /// Returns null for any other enemy so GetLoot keeps its rolled items. For the starting rat, if
    /// item 4 is not found, the returned empty list still replaces the drops, so nothing drops.
    /// </summary>
    List<Item> DoFightSpecialItems(EnemyData enemyData) {
        List<Item> returningItems = new List<Item>();
        if (enemyData.enemyId == (int)EnemyEnum.STARTINGRAT) {
            var questItem = Singleton<ItemRepository>.Instance.GetItem(4);
            if (questItem != null)
                returningItems.Add(questItem);

            return returningItems;
        }

        return null;
    }
}
