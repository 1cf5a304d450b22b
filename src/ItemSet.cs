/*
 * A named group of items with a list of bonuses, each unlocked by a minimum number of equipped
 * pieces from the group. The ID, name and size are stored as ObscuredTypes values.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;

public class ItemSet {

    public ObscuredInt ItemSetID;
    public ObscuredString ItemSetName;
    public ObscuredInt TotalItemsInSet;
    public List<ItemBonus> ItemBonuses = new List<ItemBonus>();

    public ItemSet() {

    }

    /// <summary>
    /// A bonus applies when its required count is at most the equipped count. For example, with
    /// bonuses needing 2 and 4 pieces and 3 pieces equipped, only the 2-piece bonus is applied.
    /// </summary>
    public void ApplySetBonuses(PlayerData playerData, int numberOfEquippedItemsInSet) {
        foreach (var itemBonus in ItemBonuses) {
            if (itemBonus.RequiredNumberOfSetItemsForBonus <= numberOfEquippedItemsInSet) {
                itemBonus.ApplyBonus(playerData);
            }
        }
    }

    /// <summary>
    /// Uses the same threshold as ApplySetBonuses but only returns the matching bonuses as a new
    /// list.
    /// </summary>
    public List<ItemBonus> GetSetBonusesThatMeetRequirement(int numberOfEquippedItemsInSet) {
        return this.ItemBonuses.Where(x => x.RequiredNumberOfSetItemsForBonus <= numberOfEquippedItemsInSet).ToList();
    }
}
