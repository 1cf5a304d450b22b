/*
 * Drives the in-game HUD as a scene singleton: it shows and hides the control buttons, keeps the
 * HP, coin and rank labels current, and places floating text above world objects. Start waits
 * until the game has loaded and the first scene is in. InitHud then polls UpdateDynamicHud once
 * per second for level-up, too-many-items and HP state. ToogleButtons gates every button change
 * behind the animation sequence player and blockToogeling. Update keeps the overlay label over its
 * world position every frame for as long as it has text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hud : MonoSingleton<Hud>
{
    public GameObject interactButton;
    public GameObject VampireMenu;
    public GameObject bottomMeny;
    public GameObject levelUpButton;
    public GameObject joystick;
    public GameObject toManyItems;
    public GameObject crafting;
    public GameObject hp;
    public GameObject coin;
    public UILabel coinAmount;
    public GameObject UnlockedBite;
    /// <summary>
    /// While this is true, UpdateDynamicHud keeps the level-up and interact buttons hidden, and
    /// SetInteractButton can only hide the interact button.
    /// </summary>
    public bool ForceHideDynamicHud;

    public UILabel overLayText;
    public Transform overlayTransform;
    public bool moveOverlay;
    /// <summary>
    /// When set, ToogleButtons ignores every call; InitHud clears it.
    /// </summary>
    public bool blockToogeling;

    public UILabel hpLabel;
    public UILabel vampireLabel;

    /// <summary>
    /// A display-only running gold total used for counting-up effects; it never changes the
    /// character's real gold.
    /// </summary>
    private int fakeGoldAmount;

    public void Awake()
    {
        ForceHideDynamicHud = false;
        // Alpha starts at 0 so that BiteAnimation fades the banner in from invisible.
        UnlockedBite.GetComponent<UIWidget>().alpha = 0.0f;
        UnlockedBite.SetActive(false);
        SetVampireLabel();
        SetCoinAmount();
    }

    public IEnumerator Start()
    {
        H.SetSoundOnOrOffFromSetting();

        // The black screen is shown only when the large loading window is not already covering the
        // view.
        if (MonoSingleton<BasicUI>.Instance.largeLoadingWindow.activeSelf == false)
        {
            MonoSingleton<BasicUI>.Instance.showBlack();
        }

        while (MonoSingleton<GameInitilizer>.Instance.IsGameLoaded == false)
        {
            yield return null;
        }

        bool firstSceneIsLoaded = false;
        // The callback runs once the first scene is loaded; the local flag turns that into a
        // condition this coroutine can poll each frame.
        MonoSingleton<SceneLoader>.Instance.EnqueueActionUntilFirstSceneIsLoaded(() =>
        {
            firstSceneIsLoaded = true;
        });

        while (firstSceneIsLoaded == false)
        {
            yield return null;
        }
    }

    public void InitHud()
    {
        blockToogeling = false;
        interactButton.SetActive(false);

        // Cancelling first means that calling InitHud again does not stack a second repeating
        // invoke.
        CancelInvoke("UpdateDynamicHud");
        InvokeRepeating("UpdateDynamicHud", 0f, 1f);

        SetCoinAmount();
        SetHPLabel();
    }

    /// <summary>
    /// Only Update HUD that changes dynamicly.
    /// </summary>
    public void UpdateDynamicHud()
    {
        if (this.ForceHideDynamicHud)
        {
            // The activeSelf checks avoid calling SetActive when the state already matches.
            // Returning here also skips the HP label refresh.
            if (levelUpButton.activeSelf) levelUpButton.SetActive(false);
            if (interactButton.activeSelf) interactButton.SetActive(false);
            return;
        }

        // The level-up button shows whenever any skill point or non-might ability point is
        // unspent.
        if (Singleton<SkillManager>.Instance.GetUnusedSkillPoints() > 0 || Singleton<AbilityManager>.Instance.GetUnusedNonMightAbilityPoints() > 0)
        {
            if (levelUpButton.activeSelf == false) levelUpButton.SetActive(true);
        }
        else
        {
            if (levelUpButton.activeSelf) levelUpButton.SetActive(false);
        }

        if (Singleton<CharacterInventory>.Instance.GetOpenWithTooManyItems().Count > 0)
        {
            if (toManyItems.activeSelf == false) toManyItems.SetActive(true);
        }
        else
        {
            if (toManyItems.activeSelf) toManyItems.SetActive(false);
        }

        this.SetHPLabel();
    }

    public void SetHPLabel()
    {
        hpLabel.text = Singleton<Character>.Instance.Health + "/" + Singleton<Character>.Instance.MaxHealth;
    }

    void Update()
    {
        if (overLayText.text.Length > 0)
        {
            if (moveOverlay == true)
            {
                // The drift is per frame, so at 60 frames per second the label rises 0.12 units
                // each second.
                overlayTransform.position += 0.002f * transform.up;
            }
            // The label is re-projected onto the overlay anchor every frame so it stays over its
            // world point.
            NGUIMath.OverlayPosition(overLayText.transform, overlayTransform);
        }
    }

    public void SetCoinAmount()
    {
        if (coinAmount != null && Singleton<Character>.Instance != null)
        {
            // Showing the real gold also zeroes the fake counter, so ResetAddFakeGold must run
            // again before the next AddFakeGold.
            fakeGoldAmount = 0;
            coinAmount.text = Singleton<Character>.Instance.Gold.ToString();
        }
    }

    public void ResetAddFakeGold()
    {
        fakeGoldAmount = Singleton<Character>.Instance.Gold;
    }

    public void AddFakeGold(int value)
    {
        fakeGoldAmount += value;
        // With 100 real gold, ResetAddFakeGold followed by AddFakeGold(25) shows 125, while the
        // real amount stays 100.
        coinAmount.text = fakeGoldAmount.ToString();
    }

    public void TurnOffButtonsForView(ViewType viewType)
    {
        // While an animation sequence plays, view changes leave the buttons as they are.
        if (AnimationSequencePlayer.IsPlayingAnimation)
        {
            return;
        }

        switch (viewType)
        {
            case ViewType.Crafting:
                ToogleButtons(false);
                break;
            case ViewType.Dialog:
                ToogleButtons(false);
                break;
            case ViewType.Map:
                ToogleButtons(false);
                break;
            // A confirm pop-up is the one view type that leaves the buttons alone; every other
            // view type hides them.
            case ViewType.ConfirmPopUp:
                break;
            case ViewType.OptionWindow:
                ToogleButtons(false);
                break;
            case ViewType.PopUp:
                ToogleButtons(false);
                break;
            case ViewType.Menu:
                ToogleButtons(false);
                break;
            default:
                ToogleButtons(false);
                break;
        }
    }

    internal void SetVampireLabel()
    {
        if (Singleton<Character>.Instance.HasWorldEvent(WorldEventId.BiteSavaWillingly))
        {
            vampireLabel.text = "Vampire";
        }
        else
        {
            vampireLabel.text = "Recruit";
        }
    }

    public void ToogleButtons(bool isActive)
    {
        // While an animation sequence plays, buttons can be hidden but not shown.
        if (AnimationSequencePlayer.IsPlayingAnimation)
        {
            if (isActive == true)
            {
                return;
            }
        }

        if (this.blockToogeling)
        {
            return;
        }

        // The interact button is shown only when the area has an active interactable; a hide
        // request always hides it.
        if (MonoSingleton<AreaManager>.Instance.ShowInterActbuttonForActiveInteractable())
        {
            this.interactButton.SetActive(isActive);
        }
        else
        {
            interactButton.SetActive(false);
        }

        VampireMenu.SetActive(isActive);
        joystick.SetActive(isActive);
        crafting.SetActive(isActive);
        bottomMeny.SetActive(isActive);

        if (isActive == false)
        {
            // Hiding the controls also stops the character, so it does not keep walking once the
            // joystick is gone.
            MonoSingleton<CharacterMovement>.Instance.StopMovement();
        }
    }

    public void ToogleCoins(bool visible)
    {
        // Only the vampire menu's visibility is set here; the HP and coin labels are refreshed as
        // well.
        VampireMenu.SetActive(visible);
        SetHPLabel();
        SetCoinAmount();
    }

    public void SetInteractButton(bool isActive, string text)
    {
        // While the dynamic HUD is forced hidden, only hide requests pass, and the label text is
        // left unchanged too.
        if (this.ForceHideDynamicHud == false || isActive == false)
        {
            this.interactButton.SetActive(isActive);
            this.interactButton.transform.Find("Label").GetComponent<UILabel>().text = text;
        }
    }

    public void ShowMap()
    {
        // The map and vampire views do not open over the victory view.
        if (MonoSingleton<ViewManager>.Instance.IsActive(ViewType.Victory) == false)
        {
            MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Map);
        }
    }

    public void ShowVampireView()
    {
        if (MonoSingleton<ViewManager>.Instance.IsActive(ViewType.Victory) == false)
        {
            MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Vampire);
        }
    }

    public void ShowMenuView()
    {
        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Menu);
    }

    public void PressMessageQueue()
    {
        MonoSingleton<HUDMessageQueue>.Instance.OnPress();
    }

    public void GoToLevelupView()
    {
        if (MonoSingleton<ViewManager>.Instance.IsActive(ViewType.Victory) == true)
        {
            return;
        }

        // Unspent skill points take priority: the ability page opens only when no skill point is
        // left.
        if (Singleton<SkillManager>.Instance.GetUnusedSkillPoints() > 0)
        {
            MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Vampire, PartialViewType.SkillPartView);
        }
        else if (Singleton<AbilityManager>.Instance.GetUnusedNonMightAbilityPoints() > 0)
        {
            MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Vampire, PartialViewType.AbilityPartView);
        }
    }

    public void AddTextOverlay(string text, Transform worldObject)
    {
        this.moveOverlay = true;
        this.overLayText.text = text;
        this.overLayText.fontSize = 42;

        // Parenting briefly to the world object places the anchor 1.5 units above it in that
        // object's local space. Reparenting to the HUD keeps the world position, so afterwards the
        // anchor does not follow the object.
        overlayTransform.SetParent(worldObject);
        overlayTransform.localPosition = new Vector3(0, 1.5f, 0);
        overlayTransform.SetParent(this.transform);

        // The coroutine is started by name so that StopCoroutine with the same name can cancel a
        // running instance; a new overlay restarts the timing.
        StopCoroutine("DoOverlay");
        StartCoroutine("DoOverlay");
    }

    IEnumerator DoOverlay()
    {
        this.overLayText.color = Color.gray;
        this.overLayText.alpha = 0;

        yield return new WaitForSeconds(0.1f);

        // The label fades in over one second after a 0.2 second delay, holds, then fades out.
        // Clearing the text afterwards stops Update from repositioning it.
        TweenAlpha.Begin(this.overLayText.gameObject, 1f, 1f, 0.2f);

        yield return new WaitForSeconds(2.6f);

        TweenAlpha.Begin(this.overLayText.gameObject, 1f, 0f, 0f);

        yield return new WaitForSeconds(1f);

        this.overLayText.text = string.Empty;
    }

    public void AddTextOverlayInteraction(string text, Transform worldObject, OverlayType type)
    {
        if (type == OverlayType.Talk)
        {
            // Any other overlay type keeps whatever colour the label already has.
            this.overLayText.color = new Color32(255, 255, 255, 173);
        }
        else if (type == OverlayType.Fight)
        {
            this.overLayText.color = new Color32(150, 34, 34, 255);
        }
        else if (type == OverlayType.Quest)
        {
            this.overLayText.color = new Color32(148, 131, 95, 255);
        }

        moveOverlay = false;
        // Stopping DoOverlay keeps its pending fade-out and clear from removing this text, which
        // stays until RemoveTextOverlayInteraction.
        StopCoroutine("DoOverlay");

        this.overLayText.fontSize = 32;
        this.overLayText.text = text;

        overlayTransform.SetParent(worldObject);
        overlayTransform.localPosition = new Vector3(0, 1.5f, 0);
        overlayTransform.SetParent(this.transform);


        overLayText.alpha = 0f;
        // Unlike AddTextOverlay, this label does not drift, and it fades in over 0.1 seconds.
        TweenAlpha.Begin(this.overLayText.gameObject, 0.1f, 1f);
    }

    public void RemoveTextOverlayInteraction()
    {
        this.overLayText.text = string.Empty;
    }

    public void UnlockBiteAnimtaion()
    {
        this.UnlockedBite.gameObject.SetActive(true);
        StartCoroutine(BiteAnimation());
    }

    IEnumerator BiteAnimation()
    {
        // The banner fades in over one second and stays until the fourth second. It then fades out
        // and is deactivated six seconds after the start.
        TweenAlpha.Begin(this.UnlockedBite, 1f, 1f);
        yield return new WaitForSeconds(4f);
        TweenAlpha.Begin(this.UnlockedBite, 1f, 0f);
        yield return new WaitForSeconds(2f);
        UnlockedBite.gameObject.SetActive(false);
    }

    public void ExitGameClick()
    {
        ConfirmPopUp confirmPopUp = new ConfirmPopUp();

        confirmPopUp.text = "Exit game?";
        confirmPopUp.OnConfirm = () =>
        {
            // Quit runs inside the save callback, so the game closes only after the save has
            // completed.
            PersistenceManager.SaveData(() =>
            {
                Application.Quit();
            });
        };

        confirmPopUp.OnDecline = () =>
        {
            MonoSingleton<ViewManager>.Instance.HideView(ViewType.ConfirmPopUp);
        };

        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.ConfirmPopUp, confirmPopUp);
    }
}
