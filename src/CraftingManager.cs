/*
 * Runs the crafting panel: three slot buttons, each backed by a CraftPresentation, and a fan of
 * recipe buttons. Pressing an empty slot fans the recipes out beside it and marks it active;
 * AddCraft then starts a craft there and registers it with Character. A repeating UpdateCrafting
 * refreshes countdowns and drives the HUD potion and exclamation indicator. Finished crafts leave
 * through PickUp or DrinkNow, and every change ends with a save.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class CraftingManager : MonoSingleton<CraftingManager> {
    public CraftButton activeCraftingObject;
    public GameObject UnlockableCraftingObject;
    /// <summary>
    /// Slot presentations indexed by CraftButton.craftButtonId; filled in Start from the first
    /// three craftingObjects.
    /// </summary>
    public CraftPresentation[] craftPresentations = new CraftPresentation[3];

    public List<GameObject> craftingObjects = new List<GameObject>();

    public List<GameObject> craftingRecepies = new List<GameObject>();
    public GameObject crafting;
    public GameObject craftingParent;
    public bool isShowingCrafting;

    Vector3 showing;
    Vector3 notShowing;

    public UITexture potionTexture;
    public UISprite exlamationSprite;

    public UILabel notAvaibleLabel;

    public GameObject craftPrefab;

    private void Awake() {
        // Recipe buttons start stacked on the first slot and disabled until a slot is pressed.
        ResetReceptButtons(craftingObjects.First());
    }

    private void Start() {
        notShowing = craftingParent.transform.localPosition;
        showing = new Vector3(notShowing.x, notShowing.y - 200, notShowing.z);
        this.notAvaibleLabel.gameObject.SetActive(false);

        // CancelInvoke first ensures only one repeating UpdateCrafting timer runs, ticking once
        // per second.
        CancelInvoke("UpdateCrafting");
        InvokeRepeating("UpdateCrafting", 0, 1.0f);

        ActivateThirdPotionSlot();
        craftPresentations[0] = new CraftPresentation();
        craftPresentations[1] = new CraftPresentation();
        craftPresentations[2] = new CraftPresentation();
        // craftingObjects must hold at least three slot objects in slot order; each Init restores
        // a craft stored on Character for that index.
        craftPresentations[0].Init(craftingObjects[0], 0);
        craftPresentations[1].Init(craftingObjects[1], 1);
        craftPresentations[2].Init(craftingObjects[2], 2);
    }

    public void ActivateThirdPotionSlot() {
        // The third slot is shown only while the ExtraPocket skill modifier is above zero.
        if(Singleton<SkillManager>.Instance.GetSkillModifer(SkillId.ExtraPocket) > 0) {
            UnlockableCraftingObject.SetActive(true);
        }
        else {
            UnlockableCraftingObject.SetActive(false);
        }
    }

    /// <summary>
    /// Collects a finished craft into the inventory: on success the item flies off and the slot is
    /// cleared; with no free item slot a popup appears and the craft stays. Saves either way.
    /// </summary>
    public void PickUp(CraftButton craftButton) {
        CraftPresentation presentation = craftPresentations[craftButton.craftButtonId];
        if (Singleton<CharacterInventory>.Instance.TryAddItem(presentation.Item)) {
            PickUpAnimation(craftButton.gameObject);
            presentation.RemoveCrafting();
        }
        else {
            ConfirmPopUp popup = new ConfirmPopUp();
            popup.text = "No avaible item slot!";
            popup.OnConfirm = () => {
                MonoSingleton<ViewManager>.Instance.HideView(ViewType.ConfirmPopUp);
            };
            MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.ConfirmPopUp, popup);
        }
        PersistenceManager.SaveData();
    }

    private void PickUpAnimation(GameObject craftButton) {
        // The clone starts at the slot button, moves toward the VampireMenu position and shrinks
        // to 0.4 over 0.6 s, then is destroyed at 0.7 s.
        GameObject potion = NGUITools.AddChild(this.gameObject, this.craftPrefab);
        potion.transform.position = craftButton.transform.position;
        TweenPosition.Begin(potion, 0.6f, MonoSingleton<Hud>.Instance.VampireMenu.transform.localPosition - (Vector3.right * 0.2f));
        TweenScale.Begin(potion, 0.6f, new Vector3(0.4f, 0.4f, 0.4f));
        GameObject.Destroy(potion, 0.7f);
    }

    /// <summary>
    /// Uses the crafted item at once instead of storing it, then clears the slot, refreshes the HP
    /// label and saves.
    /// </summary>
    public void DrinkNow(CraftButton craftButton) {
        CraftPresentation presentation = craftPresentations[craftButton.craftButtonId];
        UsableItem item = presentation.Item as UsableItem;
        Singleton<Character>.Instance.DrinkPotion(item);
        presentation.RemoveCrafting();
        MonoSingleton<Hud>.Instance.SetHPLabel();
        PersistenceManager.SaveData();
    }

    private void UpdateCrafting() {
        // Set when any checked slot is empty; this drives the exclamation mark.
        bool someCraftIsEmpty = false;
        bool someCraftsIsDone = false;
        // i counts slots from 1; slot 3 is skipped while the unlockable slot is inactive, so a
        // hidden third slot never counts as empty.
        int i = 1;
        foreach (var craftPresentation in craftPresentations) {
            if(!UnlockableCraftingObject.activeInHierarchy && i == 3) {
                continue;
            }
            if (craftPresentation != null && craftPresentation.craft != null) {
                // Countdowns, and with them isDone, only advance here while the panel shows;
                // ToggleCrafting refreshes all slots when it opens or closes.
                if (isShowingCrafting) {
                    craftPresentation.SetTimeText();
                }
                if (craftPresentation.isDone) {
                    someCraftsIsDone = true;
                }
            }
            else {
                someCraftIsEmpty = true;
            }
            i++;
        }

        // Any empty slot shows the exclamation with a faded potion shifted 8.3 right; with all
        // slots full the potion is centred and fully opaque only if some craft is done.
        if (someCraftIsEmpty) {
            this.exlamationSprite.gameObject.SetActive(true);
            potionTexture.alpha = 0.25f;
            this.potionTexture.gameObject.transform.localPosition = new Vector3(8.3f, -1.1f, 0.0f);
        }
        else {
            this.exlamationSprite.gameObject.SetActive(false);
            if (someCraftsIsDone) {
                potionTexture.alpha = 1.0f;
            }
            else {
                potionTexture.alpha = 0.25f;
            }
            this.potionTexture.gameObject.transform.localPosition = new Vector3(0, -1.1f, 0.0f);
        }
    }

    public void PressCraftButton(CraftButton craftButton) {
        MonoSingleton<TutorialManager>.Instance.RemoveActiveTutorial();
        CraftPresentation presentation = craftPresentations[craftButton.craftButtonId];
        // A filled slot ignores the press once done, and otherwise asks whether to cancel the
        // running craft.
        if (presentation.craft != null) {
            if (presentation.isDone) {
                return;
            }
            ConfirmPopUp confirm = new ConfirmPopUp();
            confirm.text = "Cancel crafting?";
            confirm.HideHud = false;
            confirm.OnDecline = () => {
                MonoSingleton<ViewManager>.Instance.HideView(ViewType.ConfirmPopUp);
            };
            confirm.OnConfirm = () => {
                // isDone is checked again because the craft may finish while the popup is open; a
                // finished craft is then kept.
                if (!presentation.isDone) {
                    presentation.RemoveCrafting();
                    PersistenceManager.SaveData();
                }
                MonoSingleton<ViewManager>.Instance.HideView(ViewType.ConfirmPopUp);
            };
            MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.ConfirmPopUp, confirm);
            return;
        }
        // Collapses the fan onto this slot first; pressing the already active slot again just
        // closes it.
        ResetReceptButtons(craftButton.gameObject);
        if (activeCraftingObject == craftButton) {
            activeCraftingObject = null;
            return;
        }
        ActivateReceptButtons();
        // Recipes fan left in 95-unit steps: a slot at x=100 sends them to 5, -90 and -185. Only
        // three positions exist, so craftingRecepies must hold at most three.
        Vector3[] positions = new Vector3[3];
        positions[0] = new Vector3(craftButton.transform.localPosition.x - 95, craftButton.transform.localPosition.y, 0);
        positions[1] = new Vector3(craftButton.transform.localPosition.x - 190, craftButton.transform.localPosition.y, 0);
        positions[2] = new Vector3(craftButton.transform.localPosition.x - 285, craftButton.transform.localPosition.y, 0);

        int i = 0;
        activeCraftingObject = craftButton;
        foreach (GameObject recepit in craftingRecepies) {
            TweenPosition.Begin(recepit, 0.15f, positions[i++]);
        }
    }

    public void AddCraft(ChooseRecepitButton recipeButton) {
        Craft craft = new Craft();
        // activeCraftingObject must be set by PressCraftButton first; a slot that already holds a
        // craft ignores the recipe.
        CraftPresentation presentation = craftPresentations[this.activeCraftingObject.craftButtonId];
        if (presentation.craft != null) {
            return;
        }
        // Finish time is an absolute UTC tick count, e.g. now plus 120 seconds for a two-minute
        // recipe, compared against UtcNow ticks in SetTimeText.
        craft.FinishTime = DateTime.UtcNow.AddSeconds(recipeButton.secondsToCraft).Ticks;
        craft.Index = presentation.Index;
        presentation.craft = craft;
        ObscuredInt itemID = recipeButton.GetComponent<ChooseRecepitButton>().itemId;
        craft.ItemId = itemID;
        presentation.SetPresentation(itemID);
        // Registering with Character is what a slot's Init reads back later; the fan is then
        // collapsed and the slot deselected.
        Singleton<Character>.Instance.AddCraft(craft);
        ResetReceptButtons(craftingObjects.First());
        activeCraftingObject = null;
        PersistenceManager.SaveData();
    }

    private void ResetReceptButtons(GameObject craftingObject) {
        foreach (GameObject potion in craftingRecepies) {
            potion.transform.localPosition = craftingObject.transform.localPosition;
            potion.GetComponent<UIButton>().isEnabled = false;
        }
    }

    private void ActivateReceptButtons() {
        foreach (GameObject potion in craftingRecepies) {
            potion.GetComponent<UIButton>().isEnabled = true;
        }
    }

    private void TurnOffAvailbleLabel() {
        notAvaibleLabel.gameObject.SetActive(false);
    }

    public void TurnOffCraftingIfItsShowing() {
        if (isShowingCrafting) {
            this.ToggleCrafting();
        }
    }

    public void ToggleCrafting() {
        // Opening is refused outside the world parts keyed in BrewToggleButton.craftingAreas: a
        // notice shows for 3 s, and CancelInvoke restarts that timer on repeated presses. Closing
        // is always allowed.
        if(!isShowingCrafting && !BrewToggleButton.craftingAreas.ContainsKey(MonoSingleton<CharacterMovement>.Instance.GetCurrenWorldPartId())) {
            notAvaibleLabel.gameObject.SetActive(true);
            CancelInvoke("TurnOffAvailbleLabel");
            Invoke("TurnOffAvailbleLabel", 3f);
            return;
        }
        MonoSingleton<TutorialManager>.Instance.RemoveActiveTutorial();
        if (!isShowingCrafting) {
            // Done buttons are re-shown on open because closing hides them all.
            foreach (CraftPresentation presentation in craftPresentations) {
                if (presentation.isDone) {
                    presentation.doneButtons.SetActive(true);
                }
            }
            Vector3 finalPostion = showing;
            // With ExtraPocket the panel drops a further 100 units, 300 below rest.
            if(Singleton<SkillManager>.Instance.GetSkillModifer(SkillId.ExtraPocket) > 0) {
                finalPostion = finalPostion + Vector3.down * 100;
            }
            TweenPosition.Begin(craftingParent, 0.3f, finalPostion);
        }
        else {
            ResetReceptButtons(craftingObjects.First());
            activeCraftingObject = null;
            foreach (CraftPresentation presentation in craftPresentations) {
                presentation.doneButtons.SetActive(false);
            }

            TweenPosition.Begin(craftingParent, 0.3f, notShowing);
        }

        foreach (CraftPresentation presentation in craftPresentations) {
            presentation.SetTimeText();
        }

        isShowingCrafting = !isShowingCrafting;
    }
}
