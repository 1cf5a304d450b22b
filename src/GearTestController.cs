/*
 * Lets the user change the character's gender, weapon sheathing and the item shown in each
 * equipment slot, through public handler methods that read UIToggle fields. Each slot has a toggle
 * method that either draws the item currently equipped in CharacterEquipment or passes null to
 * clear that slot in CharacterAppearanceController. Each slot also has Next and Previous methods
 * that step through the repository's items of that slot's type, equip the chosen item and redraw
 * it. A gender change re-initialises the appearance and then replays every slot toggle, so the
 * checkbox states are applied again.
 */
using System;
using System.Linq;
using UnityEngine;

public class GearTestController : MonoBehaviour
{
	/// <summary>
	/// Receives every visual slot change, and its Start is run again whenever the gender flips.
	/// </summary>
	public CharacterAppearanceController characterAppearance;

	public CharacterAnimationController characterAnimationController;

	public UIToggle maleToggle;

	public UIToggle femaleToggle;

	public UIToggle weaponsToggle;

	/// <summary>
	/// Passed to changeHandItem so one method can draw on either hand; rightHand has the same role
	/// for the right-hand slot.
	/// </summary>
	public CharacterHand leftHand;

	public CharacterHand rightHand;

	/// <summary>
	/// The checked state of each slot box decides whether its toggle method draws the equipped item
	/// or clears the slot; the other five boxes work the same way.
	/// </summary>
	public UIToggle chestToggleBox;

	public UIToggle legsToggleBox;

	public UIToggle feetToggleBox;

	public UIToggle handsToggleBox;

	public UIToggle lHandHeldToggleBox;

	public UIToggle rHandHeldToggleBox;

	// Use this for initialization
	public void Start ()
	{
		var go = MonoSingleton<GameInitilizer>.Instance.gameObject;
		var repository = ItemRepository.Instance;
	}

	public void SaveButtonClicked ()
	{
		PersistenceManager.SaveData (null);
	}

	/// <summary>
	/// Reads the toggle's current value: checked unsheathes the weapons and unchecked sheathes
	/// them.
	/// </summary>
	public void ToggleWeapons ()
	{
		if (weaponsToggle.value) {
			characterAnimationController.unsheathWeapons ();
		} else {
			characterAnimationController.sheathWeapons ();
		}
	}

	public void GenderMaleToggle ()
	{
		// UIToggle.current is the toggle whose change is being handled; the code acts only when
		// that is maleToggle and it has just turned on, so an unchecking event is ignored.
		if (UIToggle.current == maleToggle && UIToggle.current.value == true) {
			// IsFemale is flipped only when it differs from the chosen gender, so selecting the
			// active gender again does nothing; after the flip all six slot toggles run in order,
			// redrawing or clearing each slot as its box says.
			if (Character.Instance.IsFemale) {
				Character.Instance.IsFemale = !Character.Instance.IsFemale;
				characterAppearance.Start ();
				chestToggle ();
				legsToggle ();
				feetToggle ();
				handsToggle ();
				lHandHeldToggle ();
				rHandHeldToggle ();

			}
		}
	}

	/// <summary>
	/// Mirror of GenderMaleToggle for femaleToggle, with the same current and value check.
	/// </summary>
	public void GenderFemaleToggle ()
	{
		if (UIToggle.current == femaleToggle && UIToggle.current.value == true) {
			if (!Character.Instance.IsFemale) {
				Character.Instance.IsFemale = !Character.Instance.IsFemale;
				characterAppearance.Start ();
				chestToggle ();
				legsToggle ();
				feetToggle ();
				handsToggle ();
				lHandHeldToggle ();
				rHandHeldToggle ();
			}
		}
	}

	public void chestToggle ()
	{
		if (chestToggleBox.value) {
			// The equipped Body item is cast to ChestArmor, so it must be that type or null; a
			// null reference casts to null and clears the chest just as an unchecked box does.
			var item = (ChestArmor)CharacterEquipment.Instance.GetEquipedItem (ItemSlotType.Body);
			characterAppearance.changeChestItem (item);
		} else {
			characterAppearance.changeChestItem (null);
		}
	}

	public void legsToggle ()
	{
		if (legsToggleBox.value) {
			var item = (LegArmor)CharacterEquipment.Instance.GetEquipedItem (ItemSlotType.Legs);
			characterAppearance.changeLegsItem (item);
		} else {
			characterAppearance.changeLegsItem (null);
		}
	}

	public void feetToggle ()
	{
		if (feetToggleBox.value) {
			var item = (FeetArmor)CharacterEquipment.Instance.GetEquipedItem (ItemSlotType.Feet);
			characterAppearance.changeFeetItem (item);
		} else {
			characterAppearance.changeFeetItem (null);
		}
	}

	public void handsToggle ()
	{
		if (handsToggleBox.value) {
			var item = (GloveArmor)CharacterEquipment.Instance.GetEquipedItem (ItemSlotType.Glove);
			characterAppearance.changeGlovesItem (item);
		} else {
			characterAppearance.changeGlovesItem (null);
		}
	}

	public void lHandHeldToggle ()
	{
		if (lHandHeldToggleBox.value) {
			// Hand slots pass the item uncast, along with the hand object, so any item type in
			// HandLeft is accepted.
			var item = CharacterEquipment.Instance.GetEquipedItem (ItemSlotType.HandLeft);
			characterAppearance.changeHandItem (leftHand, item);
		} else {
			characterAppearance.changeHandItem (leftHand, null);
		}
	}

	public void rHandHeldToggle ()
	{
		if (rHandHeldToggleBox.value) {
			var item = CharacterEquipment.Instance.GetEquipedItem (ItemSlotType.HandRight);
			characterAppearance.changeHandItem (rightHand, item);
		} else {
			characterAppearance.changeHandItem (rightHand, null);
		}
	}

	/// <summary>
	/// Steps the Body slot forward through the repository's ChestArmor items and wraps at the end.
	/// The equipped item is matched by ID, not by reference, and its index plus one is taken; with
	/// nothing equipped the first item is chosen. Example with 3 items: an item equipped at index 2
	/// gives 3, which wraps to 0. The list must be non-empty and must contain the equipped ID,
	/// because First and the indexer throw otherwise.
	/// </summary>
	public void chestNext ()
	{
		var equiped = CharacterEquipment.Instance.GetEquipedItem (ItemSlotType.Body);
		var items = ItemRepository.Instance.GetItems (new ItemsFilter (PrimaryType.ChestArmor)).ToList ();
		int equipedIndex = 0;
		if(equiped != null) {
			equipedIndex = items.IndexOf (items.Where (x => x.ID == equiped.ID).First ()) + 1;
		}

		if (equipedIndex >= items.Count) {
			equipedIndex = 0;
		}
		var item = items [equipedIndex];
		// Equipment is updated first and the visuals second; the chest is redrawn even when
		// chestToggleBox is unchecked.
		CharacterEquipment.Instance.EquipItem (item, ItemSlotType.Body);
		characterAppearance.changeChestItem ((ChestArmor)item);
	}

	/// <summary>
	/// Reverse of chestNext: the index goes down by one and -1 wraps to the last item, so with 3
	/// items index 0 becomes 2. With nothing equipped the index stays 0, so the first item is
	/// chosen, not the last.
	/// </summary>
	public void chestPrevious ()
	{
		var equiped = CharacterEquipment.Instance.GetEquipedItem (ItemSlotType.Body);
		var items = ItemRepository.Instance.GetItems (new ItemsFilter (PrimaryType.ChestArmor)).ToList ();
		int equipedIndex = 0;
		if(equiped != null) {
			equipedIndex = items.IndexOf (items.Where (x => x.ID == equiped.ID).First ()) - 1;
		}
		if (equipedIndex < 0) {
			equipedIndex =  items.Count - 1;
		}
		var item = items [equipedIndex];
		CharacterEquipment.Instance.EquipItem (item, ItemSlotType.Body);
		characterAppearance.changeChestItem ((ChestArmor)item);
	}

	/// <summary>
	/// Same stepping as chestNext over LegArmor items for the Legs slot; the feet and hands Next
	/// and Previous methods repeat it for their own slot and armor type.
	/// </summary>
	public void legsNext ()
	{
		var equiped = CharacterEquipment.Instance.GetEquipedItem (ItemSlotType.Legs);
		var items = ItemRepository.Instance.GetItems (new ItemsFilter (PrimaryType.LegArmor)).ToList ();
		int equipedIndex = 0;
		if(equiped != null) {
			equipedIndex = items.IndexOf (items.Where (x => x.ID == equiped.ID).First ()) + 1;
		}

		if (equipedIndex >= items.Count) {
			equipedIndex = 0;
		}
		var item = items [equipedIndex];
		CharacterEquipment.Instance.EquipItem (item, ItemSlotType.Legs);
		characterAppearance.changeLegsItem ((LegArmor)item);
	}

	public void legsPrevious ()
	{
		var equiped = CharacterEquipment.Instance.GetEquipedItem (ItemSlotType.Legs);
		var items = ItemRepository.Instance.GetItems (new ItemsFilter (PrimaryType.LegArmor)).ToList ();
		int equipedIndex = 0;
		if(equiped != null) {
			equipedIndex = items.IndexOf (items.Where (x => x.ID == equiped.ID).First ()) - 1;
		}
		if (equipedIndex < 0) {
			equipedIndex = items.Count - 1;
		}
		var item = items [equipedIndex];
		CharacterEquipment.Instance.EquipItem (item, ItemSlotType.Legs);
		characterAppearance.changeLegsItem ((LegArmor)item);
	}

	public void feetNext ()
	{
		var equiped = CharacterEquipment.Instance.GetEquipedItem (ItemSlotType.Feet);
		var items = ItemRepository.Instance.GetItems (new ItemsFilter (PrimaryType.FeetArmor)).ToList ();
		int equipedIndex = 0;
		if(equiped != null) {
			equipedIndex = items.IndexOf (items.Where (x => x.ID == equiped.ID).First ()) + 1;
		}

		if (equipedIndex >= items.Count) {
			equipedIndex = 0;
		}
		var item = items [equipedIndex];
		CharacterEquipment.Instance.EquipItem (item, ItemSlotType.Feet);
		characterAppearance.changeFeetItem ((FeetArmor)item);
	}

	public void feetPrevious ()
	{
		var equiped = CharacterEquipment.Instance.GetEquipedItem (ItemSlotType.Feet);
		var items = ItemRepository.Instance.GetItems (new ItemsFilter (PrimaryType.FeetArmor)).ToList ();
		int equipedIndex = 0;
		if(equiped != null) {
			equipedIndex = items.IndexOf (items.Where (x => x.ID == equiped.ID).First ()) - 1;
		}
		if (equipedIndex < 0) {
			equipedIndex = items.Count - 1;
		}
		var item = items [equipedIndex];
		CharacterEquipment.Instance.EquipItem (item, ItemSlotType.Feet);
		characterAppearance.changeFeetItem ((FeetArmor)item);
	}

	public void handsNext ()
	{
		var equiped = CharacterEquipment.Instance.GetEquipedItem (ItemSlotType.Glove);
		var items = ItemRepository.Instance.GetItems (new ItemsFilter (PrimaryType.GloveArmor)).ToList ();
		int equipedIndex = 0;
		if(equiped != null) {
			equipedIndex = items.IndexOf (items.Where (x => x.ID == equiped.ID).First ()) + 1;
		}

		if (equipedIndex >= items.Count) {
			equipedIndex = 0;
		}
		var item = items [equipedIndex];
		CharacterEquipment.Instance.EquipItem (item, ItemSlotType.Glove);
		characterAppearance.changeGlovesItem ((GloveArmor)item);
	}

	public void handsPrevious ()
	{
		var equiped = CharacterEquipment.Instance.GetEquipedItem (ItemSlotType.Glove);
		var items = ItemRepository.Instance.GetItems (new ItemsFilter (PrimaryType.GloveArmor)).ToList ();
		int equipedIndex = 0;
		if(equiped != null) {
			equipedIndex = items.IndexOf (items.Where (x => x.ID == equiped.ID).First ()) - 1;
		}
		if (equipedIndex < 0) {
			equipedIndex = items.Count - 1;
		}
		var item = items [equipedIndex];
		CharacterEquipment.Instance.EquipItem (item, ItemSlotType.Glove);
		characterAppearance.changeGlovesItem ((GloveArmor)item);
	}

	/// <summary>
	/// The filter adds HeldInHand.Left so only left-hand items are cycled, and leftHand tells
	/// changeHandItem where to draw the result.
	/// </summary>
	public void lHandHeldNext ()
	{
		var equiped = CharacterEquipment.Instance.GetEquipedItem (ItemSlotType.HandLeft);
		var items = ItemRepository.Instance.GetItems (new ItemsFilter (PrimaryType.HandHeld, HeldInHand.Left)).ToList ();
		int equipedIndex = 0;
		if(equiped != null) {
			equipedIndex = items.IndexOf (items.Where (x => x.ID == equiped.ID).First ()) + 1;
		}

		if (equipedIndex >= items.Count) {
			equipedIndex = 0;
		}
		var item = items [equipedIndex];
		CharacterEquipment.Instance.EquipItem (item, ItemSlotType.HandLeft);
		characterAppearance.changeHandItem (leftHand, item);
	}

	public void lHandHeldPrevious ()
	{
		var equiped = CharacterEquipment.Instance.GetEquipedItem (ItemSlotType.HandLeft);
		var items = ItemRepository.Instance.GetItems (new ItemsFilter (PrimaryType.HandHeld, HeldInHand.Left)).ToList ();
		int equipedIndex = 0;
		if(equiped != null) {
			equipedIndex = items.IndexOf (items.Where (x => x.ID == equiped.ID).First ()) - 1;
		}

		if (equipedIndex < 0) {
			equipedIndex = items.Count - 1;
		}
		var item = items [equipedIndex];
		CharacterEquipment.Instance.EquipItem (item, ItemSlotType.HandLeft);
		characterAppearance.changeHandItem (leftHand, item);
	}

	/// <summary>
	/// Right-hand counterpart of lHandHeldNext, filtered by HeldInHand.Right and drawn on
	/// rightHand.
	/// </summary>
	public void rHandHeldNext ()
	{
		var equiped = CharacterEquipment.Instance.GetEquipedItem (ItemSlotType.HandRight);
		var items = ItemRepository.Instance.GetItems (new ItemsFilter (PrimaryType.HandHeld, HeldInHand.Right)).ToList ();
		int equipedIndex = 0;
		if(equiped != null) {
			equipedIndex = items.IndexOf (items.Where (x => x.ID == equiped.ID).First ()) + 1;
		}
		if (equipedIndex >= items.Count) {
			equipedIndex = 0;
		}
		var item = items [equipedIndex];
		CharacterEquipment.Instance.EquipItem (item, ItemSlotType.HandRight);

		characterAppearance.changeHandItem (rightHand, item);
	}

	/// <summary>
	/// Wraps from the first right-hand item to the last, like the other Previous methods.
	/// </summary>
	public void rHandHeldPrevious ()
	{
		var equiped = CharacterEquipment.Instance.GetEquipedItem (ItemSlotType.HandRight);
		var items = ItemRepository.Instance.GetItems (new ItemsFilter (PrimaryType.HandHeld, HeldInHand.Right)).ToList ();
		int equipedIndex = 0;
		if(equiped != null) {
			equipedIndex = items.IndexOf (items.Where (x => x.ID == equiped.ID).First ()) - 1;
		}
		if (equipedIndex < 0) {
			equipedIndex = items.Count - 1;
		}
		var item = items [equipedIndex];
		CharacterEquipment.Instance.EquipItem (item, ItemSlotType.HandRight);
		characterAppearance.changeHandItem (rightHand, item);
	}
}
