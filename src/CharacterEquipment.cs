/*
 * Keeps the character's worn gear in a list of typed slots, each holding at most one item, and
 * answers questions about it: what sits in a slot, total armor, resistance and weight, and the
 * bonuses from gear plus any item-set bonuses. Callers name a slot either by ItemSlotType or by
 * PrimaryType, which ConvertTypeToSlot maps to one default slot. Usable items fill five numbered
 * slots in order. Equipping only writes the slot. CharacterInventory keeps the separate list of
 * carried items and calls IsEquiped here when it counts capacity.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class CharacterEquipment : Singleton<CharacterEquipment>
{
	private static CharacterEquipment instance;
	/// <summary>
	/// One slot per ItemSlotType, created in the constructor. Lookups take the first slot of a
	/// type. A type with no slot here, such as None or Delete, yields a null slot, and
	/// GetEquipedItem or EquipItem then throw NullReferenceException.
	/// </summary>
	private List<ItemSlot> slots = new List<ItemSlot>();
	public ChestArmor skinChest;
	public FeetArmor skinFeet;
	public LegArmor skinLegs;
	
	/// <summary>
	/// This order is the order in which GetAllEquippedItems returns items and in which every total
	/// is summed.
	/// </summary>
	public CharacterEquipment()
	{
		slots.Add(new ItemSlot(ItemSlotType.Neck));
		slots.Add(new ItemSlot(ItemSlotType.Body));
		slots.Add(new ItemSlot(ItemSlotType.Feet));
		slots.Add(new ItemSlot(ItemSlotType.Legs));
		slots.Add(new ItemSlot(ItemSlotType.FingerLeft));
		slots.Add(new ItemSlot(ItemSlotType.FingerRight));
		slots.Add(new ItemSlot(ItemSlotType.HandLeft));
		slots.Add(new ItemSlot(ItemSlotType.HandRight));
		slots.Add(new ItemSlot(ItemSlotType.Back));
		slots.Add(new ItemSlot(ItemSlotType.Head));
		slots.Add(new ItemSlot(ItemSlotType.Glove));
		slots.Add(new ItemSlot(ItemSlotType.UsableItem1));
		slots.Add(new ItemSlot(ItemSlotType.UsableItem2));
		slots.Add(new ItemSlot(ItemSlotType.UsableItem3));
		slots.Add(new ItemSlot(ItemSlotType.UsableItem4));
		slots.Add(new ItemSlot(ItemSlotType.UsableItem5));
	}

	/// <summary>
	/// Each entry is looked up by name in ItemRepository and equipped before it is added to the
	/// inventory. TryAddItem skips the backpack capacity check for an equipped item, and it does
	/// not equip an already equipped usable item a second time.
	/// </summary>
	public void initFakeEquipment(FakeEquipment[] fakes) {
		foreach (var item in fakes) {
			AddFakeEquipment(ItemRepository.Instance.GetItem(item.equipmentName), item.itemSlotType);
		}
	}

	private void AddFakeEquipment(Item item, ItemSlotType type) {
		EquipItem(item, type);
		CharacterInventory.Instance.TryAddItem(item);
	}

	public Item GetEquipedItem(ItemSlotType itemSlot)
	{
		return GetSlotFromItemSlotType(itemSlot).EquipedItem;
	}

	public bool HasEquipedItemInSlot(ItemSlotType itemSlot) {
		return GetEquipedItem(itemSlot) != null;
	}

	/// <summary>
	/// Only the default slot from ConvertTypeToSlot is read, so a HandHeld query sees only the
	/// right hand and a Ring query only the right finger.
	/// </summary>
	public Item GetEquipedItem(PrimaryType primaryType)
	{
		return (GetSlotFromItemSlotType(ConvertTypeToSlot(primaryType)).EquipedItem);
	}

	public List<Item> GetAllEquippedItems() {
		List<Item> equippedItems = new List<Item>();
		foreach (var slot in slots) {
			if (slot.EquipedItem != null) {
				equippedItems.Add(slot.EquipedItem);
			}
		}
		return equippedItems;
	}

	/// <summary>
	/// Usable-item slots are left out of the per-item bonuses. Set bonuses come from counting
	/// equipped Set-rarity items per set ID. For example, three equipped pieces of set 7 ask set 7
	/// for its bonuses whose requirement three pieces meet.
	/// </summary>
	public List<ItemBonus> GetAllEquippedItemBonuses() {
		List<ItemBonus> allBonuses = new List<ItemBonus>();
		foreach (var slot in slots.Where(s => s.Type != ItemSlotType.UsableItem1 && s.Type != ItemSlotType.UsableItem2
			&& s.Type != ItemSlotType.UsableItem3 && s.Type != ItemSlotType.UsableItem4 && s.Type != ItemSlotType.UsableItem5)) {
			
			
			if (slot.EquipedItem != null) {
				allBonuses.AddRange(slot.EquipedItem.Bonuses);
			}
		}

		// GetAllEquippedItems includes the usable slots, so any set item held there still counts
		// toward its set.
		var setIDs = GetAllEquippedItems().Where(x => x.Rarity == ItemRarity.Set).Select(x => (int)x.ItemSetID).ToList();
		var uniquesetIDs = setIDs.Distinct().ToList();

		foreach (var uniqueSetItemID in uniquesetIDs) {
			var itemSet = ItemSetRepository.Instance.GetItemSetByID(uniqueSetItemID);
			allBonuses.AddRange(itemSet.GetSetBonusesThatMeetRequirement(setIDs.Where(x => x == uniqueSetItemID).Count()));
		}

		return allBonuses;
	}

	/// <summary>
	/// Returns None when no slot holds the item.
	/// </summary>
	public ItemSlotType GetSlotEquipedTo(Item item)
	{
		ItemSlot itemSlot = slots.FirstOrDefault(x => x.EquipedItem == item);
		if (itemSlot == null)
			{
			return ItemSlotType.None;
			}
		return itemSlot.Type;
	}

	private HandHeld GetWeaponRightHand()
	{
		return (HandHeld) GetEquipedItem(ItemSlotType.HandRight);
	}

	private HandHeld GetWeaponLeftHand()
	{
		return (HandHeld) GetEquipedItem(ItemSlotType.HandLeft);
	}

	public bool HasAnythingEquipped(ItemSlotType where)
	{
		return GetEquipedItem(where) != null;
	}

	/// <summary>
	/// Hands and rings check both sides. Every other type goes through its single default slot.
	/// </summary>
	public bool HasAnythingEquipped(PrimaryType where)
	{
		if(where == PrimaryType.HandHeld)
			return GetEquipedItem(ItemSlotType.HandLeft) != null || GetEquipedItem(ItemSlotType.HandRight) != null;
		
		if (where == PrimaryType.Ring)
			return GetEquipedItem(ItemSlotType.FingerLeft) != null || GetEquipedItem(ItemSlotType.FingerRight) != null;

		return (GetEquipedItem(where) != null);
	}

	public float GetTotalArmorPercentage()
	{
		// Divides the point total by 100, so 250 points give 2.5.
		return GetTotalArmorPoints() / 100f;
	}

	public int GetTotalArmorPoints()
	{
		int armorPts = 0;
		foreach (ItemSlot slot in slots)
		{
			Item currentItem = slot.EquipedItem;
			if (currentItem == null)
			{
				continue;
			}
			// Each item's Armor is cast to int before it is added, so any fraction is dropped per
			// item rather than from the sum.
			armorPts += (int) currentItem.Armor;
		}
		return armorPts;
	}

	public float GetTotalResistancePercentage(DamageType damageType)
	{
		// Adds the character's ArmorPoints to the gear resistance for this damage type and divides
		// by 10. For example, 20 + 30 gives 5.0.
		return (Singleton<Character>.Instance.ArmorPoints + GetTotalResistancePoints(damageType)) / 10f;
	}

	public int GetTotalResistancePoints(DamageType damageType)
	{
		var resistancePts = 0;
		foreach (ItemSlot slot in slots)
		{

			Item currentItem = slot.EquipedItem;
			if (currentItem == null)
			{
				continue;
			}

			// Only the first Resistance entry of this damage type on each item counts.
			Resistance res = currentItem.Resistances.FirstOrDefault(x => x.DamageType == damageType);

			if (res != null)
				resistancePts += (int)res.Amount;

		}
		return resistancePts;
	}

	public float GetEquippedGearWeight()
	{
		var equippedWeight = 0f;
		foreach (ItemSlot slot in slots)
		{
			Item currentItem = slot.EquipedItem;
			if (currentItem == null)
			{
				continue;
			}
			equippedWeight += currentItem.Weight;
		}
		return equippedWeight;
	}

	/// <summary>
	/// Overwrites whatever the slot held. It does not clear any other slot holding the same item,
	/// so callers de-equip first when moving an item.
	/// </summary>
	public void EquipItem(Item item, ItemSlotType itemSlot)
	{
		GetSlotFromItemSlotType(itemSlot).EquipedItem = item;
	}

	/// <summary>
	/// When all five usable slots are full, only a warning is printed and the item stays
	/// unequipped.
	/// </summary>
	public void EquipUsableItem(UsableItem item){

		ItemSlotType itemSlot = GetFirstAvailableUsableSlot();
		if(itemSlot == ItemSlotType.None){
				H.print("WARNING, CANT EQUIP POTION!");
				return;
				}
			
		EquipItem(item, itemSlot);
	
	}

	/// <summary>
	/// Checks slots 1 to 5 in order and returns the first empty one, or None when all are taken.
	/// </summary>
	ItemSlotType GetFirstAvailableUsableSlot(){
		if (!HasEquipedItemInSlot (ItemSlotType.UsableItem1)) {
			return ItemSlotType.UsableItem1;
			} else if (!HasEquipedItemInSlot (ItemSlotType.UsableItem2)) {
			return ItemSlotType.UsableItem2;
			}else if (!HasEquipedItemInSlot (ItemSlotType.UsableItem3)) {
			return ItemSlotType.UsableItem3;
			}else if (!HasEquipedItemInSlot (ItemSlotType.UsableItem4)) {
			return ItemSlotType.UsableItem4;
			}else if (!HasEquipedItemInSlot (ItemSlotType.UsableItem5)) {
			return ItemSlotType.UsableItem5;
			} else {
				return ItemSlotType.None;
				}

	}

	/// <summary>
	/// Returns a zero-based index from 0 to 4, or null. A null argument matches the first empty
	/// usable slot.
	/// </summary>
	public int? GetUsableItemSlotIndex(Item i){
		
		if (i == GetSlotFromItemSlotType(ItemSlotType.UsableItem1).EquipedItem) {
			return 0;
		} else if (i == GetSlotFromItemSlotType(ItemSlotType.UsableItem2).EquipedItem) {
			return 1;
		}else if (i == GetSlotFromItemSlotType(ItemSlotType.UsableItem3).EquipedItem) {
			return 2;
		}else if (i == GetSlotFromItemSlotType(ItemSlotType.UsableItem4).EquipedItem) {
			return 3;
		}else if (i == GetSlotFromItemSlotType(ItemSlotType.UsableItem5).EquipedItem) {
			return 4;
		}
		return null;
	}

	/// <summary>
	/// Clears only the first slot holding the item and leaves the inventory list untouched.
	/// </summary>
	public void DeEquipItem(Item item)
	{
		IEnumerable<ItemSlot> slotsHoldingItem = slots.Where(x => x.EquipedItem == item);
		ItemSlot itemSlot = slotsHoldingItem.FirstOrDefault();
		if (itemSlot != null)
		{
			itemSlot.EquipedItem = null;
		}
	}

	/// <summary>
	/// The reverse of GetUsableItemSlotIndex. Any index outside 0 to 4 returns null.
	/// </summary>
	public ItemSlot GetUsableItemSlot(int index)
	{

		if (index == 0) {
			return GetSlotFromItemSlotType(ItemSlotType.UsableItem1);
		} else if (index == 1) {
			return GetSlotFromItemSlotType(ItemSlotType.UsableItem2);
		} else if (index == 2) {
			return GetSlotFromItemSlotType(ItemSlotType.UsableItem3);
		} else if (index == 3) {
			return GetSlotFromItemSlotType(ItemSlotType.UsableItem4);
		} else if (index == 4) {
			return GetSlotFromItemSlotType(ItemSlotType.UsableItem5);
		}

		return null;
	}

	public bool IsEquiped(Item i) {
		if (slots.Any(x => x.EquipedItem == i)) {
			return true;
		}
		return false;
	}


	private ItemSlot GetSlotFromItemSlotType(ItemSlotType itemSlot)
	{
		return slots.FirstOrDefault(x => x.Type == itemSlot);
	}

	/// <summary>
	/// Two-sided and multi-slot types map to one default: HandHeld to the right hand, Ring to the
	/// right finger, UsableItem to the first usable slot. Unlisted types give None.
	/// </summary>
	public ItemSlotType ConvertTypeToSlot(PrimaryType primaryType)
	{
		switch (primaryType)
		{
			case PrimaryType.BackArmor:
				return ItemSlotType.Back;
			case PrimaryType.ChestArmor:
				return ItemSlotType.Body;
			case PrimaryType.FeetArmor:
				return ItemSlotType.Feet;
			case PrimaryType.HeadArmor:
				return ItemSlotType.Head;
			case PrimaryType.LegArmor:
				return ItemSlotType.Legs;
			case PrimaryType.HandHeld:
				return ItemSlotType.HandRight;
			case PrimaryType.Necklace:
				return ItemSlotType.Neck;
			case PrimaryType.Ring:
				return ItemSlotType.FingerRight;
			case PrimaryType.GloveArmor:
				return ItemSlotType.Glove;
			case PrimaryType.UsableItem:
				return ItemSlotType.UsableItem1;
			default:
					return ItemSlotType.None;
		}
	}

	/// <summary>
	/// Casts the right-hand item to HandHeld for its attack summary. An empty hand returns a fixed
	/// message instead.
	/// </summary>
	public string GetRightHandHeldActionsInfo()
	{

		if(HasAnythingEquipped(ItemSlotType.HandRight))
			return ((HandHeld)GetEquipedItem(ItemSlotType.HandRight)).getAttacksSummary(null, true, true);
		else
			return "Hand is empty";
		

	}

	public string GetLeftHandHeldActionsInfo()
	{
		if(HasAnythingEquipped(ItemSlotType.HandLeft))
			return ((HandHeld)GetEquipedItem(ItemSlotType.HandLeft)).getAttacksSummary(null, true, true);
		else
			return "Hand is empty";
	}
}
