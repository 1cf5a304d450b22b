/*
 * A zone that opens the shop view with itself as context on interaction. Its public fields are
 * shop settings. On awake it adds a floating shop icon, and the refresh rates fall back to
 * GameConstants when left at zero.
 */
using UnityEngine;
using System;

public class ShopArea : AreaInteractable
{

    public string shopName;
    public int maxItems;
    public int refreshAmount;
    public int[] specialItems;
    public ShopItemsAmountAndType[] criterias;

    public int storeChangeLevelRate = 0;
    public int storeChangeQuestRate = 0;

    public bool showIconArmorWeaponIcon;
    public bool showIconPotions;

    protected override void OnAwake()
    {
        // The weapon icon takes precedence, so a shop with both flags set shows only that icon.
        if (showIconArmorWeaponIcon)
        {
            SetUpIcon(FloatingIconType.Weapon);
        }
        else if (showIconPotions)
        {
            SetUpIcon(FloatingIconType.Potion);
        }
    }

    public override void OnInteract(Action OnInteractionFinished = null)
    {
        ViewManager.Instance.ActivateView(ViewType.Shop, this);
    }

    internal int GetStoreChangeQuest()
    {
        // Zero means use the GameConstants default, cast to int.
        if (storeChangeQuestRate == 0)
        {
            return (int)GameConstants.StoreChangeQuestRate;
        }
        return storeChangeQuestRate;
    }

    internal int GetStoreChangeLevel()
    {

        // Zero means use the GameConstants default, cast to int.
        if(storeChangeLevelRate == 0)
        {
            return (int)GameConstants.StoreChangeLevelRate;
        }
        return storeChangeLevelRate;
    }    
}
