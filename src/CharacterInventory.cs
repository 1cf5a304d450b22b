/*
 * Keeps every carried item in one static list shared by all instances, equipped and unequipped
 * alike. Whether an item is worn is asked of CharacterEquipment through IsEquiped. Adding checks
 * two limits: usable items against a potion capacity, and other items against a backpack capacity
 * that counts only unequipped items. Buying, selling, removing by ID, and saving and loading
 * through PersistenceItem lists all work on this list. Loading equips each item before adding it,
 * so the capacity check treats worn items as free.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using System.Linq;

public class CharacterInventory : Singleton<CharacterInventory>
{
	public CharacterInventory()
	{

	}
	private static List<Item> items = new List<Item>();
	private static List<Item> OverFlowItems = new List<Item>();

    public ObscuredInt Capacity
	{
		get
		{
			return 20;
		}
	}

    /// <summary>
    /// Four plus the rounded Backpacker skill modifier. A modifier of 2 allows 6 usable items.
    /// </summary>
    public ObscuredInt PotionCapacity
	{
		get
		{
			return 4 + Singleton<SkillManager>.Instance.GetSkillModiferRounded(SkillId.Backpacker);
		}
	}


	public bool TryAddItem(Item i)
	{

		// Every usable item in the list counts toward the potion limit, equipped or not. A newly
		// added one is put into the first free usable slot. If all five slots are full, it is
		// still added but stays unequipped.
		if(i.PrimaryType == PrimaryType.UsableItem) {
			if (PotionCapacity <= items.Where(x => x.PrimaryType == PrimaryType.UsableItem).Count())
			{
				return false;
			}

			if(!CharacterEquipment.Instance.IsEquiped(i)){
				CharacterEquipment.Instance.EquipUsableItem(i as UsableItem);

			}

			items.Add(i);
			return true;

		}

		// Only unequipped items count, so equipping an item frees backpack space, and an equipped
		// item is never refused.
		if (!CharacterEquipment.Instance.IsEquiped(i) && Capacity <= items.Where(x => !CharacterEquipment.Instance.IsEquiped(x)).Count())
		{
			return false;
		}
		items.Add(i);
		return true;
	}

	/// <summary>
	/// De-equips the item before removing it, so no slot is left holding an item that is not in the
	/// list.
	/// </summary>
	public void RemoveItem(Item i)
	{
			if (HasItem(i))
			{
				if(CharacterEquipment.Instance.IsEquiped(i)){
					CharacterEquipment.Instance.DeEquipItem(i);
				}
				items.Remove(i);
			}
	}

    public bool HasItem(Item i)
	{
		return items.Contains(i);
	}

	public bool HasItemType(int id, int count)
	{
		var itemsthatContainType = items.Where(x => (int)x.ID == id).Count();
		return itemsthatContainType	>= count;
	}

	public void RemoveItemOfType(int id, int count)
	{
		// ToList copies the matches first, because RemoveItem changes items during the loop. If
		// fewer than count match, only those are removed.
		IEnumerable<Item> itemsToRemove = items.Where(x => (int)x.ID == id).Take(count).ToList();
		foreach (Item item in itemsToRemove)
		{
			RemoveItem(item);
		}
	}

	/// <summary>
	/// Removes the slot's item from the list and empties the slot directly. An index outside 0 to 4
	/// gives a null slot and throws.
	/// </summary>
	public void RemoveFromUsableItemSlot(int index) {

		ItemSlot slot = CharacterEquipment.Instance.GetUsableItemSlot(index);
		items.Remove(slot.EquipedItem);
		slot.EquipedItem = null;
	}


	/// <summary>
	/// Returns the live list, so changes made by callers change the inventory itself.
	/// </summary>
	public List<Item> GetItems()
	{
		return items;
	}

	/// <summary>
	/// Gold is taken only after the add succeeds. A full inventory shows a popup that hides itself
	/// on confirm. If the character cannot afford the item, it returns false with no message.
	/// </summary>
	public bool TryBuyItem(Item item)
	{
		if (Character.Instance.CanAfford(item.Cost))
		{
			if(TryAddItem(item)){
				Character.Instance.AddGold(-item.Cost);
				return true;
				}else{
				ConfirmPopUp confirm = new ConfirmPopUp ();
				confirm.text = "Not enough space in inventory!";
				confirm.OnConfirm = () => {
					MonoSingleton<ViewManager> .Instance.HideView (ViewType.ConfirmPopUp);
				};

				MonoSingleton<ViewManager>.Instance.ActivateView (ViewType.ConfirmPopUp, confirm, null);
				return false;
			}
		}
		return false;
	}

	public void SellItem(Item item)
	{
		// Removes from the list directly, without the DeEquipItem call that RemoveItem makes.
		if (items.Contains(item))
		{
			items.Remove(item);
			Character.Instance.AddGold(item.GetSellValue());
		}
		else
		{
			H.print("Trying to sell item you don't have");
		}
	}

	public float GetAllItemWeight()
	{
			float weight = 0;
			foreach (var item in items)
			{
				weight += item.Weight;
			}
			return weight;
	}

	public List<Item> GetNotEquippedItems() {
		List<Item> notEquippedItems = new List<Item>();

		foreach (var item in items) {
			if (!CharacterEquipment.Instance.IsEquiped(item)) {
				notEquippedItems.Add(item);
			}
		}

		return notEquippedItems;
	}

	public List<Item> GetEquippedItems() {
		var notEquippedItems = GetNotEquippedItems();
		return items.Where(x => !notEquippedItems.Contains(x)).ToList();
	}

	/// <summary>
	/// Keeps a reference to the caller's list, so the reset below clears that same list.
	/// </summary>
	public void SetOverFlowItems(List<Item> items){
		OverFlowItems = items;
	}

	public List<Item> GetOpenWithTooManyItems(){
		return OverFlowItems;
	}

		public void ResetOpenWithTooManyItems(){
		OverFlowItems.Clear();
	}


	public List<PersistenceItem> GetDataAsPersistenceItems()
	{
		List<PersistenceItem> persistenitems = new List<PersistenceItem>();
		foreach (var item in items)
		{
			persistenitems.Add(new PersistenceItem(item));
		}
		return persistenitems;
	}

	internal void LoadItems(List<PersistenceItem> characterItems)
	{
		foreach (var item in characterItems)
		{
			var loadedItem = ItemRepository.Instance.GetItem(item.Id);
			// An equipiedSlot of 0 means not worn. Equipping first makes TryAddItem skip the
			// backpack limit for this item.
			if (item.equipiedSlot != 0)
			{
				CharacterEquipment.Instance.EquipItem(loadedItem, (ItemSlotType)item.equipiedSlot);
			}
			loadedItem.InventorySlotPlace = item.InventorySlotPlace;
			this.TryAddItem(loadedItem);
		}
	}
}
