/*
 * Pairs a slot type with the item equipped in it. EquipedItem stays null when the slot is built
 * from the type alone.
 */
using UnityEngine;

public class ItemSlot {

    public ItemSlot(ItemSlotType type) {
        this.Type = type;
    }
    public ItemSlot(Item i, ItemSlotType type) {
        this.EquipedItem = i;
        this.Type = type;
    }

    public ItemSlotType Type { get; set; }
    public Item EquipedItem { get; set; }
}
