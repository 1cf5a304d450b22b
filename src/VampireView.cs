/*
 * Runs a character menu with five tabbed partial views: inventory, character, quest, skill and
 * ability. Init disables the main camera, shows the appearance model and initializes every partial
 * view. It then takes the starting tab from data and the tutorial flag from secondaryData. While
 * overflow items exist, the tab buttons are hidden and the overflow slots are shown. Each Click
 * method re-enables all tab buttons, greys out the chosen one and swaps in its partial view.
 * ClickClose clears overflow state, hides the view, restores the camera and saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class VampireView : View
{

    public CharacterAppearanceController characterAppearanceController;
    public InventoryPartView inventoryPartView;
    public CharacterPartView characterPartView;
    public QuestPartView questPartView;
    public SkillPartView skillPartView;
    public AbilityPartView abilityPartView;
    public GameObject menyButtons, overFlowSlots, closeButton;
    public UIButton inventory, character, bloodlines, abilites, quests;
    public bool IsTutorial;

    private PartialViewType type;
    /// <summary>
    /// Captured and disabled in Init and re-enabled in ClickClose, so ClickClose fails with a null
    /// reference if Init never ran.
    /// </summary>
    private Camera camera;

    public override void Init(object data, object secondaryData)
    {
        camera = Camera.main;
        camera.enabled = false;
        characterAppearanceController.gameObject.SetActive(true);
        // A non-empty list hides the tab buttons and shows the overflow slots in the non-tutorial
        // branch below.
        List<Item> openWithTooManyItems = Singleton<CharacterInventory>.Instance.GetOpenWithTooManyItems();
        if (data != null)
        {
            // A non-null data must be a boxed PartialViewType; any other type throws
            // InvalidCastException on this unboxing cast.
            this.type = (PartialViewType)data;
        }
        else
        {
            this.type = PartialViewType.InventoryPartView;
        }
        // Any non-bool secondaryData, null included, leaves the tutorial flag off.
        if (secondaryData is bool)
        {
            this.IsTutorial = (bool)secondaryData;
        }
        else
        {
            this.IsTutorial = false;
        }
        this.inventoryPartView.Init();
        this.characterPartView.Init();
        this.questPartView.Init();
        this.skillPartView.Init();
        this.abilityPartView.Init();
        // The tutorial inventory hides the tab menu, the close button and the overflow slots, so
        // only the inventory part view is reachable.
        if (this.IsTutorial && this.type == PartialViewType.InventoryPartView)
        {
            this.menyButtons.SetActive(false);
            this.closeButton.SetActive(false);
            this.overFlowSlots.SetActive(false);
            this.ClickInventory();
        }
        else
        {
            this.closeButton.SetActive(true);
            if (openWithTooManyItems.Count > 0)
            {
                this.SetButtons(false);
                this.overFlowSlots.SetActive(true);
            }
            else
            {
                this.SetButtons(true);
                this.overFlowSlots.SetActive(false);
            }
            if (this.type == PartialViewType.AbilityPartView)
            {
                this.ClickAbility();
            }
            else if (this.type == PartialViewType.QuestPartView)
            {
                this.ClickQuest();
                // Opening on the quest tab clears the tutorial flag, so ClickClose will not toggle
                // the Hud buttons afterwards.
                this.IsTutorial = false;
            }
            else if (this.type == PartialViewType.SkillPartView)
            {
                this.ClickSkill();
            }
            else if (this.type == PartialViewType.CharacterPartView)
            {
                this.ClickCharacter();
            }
            else
            {
                // InventoryPartView and any value not listed above fall back to the inventory tab.
                this.ClickInventory();
            }
        }
    }

    public void ClickInventory()
    {
        // Weapons on the appearance model are hidden here and shown on the character tab; the
        // other tabs keep whichever setting was last applied.
        characterAppearanceController.showOrHideWeapons(false);
        this.TurnOnAll();
        this.ActivateView(this.inventoryPartView);
        this.SetIsNotEnabled(this.inventory);
    }

    public void ClickCharacter()
    {
        characterAppearanceController.showOrHideWeapons(true);
        this.TurnOnAll();
        this.ActivateView(this.characterPartView);
        this.SetIsNotEnabled(this.character);
    }

    public void ClickQuest()
    {
        this.TurnOnAll();
        this.ActivateView(this.questPartView);
        this.SetIsNotEnabled(this.quests);
    }

    public void ClickSkill()
    {
        this.TurnOnAll();
        this.ActivateView(this.skillPartView);
        this.SetIsNotEnabled(this.bloodlines);
    }

    public void ClickAbility()
    {
        this.TurnOnAll();
        this.ActivateView(this.abilityPartView);
        this.SetIsNotEnabled(this.abilites);
    }

    /// <summary>
    /// Each Click method calls this first and then disables only the chosen tab, so exactly one tab
    /// button is greyed and unclickable at a time.
    /// </summary>
    public void TurnOnAll()
    {
        this.SetIsEnabled(this.inventory);
        this.SetIsEnabled(this.character);
        this.SetIsEnabled(this.bloodlines);
        this.SetIsEnabled(this.abilites);
        this.SetIsEnabled(this.quests);
    }

    private void ActivateView(PartialView view)
    {
        // An already active view is not deactivated or re-activated on a repeated click, but the
        // caller still updates the tab buttons.
        if (view.gameObject.activeInHierarchy)
        {
            return;
        }
        this.InactivateAll();
        view.gameObject.SetActive(true);
        view.Activate();
    }

    private void InactivateAll()
    {
        this.inventoryPartView.gameObject.SetActive(false);
        this.characterPartView.gameObject.SetActive(false);
        this.questPartView.gameObject.SetActive(false);
        this.skillPartView.gameObject.SetActive(false);
        this.abilityPartView.gameObject.SetActive(false);
    }

    public void ClickClose()
    {

        this.questPartView.Close(); //ett hack för denna behöver vi står kvar i vampyrviewn


        // Overflow items are cleared on close; only those that still find no room carry over.
        if (Singleton<CharacterInventory>.Instance.GetOpenWithTooManyItems().Count > 0)
        {
            Singleton<CharacterInventory>.Instance.ResetOpenWithTooManyItems();
            this.inventoryPartView.RemoveAddOverflowItems();
            
        }
        ViewManager.Instance.HideView(ViewType.Vampire);
        // The Hud buttons are turned off only when the view was opened in tutorial mode and the
        // flag was not cleared by the quest tab.
        if (IsTutorial)
        {
            Hud.Instance.ToogleButtons(false);
        }
        characterAppearanceController.gameObject.SetActive(false);
        // Restores the main camera that Init disabled.
        camera.enabled = true;
        // Persists data on every close, whichever tab was open.
        PersistenceManager.SaveData();
    }

    public void SetIsNotEnabled(UIButton button)
    {
        button.isEnabled = false;
        // Requires a child named Label that carries a UILabel component; if it is missing, Find or
        // GetComponent yields null and this line throws.
        button.transform.Find("Label").GetComponent<UILabel>().color = new Color(0.671f, 0.569f, 0.569f);
    }
    public void SetIsEnabled(UIButton button)
    {
        button.isEnabled = true;
        // Selectable tabs use this darker label colour, and the selected tab uses the lighter one.
        button.transform.Find("Label").GetComponent<UILabel>().color = new Color(0.459f, 0.388f, 0.388f);
    }

    /// <summary>
    /// Only Init calls this, hiding all five tab buttons while overflow items exist and showing
    /// them otherwise.
    /// </summary>
    private void SetButtons(bool isActive)
    {
        this.inventory.gameObject.SetActive(isActive);
        this.character.gameObject.SetActive(isActive);
        this.bloodlines.gameObject.SetActive(isActive);
        this.abilites.gameObject.SetActive(isActive);
        this.quests.gameObject.SetActive(isActive);
    }
}
