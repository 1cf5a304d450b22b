/*
 * Shop screen. Init takes a ShopArea, gets that shop's items from ShopManager and shows them in a
 * scrollable grid. In buy mode, FilterItems shows storeItems by category; in sell mode, the
 * character's unequipped items are shown with the filter buttons hidden. Every list change goes
 * through SetItemList, which clears the selection and the detail panel, destroys all grid children
 * and adds one row per item sorted by cost. SetActiveItem fills the detail panel and remembers
 * activeItem, which Buy, Sell and CompareItems then act on. The tutorial shop hides the category
 * and close buttons and closes after a buy attempt.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class ShopView : View
{
    public UIGrid grid;
    public UIScrollView scrollview;
    public GameObject shopItemPrefab;
    /// <summary>
    /// Buy-mode source list; Buy removes a bought item and, for usable items, adds a replacement
    /// from ItemRepository.
    /// </summary>
    private List<Item> storeItems = new List<Item>();
    private Item activeItem;
    public GameObject BuyButton;
    public GameObject SellButton;
    public GameObject CloseButton;
    public GameObject SellCategoryButton;
    public GameObject BuyCategoryButton;
    public GameObject ActiveItem;
    public UILabel coinLabel;
    public UILabel dpsLabel;
    public GameObject costLabel;
    public UIButton weaponFilter;
    public UIButton armorFilter;
    public UIButton potionFilter;
    public UIButton jewleryFilter;
    public UILabel buyLabel;
    public UILabel sellLabel;
    public UILabel weight;
    public UILabel itemRarity;
    public UIButton compareButton;
    private WorldObjectId shopAreaId;
    private ShopCategory currentCategory;
    /// <summary>
    /// Written by SetBuyList and SetSellList; inside SetActiveItem the parameter of the same name
    /// hides it.
    /// </summary>
    private ObscuredBool isBuying = false;
    /// <summary>
    /// For this shop, Init hides the category and close buttons, and Buy closes the view and shows
    /// the Dialog view.
    /// </summary>
    private WorldObjectId tutorialShopId = WorldObjectId.CaptainAngmarStore;

    public override void Init(object data, object secondaryData = null) {
        ShopArea shopArea = (ShopArea) data;
        shopAreaId = shopArea.id;
        storeItems = Singleton<ShopManager>.Instance.SetUpItems(shopArea);
        // The cost display stays hidden until SetActiveItem shows an item.
        costLabel.SetActive(false);
        // This fills the grid before the tutorial check, so the tutorial shop keeps this list;
        // other shops rebuild it through SetBuyList with the category chosen here.
        SetStartItems();
        dpsLabel.text = string.Empty;
        compareButton.gameObject.SetActive(false);
        if (shopAreaId == tutorialShopId) {
            SellCategoryButton.SetActive(false);
            BuyCategoryButton.SetActive(false);
            CloseButton.SetActive(false);
        } else {
            SellCategoryButton.SetActive(true);
            BuyCategoryButton.SetActive(true);
            //set buy button as default
            BuyCategoryButton.GetComponent<UIButton>().isEnabled = false;
            SetBuyList();
        }

        grid.Reposition();
        scrollview.ResetPosition();
    }

    private void SetStartItems() {
        // Tries weapon, armor, jewlery and potion in turn and stops at the first that yields a
        // row. Example: a shop with only potions ends on potion; an empty shop ends on weapon with
        // an empty grid and currentCategory weapon.
        int total = 0;
        total = FilterItems(ShopCategory.weapon);
        if (total != 0)
            return;
        total = FilterItems(ShopCategory.armor);
        if (total != 0)
            return;
        total = FilterItems(ShopCategory.jewlery);
        if (total != 0)
            return;
        total = FilterItems(ShopCategory.potion);
        if (total != 0)
            return;
        total = FilterItems(ShopCategory.weapon);
    }

    public int FilterItems(ShopCategory category) {
        // Stored so SetBuyList can return to the same filter after sell mode or after a purchase.
        currentCategory = category;
        // All filter buttons are enabled, then the chosen one is disabled to mark it as the
        // current tab.
        weaponFilter.isEnabled = true;
        armorFilter.isEnabled = true;
        potionFilter.isEnabled = true;
        jewleryFilter.isEnabled = true;
        costLabel.SetActive(false);
        int total = 0;
        // A category with no case here leaves the grid as it was and returns 0.
        switch (category) {
            case ShopCategory.armor:
                armorFilter.isEnabled = false;
                total = SetItems(storeItems.Where(x => x.IsArmor()).ToList());
                break;
            case ShopCategory.jewlery:
                jewleryFilter.isEnabled = false;
                total = SetItems(storeItems.Where(X =>
                    X.PrimaryType == PrimaryType.Ring || X.PrimaryType == PrimaryType.Necklace).ToList());

                break;
            case ShopCategory.potion:
                potionFilter.isEnabled = false;
                total = SetItems(storeItems.Where(X => X.PrimaryType == PrimaryType.UsableItem).ToList());
                break;
            case ShopCategory.weapon:
                weaponFilter.isEnabled = false;
                total = SetItems(
                    storeItems.Where(x => x.PrimaryType == PrimaryType.HandHeld && !x.IsArmor()).ToList());
                break;
        }

        return total;
    }

    private int SetItems(List<Item> items) {
        scrollview.ResetPosition();
        int total = SetItemList(items, true);
        scrollview.ResetPosition();
        return total;
    }

    public void SetFilterWeapon() {
        FilterItems(ShopCategory.weapon);
    }

    public void SetFilterArmor() {
        FilterItems(ShopCategory.armor);
    }

    public void SetFilterPotions() {
        FilterItems(ShopCategory.potion);
    }

    public void SetFilterJewlery() {
        FilterItems(ShopCategory.jewlery);
    }

    public void SetBuyList() {
        isBuying = true;
        SellCategoryButton.GetComponent<UIButton>().isEnabled = true;
        BuyCategoryButton.GetComponent<UIButton>().isEnabled = false;
        // Rebuilds the buy list for the last filter used, which also clears any selection.
        FilterItems(currentCategory);
        weaponFilter.gameObject.SetActive(true);
        armorFilter.gameObject.SetActive(true);
        potionFilter.gameObject.SetActive(true);
        jewleryFilter.gameObject.SetActive(true);
    }

    public void ResetActiveItem() {
        ActiveItem.transform.Find("Info").GetComponent<UILabel>().text = string.Empty;
        ActiveItem.transform.Find("Name").GetComponent<UILabel>().text = string.Empty;
        ActiveItem.transform.Find("Name/PicObject").gameObject.SetActive(false);
        dpsLabel.text = string.Empty;
        weight.text = string.Empty;
        weight.transform.parent.gameObject.SetActive(false);
        itemRarity.text = string.Empty;
    }

    public void CompareItems() {
        if (activeItem == null)
            return;
        // Opens the compare view with the selected item as its data; nothing happens with no
        // selection.
        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.CompareItem, activeItem, null);
    }

    public void SetActiveItem(Item item, bool isBuying) {
        activeItem = item;
        var itemPresent = new ItemPresentation(item, null);

        ActiveItem.transform.Find("Info").GetComponent<UILabel>().text = itemPresent.GetItemPresentation();
        ActiveItem.transform.Find("Name").GetComponent<UILabel>().text = itemPresent.GetName();
        ActiveItem.transform.Find("Name/PicObject").gameObject.SetActive(true);
        item.RenderItemInGui(ActiveItem.transform.Find("Name/PicObject"));
        costLabel.SetActive(true);

        dpsLabel.text = itemPresent.getDefaultDmg();
        weight.text = itemPresent.GetWeightString();
        weight.transform.parent.gameObject.SetActive(true);

        // Common items show no rarity text.
        if (item.Rarity != ItemRarity.Common) {
            itemRarity.text = item.Rarity.GetRarityName();
        } else {
            itemRarity.text = string.Empty;
        }

        // Compare is offered only when something of the same primary type is equipped and the item
        // is not a usable item.
        if (Singleton<CharacterEquipment>.Instance.HasAnythingEquipped(item.PrimaryType) &&
            item.PrimaryType != PrimaryType.UsableItem) {
            compareButton.gameObject.SetActive(true);
        } else {
            compareButton.gameObject.SetActive(false);
        }

        // The price shown matches the row labels SetItemPrefab wrote: Cost when buying,
        // GetSellValue when selling.
        if (isBuying) {
            BuyButton.SetActive(true);
            SellButton.SetActive(false);
            buyLabel.GetComponent<UILabel>().text = item.Cost.ToString();
        } else {
            sellLabel.GetComponent<UILabel>().text = item.GetSellValue().ToString();
            BuyButton.SetActive(false);
            SellButton.SetActive(true);
        }
    }

    public void SetSellList() {
        isBuying = false;
        SellCategoryButton.GetComponent<UIButton>().isEnabled = false;
        BuyCategoryButton.GetComponent<UIButton>().isEnabled = true;

        // Sell mode is not filtered, so the filter buttons are hidden below.
        var notEquippedItems = Singleton<CharacterInventory>.Instance.GetNotEquippedItems();
        SetItemList(notEquippedItems, false);
        weaponFilter.gameObject.SetActive(false);
        armorFilter.gameObject.SetActive(false);
        potionFilter.gameObject.SetActive(false);
        jewleryFilter.gameObject.SetActive(false);
    }

    public void Sell() {
        // Sell acts only when the inventory reports holding the selected item; the rebuilt list
        // then clears the selection.
        if (Singleton<CharacterInventory>.Instance.HasItem(activeItem)) {
            compareButton.gameObject.SetActive(false);
            Singleton<CharacterInventory>.Instance.SellItem(activeItem);
            SetSellList();
        }
    }

    public void Buy() {
        // Only an item from this shop's list can be bought, so an inventory item selected in sell
        // mode stops here.
        if (!storeItems.Contains(activeItem))
            return;

        Item boughtItem = activeItem;
        // TryBuyItem decides whether the purchase happens; when it returns false, the list and
        // coin label stay as they were.
        if (Singleton<CharacterInventory>.Instance.TryBuyItem(boughtItem)) {
            storeItems.Remove(boughtItem);
            // A usable item gets a replacement from ItemRepository with the same ID, so it stays
            // on sale after purchase.
            if (boughtItem.PrimaryType == PrimaryType.UsableItem) {
                //add new item
                storeItems.Add(Singleton<ItemRepository>.Instance.GetItem((int) boughtItem.ID));
            }

            // The rebuilt grid leaves out the bought item and clears the selection.
            SetBuyList();
            SetCoinLabel();
            compareButton.gameObject.SetActive(false);
        }

        // Runs after any Buy that passed the store-list check, whether TryBuyItem succeeded or
        // not: the shop closes, the Dialog view is activated and ToogleButtons(false) is called on
        // the Hud.
        if (shopAreaId == tutorialShopId) {
            Close();
            MonoSingleton<ViewManager>.Instance.AccessView(ViewType.Dialog).gameObject.SetActive(true);
            MonoSingleton<Hud>.Instance.ToogleButtons(false);
        }
    }

    public void CloseShop() {
        scrollview.ResetPosition();
        // An empty list destroys every row and clears the detail panel before saving and closing.
        SetItemList(new List<Item>(), true);
        scrollview.ResetPosition();
        PersistenceManager.SaveData(null);
        Close();
    }

    private int SetItemList(List<Item> items, bool isBuying) {
        int itemCount = 0;
        scrollview.ResetPosition();
        BuyButton.SetActive(false);
        SellButton.SetActive(false);
        activeItem = null;
        ResetActiveItem();
        // NGUITools.Destroy detaches the child from its parent before destroying it, so childCount
        // drops on each pass and the loop ends.
        while (grid.transform.childCount > 0) {
            NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
        }

        // Rows are sorted by Cost cast to int, lowest first; null entries are skipped and not
        // counted. Example: costs 30, 5, 12 give rows 5, 12, 30 and a return of 3.
        foreach (var item in items.OrderBy(x => (int) x.Cost)) {
            if (item == null)
                continue;
            GameObject instanceItem = Instantiate(shopItemPrefab, grid.transform);
            instanceItem.transform.localScale = new Vector3(1f, 1f, 1f);
            SetItemPrefab(instanceItem, item, isBuying);
            itemCount++;
        }

        grid.Reposition();
        SetCoinLabel();
        scrollview.ResetPosition();
        // SetStartItems uses this count to tell whether a category has any rows.
        return itemCount;
    }

    private void SetItemPrefab(GameObject itemObject, Item item, bool isBuying) {
        if (isBuying) {
            itemObject.transform.Find("CostLabel").GetComponent<UILabel>().text = item.Cost.ToString();
        } else {
            itemObject.transform.Find("CostLabel").GetComponent<UILabel>().text = item.GetSellValue().ToString();
        }

        itemObject.transform.Find("Name").GetComponent<UILabel>().text = item.NameColorTagged;
        item.RenderItemInGui(itemObject.transform.Find("PicObject"));
        // The row's StoreButton is given the item and the mode the list was built in.
        itemObject.GetComponent<StoreButton>().item = item;
        itemObject.GetComponent<StoreButton>().IsBuying = isBuying;
    }

    private void SetCoinLabel() {
        coinLabel.text = Singleton<Character>.Instance.Gold.ToString();
    }
}
