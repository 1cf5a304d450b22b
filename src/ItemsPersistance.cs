/*
 * Builds the item list from the JSON text asset held by GameInitilizer. Each entry's ItemType
 * string is parsed to a PrimaryType, which selects a concrete Item subclass; that instance then
 * fills itself from the entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemsPersistance
{
    public ItemsPersistance()
    {
    }

    /// <summary>
    /// Each entry is handled on its own. An entry whose type fails to parse, maps to no class, or
    /// fails in LoadFromJson is logged by its index and skipped, so the result can be shorter than
    /// the JSON array.
    /// </summary>
    public static List<Item> LoadItems()
    {
        List<Item> items = new List<Item>();
        var file = MonoSingleton<GameInitilizer>.Instance.asset;
        JSONObject j = new JSONObject(file.text);
        int i = 0;
        foreach (JSONObject item in j.list)
        {
            Item itemToLoad = null;
            try
            {
                itemToLoad = GetItemFromEnum(H.ParseEnum<PrimaryType>(item["ItemType"].str));
                itemToLoad.LoadFromJson(item);
                items.Add(itemToLoad);
            }
            catch
            {
                Debug.Log("Failed to set up item " + i);
            }

            // Failed entries are counted too, so the logged index matches the entry's position in
            // the JSON array.
            i++;
        }
        return items;
    }

    /// <summary>
    /// Creates a new instance for each handled type, and a BackArmor is always created as a Cape.
    /// Any other type returns null, which makes LoadFromJson throw inside LoadItems' try, so that
    /// entry is skipped.
    /// </summary>
    static Item GetItemFromEnum(PrimaryType itemType)
    {
        if (itemType == (PrimaryType.ChestArmor))
            return new ChestArmor();
        if (itemType == (PrimaryType.BackArmor))
            return new BackArmor(SecondaryItemType.Cape);
        if (itemType == (PrimaryType.FeetArmor))
            return new FeetArmor(); if (itemType == (PrimaryType.LegArmor))
            return new LegArmor(); if (itemType == (PrimaryType.Necklace))
            return new Necklace(); if (itemType == (PrimaryType.Ring))
            return new Ring(); if (itemType == (PrimaryType.HandHeld))
            return new HandHeld(); if (itemType == (PrimaryType.HeadArmor))
            return new HeadArmor();
        if (itemType == (PrimaryType.GloveArmor))
            return new GloveArmor();
        if (itemType == (PrimaryType.UsableItem))
            return new UsableItem();
        return null;
    }
}
