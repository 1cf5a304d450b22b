/*
 * Shows an item beside the equipped item of the same type, in two pop-ups filled from
 * ItemPresentation. Init clears both sides and calls Compare, which looks up the equipped item and
 * decides which pop-ups to show. SetRightItemData fills the left-named labels and stores the
 * inspected item in leftItem. SetLeftItemData fills the right-named labels and stores the equipped
 * item in rightItem. For hand-held items and rings with both slots filled, PressCompareLeft and
 * PressCompareRight switch which hand's item is compared. HidePopUps closes the view and then runs
 * the optional OnClose callback passed to Init.
 */
using System;
using UnityEngine;

public class CompareItemsView : View
{
    public GameObject popUpLeft;
    public GameObject popUpRight;

    public GameObject drinkButton;

    public UILabel itemStatsLabelLeft;
    public UILabel nameLabelLeft;
    public UILabel weightLabelLeft;
    public UILabel valueLabelLeft;
    public UILabel equipeHandLabel;

    public UILabel itemStatsLabelRight;
    public UILabel nameLabelRight;
    public UILabel weightLabelRight;
    public UILabel valueLabelRight;
    public UILabel dpsValueRight;
    public UILabel dpsValueLeft;
    public UILabel drinkInfoLabel;

    public UIButton compareLeft;
    public UIButton compareRight;
    public Transform picObject;
    public Transform picObjectCompare;
    public UILabel rarity;
    public UILabel rarityCompare;

    /// <summary>
    /// leftItem holds the item being inspected and is set by SetRightItemData. rightItem holds the
    /// equipped item it is compared against and is set by SetLeftItemData.
    /// </summary>
    Item leftItem;
    Item rightItem;

    /// <summary>
    /// Optional callback taken from Init's secondaryData, run after the view is hidden.
    /// </summary>
    private Action OnClose;

    public override void Init(object data, object secondaryData = null)
    {
        // Both items are cleared first. This way SetLeftItemData, when it runs while leftItem is
        // still null, hides the compare buttons.
        this.leftItem = null;
        this.rightItem = null;

        this.drinkButton.SetActive(false);

        this.ResetStatsLabel();
        this.Compare(data as Item);

        if (secondaryData != null)
        {
            // A non-null secondaryData must be an Action, or the cast throws InvalidCastException.
            this.OnClose = (Action)secondaryData;
        }
        else
        {
            this.OnClose = null;
        }
    }

    /// <summary>
    /// item must be non-null, since its PrimaryType is read first. Data that is not an Item reaches
    /// this method as null.
    /// </summary>
    public void Compare(Item item)
    {
        Item compareItem = Singleton<CharacterEquipment>.Instance.GetEquipedItem(item.PrimaryType);

        compareLeft.isEnabled = true;
        compareRight.isEnabled = false;

        compareLeft.gameObject.SetActive(false);
        compareRight.gameObject.SetActive(false);
        popUpRight.SetActive(false);

        this.popUpLeft.gameObject.SetActive(false);
        this.popUpRight.gameObject.SetActive(false);

        // When the type lookup finds nothing, hand-held items fall back to the left-hand slot and
        // rings fall back to the left-finger slot.
        if (compareItem == null && item.PrimaryType == PrimaryType.HandHeld)
        {
            compareItem = Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.HandLeft);
        }

        if (compareItem == null && item.PrimaryType == PrimaryType.Ring)
        {
            compareItem = Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.FingerLeft);
        }

        // Unequipped items and usable items are shown against the equipped one. An item that is
        // already equipped, and not usable, is shown alone by the else branch.
        if (Singleton<CharacterEquipment>.Instance.IsEquiped(item) == false || item.PrimaryType == PrimaryType.UsableItem)
        {
            this.ShowRight(item, compareItem);

            // Usable items are never paired with a second pop-up.
            if (compareItem != null && item.PrimaryType != PrimaryType.UsableItem)
            {
                this.ShowLeft(compareItem, null);

                compareLeft.gameObject.SetActive(false);
                compareRight.gameObject.SetActive(false);


                // The hand label names the right hand whenever that slot is filled, and the left
                // hand otherwise. The compare buttons appear only when both slots are filled.
                if (leftItem.PrimaryType == PrimaryType.HandHeld)
                {
                    if (Singleton<CharacterEquipment>.Instance.HasEquipedItemInSlot(ItemSlotType.HandRight))
                    {
                        equipeHandLabel.text = "Equipped in right hand";
                    }
                    else
                    {
                        equipeHandLabel.text = "Equipped in left hand";
                    }

                    if (Singleton<CharacterEquipment>.Instance.HasEquipedItemInSlot(ItemSlotType.HandLeft) && Singleton<CharacterEquipment>.Instance.HasEquipedItemInSlot(ItemSlotType.HandRight))
                    {
                        compareLeft.gameObject.SetActive(true);
                        compareRight.gameObject.SetActive(true);
                    }

                }
                else if (leftItem.PrimaryType == PrimaryType.Ring)
                {
                    if (Singleton<CharacterEquipment>.Instance.HasEquipedItemInSlot(ItemSlotType.FingerRight))
                    {
                        equipeHandLabel.text = "Equipped on right hand";
                    }
                    else
                    {
                        equipeHandLabel.text = "Equipped on left hand";
                    }

                    if (Singleton<CharacterEquipment>.Instance.HasEquipedItemInSlot(ItemSlotType.FingerLeft) && Singleton<CharacterEquipment>.Instance.HasEquipedItemInSlot(ItemSlotType.FingerRight))
                    {
                        compareLeft.gameObject.SetActive(true);
                        compareRight.gameObject.SetActive(true);
                    }
                }
                else
                {
                    equipeHandLabel.text = "Equipped";
                }

            }

            if (item.PrimaryType == PrimaryType.UsableItem)
            {
                // The drink button and the HP readout appear only when GetOpenWithTooManyItems
                // returns an empty list.
                if (Singleton<CharacterInventory>.Instance.GetOpenWithTooManyItems().Count == 0)
                {
                    this.drinkButton.SetActive(true);
                    this.drinkInfoLabel.text = "HP: " + Singleton<Character>.Instance.Health + "/" + Singleton<Character>.Instance.MaxHealth;
                }

            }

        }
        else
        {
            this.ShowLeft(item, null);
            return;
        }
    }

    /// <summary>
    /// Drinks the inspected item from its usable-item slot, whose index may be null. It then
    /// rebuilds the vampire view's inventory part and closes this view.
    /// </summary>
    public void Drink()
    {
        UsableItem usableItem = this.leftItem as UsableItem;
        int? slotIndex = Singleton<CharacterEquipment>.Instance.GetUsableItemSlotIndex(this.leftItem);

        Singleton<Character>.Instance.DrinkPotion(usableItem, slotIndex);

        VampireView vv = MonoSingleton<ViewManager>.Instance.AccessView(ViewType.Vampire) as VampireView;
        vv.inventoryPartView.Init();
        this.HidePopUps();

    }

    /// <summary>
    /// ShowLeft makes popUpRight visible and fills the right-named labels, while ShowRight does the
    /// reverse. Each pair of names therefore crosses over.
    /// </summary>
    private void ShowLeft(Item item, Item compareItem)
    {
        popUpRight.SetActive(true);
        this.SetLeftItemData(item, compareItem);
    }

    private void ShowRight(Item item, Item compareItem)
    {
        popUpLeft.gameObject.SetActive(true);
        this.SetRightItemData(item, compareItem);
    }

    /// <summary>
    /// Hiding also fires OnClose, so Drink triggers the callback too.
    /// </summary>
    public void HidePopUps()
    {
        this.popUpLeft.gameObject.SetActive(false);
        this.popUpRight.gameObject.SetActive(false);
        MonoSingleton<ViewManager>.Instance.HideView(ViewType.CompareItem);

        if (this.OnClose != null)
        {
            this.OnClose();
        }
    }

    /// <summary>
    /// Fills the left pop-up with item, described against compareItem. It also makes item the
    /// leftItem that Drink and the compare buttons read.
    /// </summary>
    public void SetRightItemData(Item item, Item compareItem)
    {
        bool isArmor = item.IsArmor();
        this.leftItem = item;

        // Usable items hide their value label.
        if (item.PrimaryType == PrimaryType.UsableItem)
        {
            this.valueLabelLeft.gameObject.SetActive(false);
        }
        else
        {
            this.valueLabelLeft.gameObject.SetActive(true);
        }

        ItemPresentation ip = new ItemPresentation(item, compareItem);
        this.itemStatsLabelLeft.text = ip.GetItemPresentation();
        this.dpsValueLeft.text = ip.getDefaultDmg();
        this.nameLabelLeft.text = ip.GetName();
        this.weightLabelLeft.text = ip.GetWeightString();

        this.valueLabelLeft.text = item.Cost.ToString();
        this.picObject.gameObject.SetActive(true);

        // Common items show no rarity text.
        if (item.Rarity != ItemRarity.Common)
        {
            this.rarity.text = item.Rarity.GetRarityName();
        }
        else
        {
            this.rarity.text = string.Empty;
        }

        item.RenderItemInGui(this.picObject);

    }

    /// <summary>
    /// Compares the inspected item with the left-hand or left-finger item and shows that item on
    /// the other side. It relies on Compare having shown these buttons, which happens only for
    /// hand-held items and rings.
    /// </summary>
    public void PressCompareLeft()
    {
        Item compareItem = null;
        compareLeft.isEnabled = false;
        compareRight.isEnabled = true;
        if (leftItem.PrimaryType == PrimaryType.HandHeld)
        {
            this.equipeHandLabel.text = "Equipped in left hand";
            compareItem = Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.HandLeft);
        }
        else if (leftItem.PrimaryType == PrimaryType.Ring)
        {
            this.equipeHandLabel.text = "Equipped on left hand";
            compareItem = Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.FingerLeft);
        }

        this.SetRightItemData(leftItem, compareItem);
        this.SetLeftItemData(compareItem, null);

    }

    /// <summary>
    /// Works like PressCompareLeft but for the right slots. For other item types the hand label is
    /// cleared.
    /// </summary>
    public void PressCompareRight()
    {
        Item compareItem = null;
        compareLeft.isEnabled = true;
        compareRight.isEnabled = false;
        if (leftItem.PrimaryType == PrimaryType.HandHeld)
        {
            this.equipeHandLabel.text = "Equipped in right hand";
            compareItem = Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.HandRight);
        }
        else if (leftItem.PrimaryType == PrimaryType.Ring)
        {
            this.equipeHandLabel.text = "Equipped on right hand";
            compareItem = Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.FingerRight);
        }
        else
        {
            this.equipeHandLabel.text = string.Empty;
        }

        this.SetRightItemData(leftItem, compareItem);
        this.SetLeftItemData(compareItem, null);

    }

    /// <summary>
    /// item must be non-null. When leftItem is still unset, as when an equipped item is shown
    /// alone, the compare buttons are hidden.
    /// </summary>
    public void SetLeftItemData(Item item, Item compareItem)
    {
        if (leftItem == null)
        {
            compareLeft.gameObject.SetActive(false);
            compareRight.gameObject.SetActive(false);
        }

        this.rightItem = item;

        if (item.PrimaryType == PrimaryType.UsableItem)
        {
            this.valueLabelRight.gameObject.SetActive(false);
        }
        else
        {
            this.valueLabelRight.gameObject.SetActive(true);
        }

        ItemPresentation ip = new ItemPresentation(item, compareItem);

        this.dpsValueRight.text = ip.getDefaultDmg();
        this.itemStatsLabelRight.text = ip.GetItemPresentation();
        this.nameLabelRight.text = ip.GetName();
        this.weightLabelRight.text = ip.GetWeightString();

        this.valueLabelRight.text = item.Cost.ToString();
        this.picObjectCompare.gameObject.SetActive(true);

        item.RenderItemInGui(this.picObjectCompare);

        if (item.Rarity != ItemRarity.Common)
        {
            this.rarityCompare.text = item.Rarity.GetRarityName();
        }
        else
        {
            this.rarityCompare.text = string.Empty;
        }
    }

    /// <summary>
    /// Clears both stored items and the listed text labels, and hides both item pictures. The
    /// rarity labels are set only when an item is shown.
    /// </summary>
    public void ResetStatsLabel()
    {
        this.leftItem = null;
        this.rightItem = null;

        this.itemStatsLabelLeft.text = string.Empty;
        this.nameLabelLeft.text = string.Empty;
        this.weightLabelLeft.text = string.Empty;
        this.itemStatsLabelRight.text = string.Empty;
        this.nameLabelRight.text = string.Empty;
        this.weightLabelRight.text = string.Empty;
        this.valueLabelLeft.text = string.Empty;
        this.valueLabelRight.text = string.Empty;
        this.equipeHandLabel.text = string.Empty;
        this.picObject.gameObject.SetActive(false);
        this.picObjectCompare.gameObject.SetActive(false);
        this.dpsValueRight.text = string.Empty;
        this.dpsValueLeft.text = string.Empty;

    }
}
