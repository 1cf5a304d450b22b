/*
 * Drives an ability screen split into three trees (instinct, inspire and might), each a group of
 * child buttons whose abilities come from AbilityManager. SetButtons shows one tree, marks its
 * category button as the open one and redraws every child button through SetButton. SetAbilityInfo
 * takes an id, stores that ability in activeAbility and fills the name, description, picture and
 * upgrade controls. UpgradeAbility spends a non-might point on activeAbility, then redraws the
 * info panel, the point counters and the visible tree. ResetAbilityInfo clears activeAbility and
 * hides the upgrade controls, and every tree toggle calls it, so switching trees empties the info
 * panel.
 */
using System;
using UnityEngine;

public class AbilityPartView : PartialView
{
    public GameObject InstinctButtonsButtons;
    public GameObject InspireButtonsButtons;
    public GameObject MightButton;
    public GameObject AbilityInfo;
    public UILabel abilityName;
    public UILabel abilityDesc;
    public UIButton upgradeButton;
    /// <summary>
    /// The ability last shown by SetAbilityInfo. It is null after ResetAbilityInfo, and SetButton
    /// and UpgradeAbility both read it.
    /// </summary>
    private Ability activeAbility;
    public UILabel unUsedAbilityPoints;
    public GameObject unUsedAbilityHeader;
    public UISprite AbilityPic;
    public GameObject pointsDataAbility;
    public GameObject upgradeArrow;

    public UIButton instinctCategoryButton;
    public UIButton influenceCategoryButton;
    public UIButton mightCategoryButton;

    private Vector3 startPos;
    private Vector3 endPos;

    public void Awake()
    {
        this.startPos = this.instinctCategoryButton.transform.position;
        this.endPos = this.startPos = this.startPos + (Vector3.down * 1f);
    }

    /// <summary>
    /// Opens the inspire tree by default, then clears the picture and info panel and fills both
    /// unused-point displays.
    /// </summary>
    public override void Init()
    {
        this.SetButtons(this.influenceCategoryButton, this.InspireButtonsButtons);
        this.upgradeButton.gameObject.SetActive(false);

        this.AbilityPic.spriteName = string.Empty;

        this.ResetAbilityInfo();
        this.SetUnusedAbilityPoints();

        this.SetPointsData();
    }

    /// <summary>
    /// Only the info panel and the unused-point count are refreshed here. The open tree and the
    /// points banner keep what they last showed.
    /// </summary>
    public override void Activate()
    {
        this.ResetAbilityInfo();
        this.SetUnusedAbilityPoints();
    }

    /// <summary>
    /// Redraws one tree button from its ability in one of three cases. A might ability with no
    /// points is shown blank and locked. An ability whose requirement is unmet shows its level
    /// requirement and the locked texture. Any other ability shows the unlocked texture and a
    /// points counter. A null ability leaves the button untouched.
    /// </summary>
    public void SetButton(Ability ability, UIButton button)
    {
        if (ability == null)
        {
            return;
        }
        // The button of the currently selected ability is disabled. Other buttons are made visible
        // and keep whatever enabled state they already had.
        if (this.activeAbility == ability)
        {
            button.isEnabled = false;
        }
        else
        {
            button.gameObject.SetActive(true);
        }

        // The children Name, Lock, ReqLevel, Points, TextureUnlocked and TextureLocked must exist
        // under the button. Transform.Find returns null for a missing child, and the chained call
        // then throws.
        button.transform.Find("Name").GetComponent<UILabel>().text = ability.Name;

        // Lock starts hidden, and each branch below shows it again when the ability is locked.
        button.transform.Find("Lock").gameObject.SetActive(false);
        if (ability.Type == AbilityType.Might)
        {
            if (ability.Points < 1)
            {
                button.transform.Find("Name").GetComponent<UILabel>().text = string.Empty;
                button.transform.Find("ReqLevel").GetComponent<UILabel>().text = string.Empty;
                button.transform.Find("Points").GetComponent<UILabel>().text = string.Empty;
                button.transform.Find("TextureUnlocked").gameObject.SetActive(false);
                button.transform.Find("TextureLocked").gameObject.SetActive(true);

                button.transform.Find("Lock").gameObject.SetActive(true);
            }
            else
            {
                button.transform.Find("Name").GetComponent<UILabel>().text = ability.Name;
                button.transform.Find("ReqLevel").GetComponent<UILabel>().text = string.Empty;
                button.transform.Find("TextureUnlocked").gameObject.SetActive(true);
                button.transform.Find("TextureLocked").gameObject.SetActive(false);
            }

        }
        else if (ability.IsRequirmentFullfilled() == false)
        {

            // Bite hides its level behind a question mark. Every other locked ability shows its
            // requirement, e.g. "Level: 5" when LevelRequirement is 5.
            if (ability.Id == AbilityId.Bite)
            {
                button.transform.Find("ReqLevel").GetComponent<UILabel>().text = "?";
            }
            else
            {
                button.transform.Find("ReqLevel").GetComponent<UILabel>().text = "Level: " + ability.LevelRequirement.ToString();
            }

            button.transform.Find("ReqLevel").gameObject.SetActive(true);
            button.transform.Find("Lock").gameObject.SetActive(true);
            button.transform.Find("Points").GetComponent<UILabel>().text = string.Empty;
            button.transform.Find("TextureUnlocked").gameObject.SetActive(false);
            button.transform.Find("TextureLocked").gameObject.SetActive(true);

        }
        else
        {
            button.transform.Find("TextureUnlocked").gameObject.SetActive(true);
            button.transform.Find("TextureLocked").gameObject.SetActive(false);

            button.transform.Find("ReqLevel").GetComponent<UILabel>().text = string.Empty;
            // If the cap were 5, 2 points would read "2/5", and 5 or more would read "MAX".
            if (ability.Points >= GameConstants.MaxNumberOfAbilityPointsPerAbility)
            {
                button.transform.Find("Points").GetComponent<UILabel>().text = "MAX";
            }
            else
            {
                button.transform.Find("Points").GetComponent<UILabel>().text = ability.Points.ToString() + "/" + GameConstants.MaxNumberOfAbilityPointsPerAbility;
            }
        }
    }

    /// <summary>
    /// Shows a banner such as "3 Points!" while non-might points remain, and hides it when the
    /// count is zero or below.
    /// </summary>
    private void SetPointsData()
    {
        int number = Singleton<AbilityManager>.Instance.GetUnusedNonMightAbilityPoints();
        if (number > 0)
        {
            pointsDataAbility.gameObject.SetActive(true);
            pointsDataAbility.GetComponentInChildren<UILabel>().text = number.ToString() + " Points!";
        }
        else
        {
            pointsDataAbility.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each toggle clears the info panel before switching, so no ability stays selected across
    /// trees.
    /// </summary>
    public void ToggleTreeIntstinct()
    {
        this.ResetAbilityInfo();
        SetButtons(instinctCategoryButton, InstinctButtonsButtons);
    }

    public void ToggleTreeInspire()
    {
        this.ResetAbilityInfo();
        this.SetButtons(influenceCategoryButton, this.InspireButtonsButtons);
        
    }

    public void ToggleTreeMight()
    {
        this.ResetAbilityInfo();
        this.SetButtons(mightCategoryButton, this.MightButton);
    }

    /// <summary>
    /// Fills the info panel for one ability and remembers it as activeAbility. SetButton then
    /// disables that ability's button on its next redraw, and UpgradeAbility uses it as its target.
    /// </summary>
    public void SetAbilityInfo(AbilityId abilityId)
    {
        // NoAbility marks a button with no ability assigned. The panel is left as it was.
        if (abilityId == AbilityId.NoAbility)
        {
            H.print("Abilitybutton not set up");
            return;
        }

        Ability ability = Singleton<AbilityManager>.Instance.GetAbility(abilityId);
        this.abilityName.text = ability.Name;
        this.abilityDesc.text = ability.GetDescription();
        this.activeAbility = ability;

        // Might abilities never show the upgrade button. A might ability with no points also hides
        // its picture and shows "?" for both name and description.
        if (ability.Type == AbilityType.Might)
        {
            this.upgradeButton.gameObject.SetActive(false);

            if (ability.Points < 1)
            {
                this.AbilityPic.gameObject.SetActive(false);
                this.abilityDesc.text = "?";
                this.abilityName.text = "?";
            }
        }
        else
        {
            this.upgradeButton.gameObject.SetActive(true);
            this.AbilityPic.gameObject.SetActive(true);
        }

        if (ability != null)
        {
            // An unmet requirement selects the locked variant of the sprite, named by appending "
            // locked", so a sprite named S becomes "S locked".
            if (ability.IsRequirmentFullfilled())
            {
                this.AbilityPic.spriteName = ability.SpriteName;
            }
            else
            {
                this.AbilityPic.spriteName = ability.SpriteName + " locked";
            }
        }
        else
        {
            this.AbilityPic.gameObject.SetActive(false);
        }

        // The upgrade button is enabled only when all three hold: a spare non-might point, a met
        // requirement and CanUpgradeAbility. The arrow mirrors the button's enabled state.
        if (Singleton<AbilityManager>.Instance.GetUnusedNonMightAbilityPoints() > 0 && ability.IsRequirmentFullfilled() && ability.CanUpgradeAbility())
        {
            this.upgradeButton.isEnabled = true;
            upgradeArrow.SetActive(true);
        }
        else
        {
            this.upgradeButton.isEnabled = false;
            upgradeArrow.SetActive(false);
        }

    }

    /// <summary>
    /// Hides all three trees and shows only the given one. It then enables every category button
    /// and disables the chosen one, so that button marks the open tree.
    /// </summary>
    public void SetButtons(UIButton categoryButton, GameObject buttons)
    {
        InstinctButtonsButtons.SetActive(false);
        InspireButtonsButtons.SetActive(false);
        this.MightButton.SetActive(false);

        buttons.SetActive(true);

        this.instinctCategoryButton.isEnabled = true;
        this.influenceCategoryButton.isEnabled = true;
        this.mightCategoryButton.isEnabled = true;
        categoryButton.isEnabled = false;

        // Each direct child of the tree must carry both an AbilityButton and a UIButton. The
        // child's ability id is looked up and the result is passed to SetButton.
        foreach (Transform child in buttons.transform)
        {
            AbilityId abilityId = child.GetComponent<AbilityButton>().AbilityId;
            UIButton uiButton = child.GetComponent<UIButton>();
            Ability ability = Singleton<AbilityManager>.Instance.GetAbility(abilityId);

            this.SetButton(ability, uiButton);
        }
    }

    /// <summary>
    /// Does nothing without a spare non-might point or when CanUpgradeAbility refuses.
    /// activeAbility must be set beforehand, since it is read without a null check.
    /// </summary>
    public void UpgradeAbility()
    {
        int unUsedAbilityPoints = Singleton<AbilityManager>.Instance.GetUnusedNonMightAbilityPoints();

        if (unUsedAbilityPoints < 1)
        {
            return;
        }

        if (this.activeAbility.CanUpgradeAbility() == false)
        {
            return;
        }

        this.activeAbility.Upgrade();
        // Redrawing through SetAbilityInfo re-evaluates the upgrade button, so the button turns
        // off once the last point is spent or the ability can no longer upgrade.
        this.SetAbilityInfo(this.activeAbility.Id);
        this.SetUnusedAbilityPoints();

        // If the instinct tree is not active, the inspire tree is redrawn and made visible in its
        // place.
        if (InstinctButtonsButtons.activeInHierarchy)
        {
            this.SetButtons(instinctCategoryButton, InstinctButtonsButtons);
        }
        else
        {
            this.SetButtons(influenceCategoryButton, this.InspireButtonsButtons);
        }

        // The banner is refreshed last, after the point has been spent.
        this.SetPointsData();
    }

    private void SetUnusedAbilityPoints()
    {
        int number = Singleton<AbilityManager>.Instance.GetUnusedNonMightAbilityPoints();
        this.unUsedAbilityPoints.text = number.ToString();
    }

    /// <summary>
    /// Clears the name, description and activeAbility, and hides the upgrade button and arrow. The
    /// picture keeps its last sprite.
    /// </summary>
    private void ResetAbilityInfo()
    {
        this.abilityName.text = string.Empty;
        this.abilityDesc.text = string.Empty;
        this.activeAbility = null;
        this.upgradeButton.gameObject.SetActive(false);
        this.upgradeArrow.SetActive(false);
    }
}
