/*
 * A Unity component for one drop target in the inventory UI. A target is an equipment slot with a
 * PrimaryType, a backpack cell whose itemSurfaceType is None, or a Delete target. Each surface
 * tracks the GUIItem it holds. On a drop, IsValidDrag checks the incoming item here and, when this
 * surface is occupied, the displaced item against the source surface. Then CharacterEquipment is
 * updated, the two GUIItems swap parents and owning surfaces, and the slot sprite, character
 * appearance, weight and HP display are refreshed. The shared static inventoryManager is taken
 * from the Vampire view on first enable.
 */
using System;
using UnityEngine;

public class DragAndDropSurface : MonoBehaviour
{
	public PrimaryType itemSurfaceType;
	public ItemSlotType itemSlotType;
	public GUIItem itemInSlot;
	/// <summary>
	/// Static and shared by every surface. It is set once, by the first surface to be enabled.
	/// </summary>
	public static InventoryPartView inventoryManager;
	public BoxCollider dragAndDropCollider;
	public CharacterAppearanceController characterAppearanceController;

	void Start()
	{
		dragAndDropCollider = GetComponent<BoxCollider>();
		characterAppearanceController = GameObject.Find("PlayerWorldRig").GetComponent<CharacterAppearanceController>();
	}

	/// <summary>
	/// For an equipment surface whose slot is filled, it makes sure a GUIItem child exists,
	/// creating one if needed. It then registers that child with the inventory view and places it
	/// here.
	/// </summary>
	void OnEnable()
	{
		if (inventoryManager == null)
		{
			VampireView vampireView = MonoSingleton<ViewManager>.Instance.AccessView(ViewType.Vampire) as VampireView;
			inventoryManager = vampireView.inventoryPartView;
		}
		if (itemSurfaceType == PrimaryType.None)
		{
			return;
		}
		Item item = CharacterEquipment.Instance.GetEquipedItem(itemSlotType);
		if (item == null)
		{
			return;
		}

		GUIItem guiItem = transform.GetComponentInChildren<GUIItem>();
		if (guiItem == null)
		{
			VampireView vampireView = MonoSingleton<ViewManager>.Instance.AccessView(ViewType.Vampire) as VampireView;
			guiItem = vampireView.inventoryPartView.CreateGuiItem(gameObject);
			guiItem.SetGuiItem(item, this);
		}

		inventoryManager.guiItems.Add(guiItem);
		SetDraggedInItemToSlot(guiItem);
	}

	void Update()
	{
        // The collider is on only during a drag, so surfaces catch the drop but not ordinary
        // clicks.
        if (GUIItem.isDragging && !dragAndDropCollider.enabled)
        {
			dragAndDropCollider.enabled = true;
		}
        else if (!GUIItem.isDragging && dragAndDropCollider.enabled)
        {
			dragAndDropCollider.enabled = false;
		}
	}

	// called by NGUI
	void OnDrop(GameObject gameObjectDragedIn)
	{
		// Stays null when the dropped object has no GUIItem or no original. IsValidDrag then
		// rejects the drop.
		GUIItem itemDragedIn = null;
		try
		{
			itemDragedIn = gameObjectDragedIn.GetComponent<GUIItem>().original.GetComponent<GUIItem>();
		}
		catch
		{

		}

        
		if (IsValidDrag(itemDragedIn) && (itemInSlot == null || itemDragedIn.DragAndDropSurface.IsValidDrag(itemInSlot)))
		{
			// A swap happens only where both items may go; the item already here is first equipped
			// into the slot the dragged item came from.
			if (itemInSlot != null)
			{
				EquipItemIfValidSlot(itemInSlot.Item, itemDragedIn.DragAndDropSurface.itemSlotType);
			}
			// DeEquipItem clears the first slot holding the item, so doing it after the equip
			// below could clear the new slot instead of the old one.
			DeEquipItemIfValidSlot(itemDragedIn);
			EquipItemIfValidSlot(itemDragedIn.Item, itemSlotType);
			SetDraggedInItemToSlot(itemDragedIn);
		}

		// Runs even when the drop was rejected.
		inventoryManager.SetBackgroundsEquipedSlot();
		inventoryManager.SetHp();
	}

	private void EquipItemIfValidSlot(Item item, ItemSlotType itemSlotType)
	{
        // Delete and None surfaces never change equipment.
        if (itemSlotType == ItemSlotType.Delete || itemSlotType == ItemSlotType.None)
		{
			return;
		}
		CharacterEquipment.Instance.EquipItem(item, itemSlotType);
        characterAppearanceController.updateAppearanceForSlot(itemSlotType);
		inventoryManager.CheckIfCloseDueToTutorial();
		inventoryManager.UpdateWeight();
	}

	private void DeEquipItemIfValidSlot(GUIItem itemDragedIn)
	{
		if (itemDragedIn.DragAndDropSurface.itemSlotType == ItemSlotType.Delete || itemDragedIn.DragAndDropSurface.itemSlotType == ItemSlotType.None)
		{
			return;
		}
		CharacterEquipment.Instance.DeEquipItem(itemDragedIn.Item);
        characterAppearanceController.updateAppearanceForSlot(itemDragedIn.DragAndDropSurface.itemSlotType);
		inventoryManager.UpdateWeight();
	}

	/// <summary>
	/// Usable items may go only to usable slots or Delete, and other items never to usable slots. A
	/// hand-bound HandHeld may go only to its own hand, Delete, or a None surface. Finally, the
	/// item type must match the surface or the surface must be None. An occupied surface also needs
	/// the same item type, or both items sitting on None surfaces. For example, a ring dropped on
	/// an occupied necklace slot fails the type match.
	/// </summary>
	private bool IsValidDrag(GUIItem itemDragedIn)
	{
		if (itemDragedIn == null || itemDragedIn == itemInSlot)
		{
			return false;
		}

		if (itemDragedIn.Item.PrimaryType == PrimaryType.UsableItem && 
			itemSlotType != ItemSlotType.UsableItem1 && 
			itemSlotType != ItemSlotType.UsableItem2 && 
			itemSlotType != ItemSlotType.UsableItem3 && 
			itemSlotType != ItemSlotType.UsableItem4 && 
			itemSlotType != ItemSlotType.UsableItem5 &&
			itemSlotType != ItemSlotType.Delete)
		{
			return false;
		}

		if (itemDragedIn.Item.PrimaryType != PrimaryType.UsableItem)
		{
			if (itemSlotType == ItemSlotType.UsableItem1 || itemSlotType == ItemSlotType.UsableItem2 || itemSlotType == ItemSlotType.UsableItem3 || itemSlotType == ItemSlotType.UsableItem4 || itemSlotType == ItemSlotType.UsableItem5)
			{
				return false;
			}
		}

		if (itemSlotType == ItemSlotType.Delete
			&& itemInSlot != null
			&& itemInSlot.Item.PrimaryType != PrimaryType.UsableItem
			&& itemDragedIn.Item.PrimaryType == PrimaryType.UsableItem)
		{
			return false;
		}

		if (itemDragedIn.Item.PrimaryType == PrimaryType.HandHeld)
		{
			HandHeld handHeldItem = itemDragedIn.Item as HandHeld;
			if (itemSlotType != ItemSlotType.Delete && handHeldItem.heldInHand == HeldInHand.Left && itemSlotType != ItemSlotType.HandLeft && itemSlotType != ItemSlotType.None)
			{
				return false;
			}
			if (itemSlotType != ItemSlotType.Delete && handHeldItem.heldInHand == HeldInHand.Right && itemSlotType != ItemSlotType.HandRight && itemSlotType != ItemSlotType.None)
			{
				return false;
			}
		}	
		return (itemDragedIn.Item.PrimaryType == itemSurfaceType || itemSurfaceType == PrimaryType.None) && (itemInSlot == null || itemDragedIn.Item.PrimaryType == itemInSlot.Item.PrimaryType || itemDragedIn.DragAndDropSurface.itemSurfaceType == PrimaryType.None && itemInSlot.DragAndDropSurface.itemSurfaceType == PrimaryType.None);
	}

    public void SetDraggedInItemToSlot(GUIItem itemDragedIn)
	{
		// The displaced item takes over the dragged item's old backpack position before the
		// objects move.
		SetInventorySlotPlace(itemDragedIn.Item, itemInSlot);

		PrimaryType itemInSlotTypeBeforeReplace = itemDragedIn.DragAndDropSurface.itemSurfaceType;
		// When occupied, the current GUIItem moves onto the dragged item's old surface. Otherwise
		// that old surface is emptied and gets its empty-slot sprite back.
		if (itemInSlot != null)
		{
			itemDragedIn.DragAndDropSurface.itemInSlot = itemInSlot;
			itemInSlot.DragAndDropSurface = itemDragedIn.DragAndDropSurface;
			//take the item in slot and put it on the dragedin itemslot
			itemInSlot.transform.parent = itemDragedIn.DragAndDropSurface.transform;
			itemInSlot.transform.localPosition = new Vector3(0f, 0f, -1f);

		}
		else
		{
			ResetEquipedSlot(itemDragedIn);
		}
		itemDragedIn.transform.position = gameObject.transform.position;
		itemDragedIn.transform.parent = gameObject.transform;

		itemDragedIn.DragAndDropSurface = this;

		// Both items sit at z = -1 under their surface.
		itemDragedIn.transform.localPosition = new Vector3(0f, 0f, -1f);
		itemInSlot = itemDragedIn;
		if (itemSurfaceType != PrimaryType.None)
        {
			transform.parent.GetComponent<UISprite>().spriteName = "item slot equipped taken";
		}
	}

	/// <summary>
	/// Destroys the shown item and restores the empty sprite when its item is no longer worn.
	/// </summary>
	public void ResetIfItemHasBeenRemoved()
	{
		if (itemInSlot != null && !CharacterEquipment.Instance.IsEquiped(itemInSlot.Item))
		{
			NGUITools.Destroy(itemInSlot.gameObject);
			ResetEquipedSlot(itemInSlot);
		}
	}

	private void ResetEquipedSlot(GUIItem itemDragedIn)
	{
		itemDragedIn.DragAndDropSurface.itemInSlot = null;
		if (itemDragedIn.DragAndDropSurface.itemSurfaceType != PrimaryType.None)
		{
			UISprite spriteInSlot = itemDragedIn.DragAndDropSurface.transform.parent.GetComponent<UISprite>();
			spriteInSlot.spriteName = GetNotEquipedPicture(itemDragedIn.DragAndDropSurface.itemSurfaceType);
		}
	}

	/// <summary>
	/// HeadArmor and unlisted types give an empty sprite name.
	/// </summary>
	public static string GetNotEquipedPicture(PrimaryType itemSurfaceType)
	{
		switch (itemSurfaceType)
		{
			case PrimaryType.ChestArmor:
				return "chest";
			case PrimaryType.LegArmor:
				return "pants";
			case PrimaryType.FeetArmor:
				return "boots";
			case PrimaryType.BackArmor:
				return "question";
			case PrimaryType.HandHeld:
				return "sword left";
			case PrimaryType.Ring:
				return "ring left";
			case PrimaryType.Necklace:
				return "necklace";
			case PrimaryType.HeadArmor:
				return string.Empty;
			case PrimaryType.GloveArmor:
				return "gloves";
			case PrimaryType.UsableItem:
				return "potion";
			default:
				return string.Empty;
		}
	}

	private void SetInventorySlotPlace(Item itemDraggedIn, GUIItem currentItem)
	{
        if (currentItem != null)
        {
			currentItem.Item.InventorySlotPlace = itemDraggedIn.InventorySlotPlace;
		}

		// Backpack cells store a 1-based position from the sibling order: the third child, index
		// 2, stores 3. Equipment slots store 0.
		if (itemSlotType == ItemSlotType.None)
		{
			itemDraggedIn.InventorySlotPlace = transform.GetSiblingIndex() + 1;
		}
		else
		{
			itemDraggedIn.InventorySlotPlace = 0;
		}
	}
}
