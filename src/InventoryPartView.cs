/*
 * Builds the inventory panel from the character's inventory and keeps it in step with drag and
 * drop. Init destroys the old GUI items and places unequipped items at their saved 1-based
 * InventorySlotPlace. It packs the rest into the first free grid slots and fills the overflow grid
 * from the inventory's overflow list. guiItems tracks every GUI item created, so colliders can be
 * toggled together and RemoveAddOverflowItems can write the final layout back to the inventory.
 * HighlightItemArea swaps equip area sprites for "drop here" pictures and stores the originals in
 * spriteCache; TurnOffHighlight restores and clears them and must run before the next highlight.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class InventoryPartView : PartialView
{
    public List<GUIItem> guiItems = new List<GUIItem>();
    /// <summary>
    /// Grid and overflow slot objects in hierarchy order, collected once by InitSlots. Grid slot n
    /// holds the item whose InventorySlotPlace is n + 1.
    /// </summary>
    public List<GameObject> slots = new List<GameObject>();
    public List<GameObject> overFlowSlots = new List<GameObject>();
    /// <summary>
    /// Surfaces asked on every Init to reset themselves if their item has been removed.
    /// </summary>
    public List<DragAndDropSurface> resetAbleSlots = new List<DragAndDropSurface>();
    public GameObject itemGrid;
    public GameObject overFlowGrid;

    public GameObject guiItemPrefab;
    public UILabel characterStatsLabel;

    public UISprite selectedSprite;

    public UISprite equipAreaBody;
    public UISprite equipAreaAmulet;
    public UISprite equipAreaLegs;
    public UISprite equipAreaFeet;
    public UISprite equipAreaRingLeft;
    public UISprite equipAreaRingRight;
    public UISprite equipAreaWeaponLeft;
    public UISprite equipAreaWeaponRight;
    public UISprite equipAreaCape;
    public UISprite equipAreaHelmet;
    public UISprite equipAreaGloves;
    public UISprite equipAreaUsableItems1;
    public UISprite equipAreaUsableItems2;
    public UISprite equipAreaUsableItems3;
    public UISprite equipAreaUsableItems4;
    public UISprite equipAreaUsableItems5;

    public UILabel healthLabel;
    public UISlider healthBar;

    public UISprite potionlock;
    public UILabel weightPeneltyLabel;
    public UISprite weightSprite;
    public UILabel weightLabel;

    private UnityEngine.Color highlightColor = new UnityEngine.Color32(255, 0, 0, 255);
    private UnityEngine.Color nonHighLightColor = new UnityEngine.Color32(255, 255, 255, 255);

    /// <summary>
    /// Supplies the stats text that SetCurrentStats shows.
    /// </summary>
    private CharacterPresentation presentation = new CharacterPresentation();

    /// <summary>
    /// Original sprite names of highlighted equip areas, keyed by GameObject name.
    /// </summary>
    private Dictionary<string, string> spriteCache = new Dictionary<string, string>();
    public override void Init()
    {
        // The fifth usable item slot stays locked unless the Backpacker skill modifier is above
        // zero.
        if(SkillManager.Instance.GetSkillModifer(SkillId.Backpacker) > 0)
        {
            potionlock.gameObject.SetActive(false);
        }
        else
        {
            potionlock.gameObject.SetActive(true);
        }

        // The list is emptied here and the old GUI objects are destroyed below, so only items
        // created in this Init are tracked.
        guiItems.Clear();

        InitSlots();
        SetHp();
        foreach(DragAndDropSurface surface in resetAbleSlots)
        {
            surface.ResetIfItemHasBeenRemoved();
        }

        // Every grid and overflow slot is emptied and its child GUI objects destroyed before items
        // are placed again.
        foreach(Transform p in itemGrid.transform.Cast<Transform>().Concat(overFlowGrid.transform.Cast<Transform>()))
        {
            p.GetComponent<DragAndDropSurface>().itemInSlot = null;
            foreach(Transform t in p)
            {
                GameObject.Destroy(t.gameObject);
            }
        }

        foreach (Item item in CharacterInventory.Instance.GetItems().Where(x => x.InventorySlotPlace > 0))
        {
            // A saved place that is already taken is reset to 0. The next query is evaluated
            // lazily, after this loop ends, so such items are re-placed in the first free slot.
            if (slots[item.InventorySlotPlace - 1].GetComponent<DragAndDropSurface>().itemInSlot != null)
            {
                item.InventorySlotPlace = 0;
                continue;
            }
            if (!CharacterEquipment.Instance.IsEquiped(item))
            {
                SetItem(item, item.InventorySlotPlace - 1,false);
            }
        }
        int i = 0;

        foreach (Item item in CharacterInventory.Instance.GetItems().Where(j => j.InventorySlotPlace == 0))
        {
            i = 0;
            // Looks for the first slot with no item. The search stops once i reaches slots.Count -
            // 1, so when every slot is taken the item goes to the last slot; with 20 full slots
            // that is index 19.
            while (slots[i].GetComponent<DragAndDropSurface>().itemInSlot != null || i == 1000)
            {
                i++;
                if (i + 1 == slots.Count)
                {
                    break;
                }
            }
            // Equipped items get no GUI item in the grid.
            if (!CharacterEquipment.Instance.IsEquiped(item))
            {
                SetItem(item, i,false);
            }
        }
        SetOverFlowItems();

        SetCurrentStats();
        UpdateWeight();
    }


    public void SetHp()
    {
        healthLabel.text = Character.Instance.Health + " HP / " + Character.Instance.MaxHealth + " HP";
        // The int cast drops any fraction of Health before dividing; for example, 37.6 of 100
        // gives a bar value of 0.37.
        healthBar.value = (float)(int)Character.Instance.Health / (float)Character.Instance.MaxHealth;
    }

    public override void Activate()
    {
    }


    /// <summary>
    /// Overflow items fill overflow slots 0, 1, 2 and on in list order and keep their
    /// InventorySlotPlace. There must be no more of them than overflow slots.
    /// </summary>
    private void SetOverFlowItems()
    {
        int i = 0;
        foreach (var item in CharacterInventory.Instance.GetOpenWithTooManyItems())
        {
            SetItem(item, i++, true);
        }
    }


    private void InitSlots()
    {
        // Filled only while empty, so repeated Init calls reuse the same slot lists.
        if (slots.Count == 0)
        {
            foreach (Transform p in itemGrid.transform)
            {
                slots.Add(p.gameObject);
            }
        }

        if (overFlowSlots.Count == 0)
        {
            foreach (Transform p in overFlowGrid.transform)
            {
                overFlowSlots.Add(p.gameObject);
            }
        }
    }


    /// <summary>
    /// index is 0-based. Grid items save it as InventorySlotPlace = index + 1 (slot 4 saves 5);
    /// overflow items are not renumbered.
    /// </summary>
    private void SetItem(Item i, int index,bool isOverFlowItem)
    {
        GameObject slot;
        if (!isOverFlowItem)
        {
            slot = slots[index];
        }
        else
        {
            slot = overFlowSlots[index];
        }
        GUIItem gui = CreateGuiItem(slot);
        
        guiItems.Add(gui);
        if (!isOverFlowItem)
        {
            i.InventorySlotPlace = index + 1;
        }
        
        gui.SetGuiItem(i, slot.GetComponent<DragAndDropSurface>());
    }

    public GUIItem CreateGuiItem(GameObject slot)
    {
        GameObject guiItemObject = GameObject.Instantiate(guiItemPrefab);
        GUIItem item = guiItemObject.GetComponent<GUIItem>();
        
        // Setting parent keeps the world scale, so local scale is reset to 1 once the item sits on
        // the slot.
        item.transform.parent = slot.transform;
        item.transform.position = slot.transform.position;
        item.transform.localScale = new Vector3(1, 1, 1);

        return item;
    }


    public void SetCurrentStats()
    {
        characterStatsLabel.text = presentation.FullPresentation;
    }

    public void turnOffColliders()
    {
        // Switches off the BoxCollider of every tracked GUI item; turnOnColliders switches them
        // all back on.
        foreach(GUIItem item in guiItems)
        {
            item.GetComponent<BoxCollider>().enabled = false ;
        }
    }

    public void turnOnColliders()
    {
        foreach (GUIItem item in guiItems)
        {
            item.GetComponent<BoxCollider>().enabled = true;
        }
    }



    /// <summary>
    /// Highlights the equip areas that can take the item's PrimaryType. Rings light both ring
    /// areas; types with no area light nothing.
    /// </summary>
    public void HighlightItemArea(Item item)
    {
        VampireView vampireView = ViewManager.Instance.AccessView(ViewType.Vampire) as VampireView;
        if (item.PrimaryType == PrimaryType.ChestArmor)
        {
            SetHiglightSprite(equipAreaBody, item.PrimaryType);
        }
        else if (item.PrimaryType == PrimaryType.FeetArmor)
        {
            SetHiglightSprite(equipAreaFeet, item.PrimaryType);
        }
        else if (item.PrimaryType == PrimaryType.LegArmor)
        {
            SetHiglightSprite(equipAreaLegs, item.PrimaryType);
        }
        else if (item.PrimaryType == PrimaryType.Necklace)
        {
            SetHiglightSprite(equipAreaAmulet, item.PrimaryType);
        }
        else if (item.PrimaryType == PrimaryType.Ring)
        {
            SetHiglightSprite(equipAreaRingLeft, item.PrimaryType);
            SetHiglightSprite(equipAreaRingRight, item.PrimaryType);
        }
        else if (item.PrimaryType == PrimaryType.HandHeld)
        {
            // A left-held item lights only the left hand. A right-held item, or any non-left item
            // during the tutorial, lights only the right hand; other hand-held items light both.
            HandHeld handHeld = item as HandHeld;
            if (handHeld.heldInHand == HeldInHand.Left)
            {
                SetHiglightSprite(equipAreaWeaponLeft, item.PrimaryType);
            }
            else if (handHeld.heldInHand == HeldInHand.Right || vampireView.IsTutorial)
            {
                SetHiglightSprite(equipAreaWeaponRight, item.PrimaryType);
            }
            else
            {
                SetHiglightSprite(equipAreaWeaponLeft, item.PrimaryType);
                SetHiglightSprite(equipAreaWeaponRight, item.PrimaryType);
            }
        }
        else if (item.PrimaryType == PrimaryType.BackArmor)
        {
            SetHiglightSprite(equipAreaCape, item.PrimaryType);
        }
        else if (item.PrimaryType == PrimaryType.HeadArmor)
        {
            SetHiglightSprite(equipAreaHelmet, item.PrimaryType);
        }
        else if (item.PrimaryType == PrimaryType.GloveArmor)
        {
            SetHiglightSprite(equipAreaGloves, item.PrimaryType);
        }
        else if (item.PrimaryType == PrimaryType.UsableItem)
        {
            SetHiglightSprite(equipAreaUsableItems1, item.PrimaryType);
            SetHiglightSprite(equipAreaUsableItems2, item.PrimaryType);
            SetHiglightSprite(equipAreaUsableItems3, item.PrimaryType);
            SetHiglightSprite(equipAreaUsableItems4, item.PrimaryType);
            // Usable slot 5 is highlighted only while the potion lock is hidden, the same test
            // TurnOffHighlight uses.
            if (!potionlock.gameObject.activeInHierarchy)
            {
                SetHiglightSprite(equipAreaUsableItems5, item.PrimaryType);
            }
        }
    }

    public void UpdateWeight()
    {
        // Delegates to CharacterPartView.SetWeight, using this panel's weight label, penalty label
        // and sprite.
        CharacterPartView.SetWeight(weightLabel, weightPeneltyLabel,weightSprite);
    }

    public void TurnOffHighlight()
    {

        ResetHighlightSprite(equipAreaBody);
        ResetHighlightSprite(equipAreaAmulet);
        ResetHighlightSprite(equipAreaLegs);
        ResetHighlightSprite(equipAreaFeet);
        ResetHighlightSprite(equipAreaRingLeft);
        ResetHighlightSprite(equipAreaRingRight);
        ResetHighlightSprite(equipAreaWeaponLeft);
        ResetHighlightSprite(equipAreaWeaponRight);
        ResetHighlightSprite(equipAreaCape);
        ResetHighlightSprite(equipAreaHelmet);
        ResetHighlightSprite(equipAreaGloves);
        ResetHighlightSprite(equipAreaUsableItems1);
        ResetHighlightSprite(equipAreaUsableItems2);
        ResetHighlightSprite(equipAreaUsableItems3);
        ResetHighlightSprite(equipAreaUsableItems4);
        // Uses the same condition as HighlightItemArea, so every highlighted area is restored.
        // Clearing the cache lets the next highlight add its entries again.
        if (!potionlock.gameObject.activeInHierarchy)
        {
            ResetHighlightSprite(equipAreaUsableItems5);
        }
        spriteCache.Clear();
    }
    public void CheckIfCloseDueToTutorial()
    {
        VampireView vampireView = ViewManager.Instance.AccessView(ViewType.Vampire) as VampireView;
        // During the tutorial, the vampire view closes once anything is equipped in the right
        // hand.
        if(vampireView.IsTutorial && CharacterEquipment.Instance.HasAnythingEquipped(ItemSlotType.HandRight) )
        {
            vampireView.ClickClose();
        }
    }

    /// <summary>
    /// Removes items dropped on Delete surfaces or left in overflow slots, then adds back any other
    /// shown item missing from the inventory, overflow slots last; what finds no room stays an
    /// overflow item.
    /// </summary>
    public void RemoveAddOverflowItems()
    {
        // Items on a Delete surface or still in an overflow slot are removed from the inventory
        // first.
        foreach (GUIItem item in guiItems.Where(x => x.DragAndDropSurface.itemSlotType == ItemSlotType.Delete || overFlowSlots.Contains(x.DragAndDropSurface.gameObject)))
        {
            CharacterInventory.Instance.RemoveItem(item.Item);
        }

        // OrderBy puts grid items (false) before overflow items (true), so grid items claim
        // inventory space first. HasItem skips items the inventory still holds.
        foreach (GUIItem item in guiItems.Where(x => x.DragAndDropSurface.itemSlotType != ItemSlotType.Delete).OrderBy(x => overFlowSlots.Contains(x.DragAndDropSurface.gameObject)))
        {
            if (!CharacterInventory.Instance.HasItem(item.Item) && !CharacterInventory.Instance.TryAddItem(item.Item))
            {
                CharacterInventory.Instance.GetOpenWithTooManyItems().Add(item.Item);
            }
        }
    }

    public void SetHiglightSprite (UISprite sprite, PrimaryType type)
    {
        if (sprite != null)
        {
            // Dictionary.Add throws if the same GameObject name is already cached, so calling this
            // twice without TurnOffHighlight in between fails.
            spriteCache.Add(sprite.gameObject.name, sprite.spriteName);
            sprite.spriteName = DragAndDropSurface.GetNotEquipedPicture(type) + " drop here";
        }
    }

    public void ResetHighlightSprite(UISprite sprite)
    {
        if (sprite != null)
        {
            // Sprites that were never highlighted have no cache entry and stay unchanged.
            if(spriteCache.ContainsKey(sprite.gameObject.name))
            {
                sprite.spriteName = spriteCache[sprite.gameObject.name];
            }
        }
    }

    public void SetSelectedSprite(UISprite sprite)
    {
        // The previously selected sprite goes back to the empty-slot picture. A null sprite only
        // does that and leaves selectedSprite on the old reference.
        ResetSelected();
        if (sprite != null)
        {
            selectedSprite = sprite;
            selectedSprite.spriteName = "item slot backpack selected";
        }
    }
    public void ResetSelected()
    {
        if(selectedSprite != null)
        {
            selectedSprite.spriteName = "item slot backpack empity";
        }
    }

    public void SetBackgroundsEquipedSlot()
    {
    }
}
