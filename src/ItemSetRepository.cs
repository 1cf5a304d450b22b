/*
 * A singleton catalogue of item sets built in code. ItemSets stays null until
 * SetUpSetItemRepository runs, so GetItemSetByID has nothing to search before that call.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class ItemSetRepository : Singleton<ItemSetRepository> {

    public List<ItemSet> ItemSets;

    public ItemSetRepository() {
    }

    /// <summary>
    /// Each call assigns a fresh list, so calling it twice replaces the sets rather than
    /// duplicating them. For example, the first set grants max health 5 at 2 pieces and adds crit
    /// chance 5 at 4 pieces.
    /// </summary>
    public void SetUpSetItemRepository() {
        ItemSet itemSet = null;
        ItemBonus itemBonus = null;
        ItemSets = new List<ItemSet>();

        itemSet = new ItemSet();
        itemSet.ItemSetID = 1;
        itemSet.ItemSetName = "Defenders Set";
        itemSet.TotalItemsInSet = 4;
        itemSet.ItemBonuses.Add(new ItemBonusMaxHealth(5).SetRequiredNumberOfSetItemsForBonus(2));
        itemSet.ItemBonuses.Add(new ItemBonusCritChance(5).SetRequiredNumberOfSetItemsForBonus(4));
        ItemSets.Add(itemSet);

        itemSet = new ItemSet();
        itemSet.ItemSetID = 2;
        itemSet.ItemSetName = "Twin Rings";
        itemSet.TotalItemsInSet = 2;
        itemSet.ItemBonuses.Add(new ItemBonusMaxHealth(10).SetRequiredNumberOfSetItemsForBonus(2));
        ItemSets.Add(itemSet);
    }

    /// <summary>
    /// List.Find returns null when no set has the requested ID.
    /// </summary>
    public ItemSet GetItemSetByID(int id) {
        return ItemSets.Find(x => x.ItemSetID == id);
    }
}
