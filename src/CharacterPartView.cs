/*
 * Shows the character sheet, reading every value from the Character, CharacterXpHandler and
 * AchivementsManager singletons. The sheet has four tabbed sub-menus, stat and resistance labels,
 * XP, health and weight bars, and an achievement grid. Init selects the first tab and marks each
 * achievement locked or unlocked once. Activate rereads every stat through SetInfo each time it
 * runs. The four Press methods switch tabs by showing one menu and disabling its button. SetWeight
 * is static and takes its labels and sprite as arguments, so it depends on no instance state.
 */
using UnityEngine;

public class CharacterPartView : PartialView
{
    public GameObject menu1, menu2, menu3, menu4;
    public UIButton button1, button2, button3, button4;

    public UILabel nameLabel, goldLabel;
    public UILabel criticalBonusLabel, bluntBonusLabel, piercingBonusLabel, slashingBonusLabel, damageBonusLabel;
    public UILabel leftHandAttack, rightHandAttack;

    public UILabel levelLabel, healthLabel, xpLabel, staminaMaxLabel, staminaRegenLabel, staminaStartLabel, focusMaxLabel, focusRegenLabel, focusStartLabel;

    public UILabel weightPeneltyLabel;
    public UILabel armorLabel, dodgeLabel, shieldBlockLabel, critLabel;

    public UILabel bluntResLabel, piercResLabel, slashResLabel, magicResLabel, darkResLabel, fireResLabel, lightningResLabel, posionResLabel, bleedResLabel, specialResLabel;

    public UISlider xpBar, healthBar, weightBar;

    public UISprite weightSprite;
    public UILabel weightLabel;

    public GameObject achivments;
    public UILabel achivmentName, achivmentDesc;


    /// <summary>
    /// Stats are reread on every activation, while achievement states are set only in Init.
    /// </summary>
    public override void Activate()
    {
        this.SetInfo();
    }

    public override void Init()
    {
        this.PressOne();

        foreach (Transform child in achivments.transform)
        {
            SetAchivment(child.gameObject);
        }
    }

    private void SetInfo()
    {
        // CharacterPresentation supplies the formatted damage-range strings for the two hands.
        CharacterPresentation cp = new CharacterPresentation();

        this.nameLabel.text = Singleton<Character>.Instance.Name;
        this.goldLabel.text = Singleton<Character>.Instance.Gold.ToString();

        this.criticalBonusLabel.text = Singleton<Character>.Instance.CriticalBonusDamageGear.ToString();
        this.bluntBonusLabel.text = Singleton<Character>.Instance.BluntDamageBonus.ToString();
        this.piercingBonusLabel.text = Singleton<Character>.Instance.PiercingDamageBonus.ToString();
        this.slashingBonusLabel.text = Singleton<Character>.Instance.SlashingDamageBonus.ToString();
        this.damageBonusLabel.text = Singleton<Character>.Instance.WeaponDamageBonus.ToString();

        this.rightHandAttack.text = cp.GetDamageRangeStringLeft();
        this.leftHandAttack.text = cp.GetDamageRangeStringRight();

        // Each label combines fixed text with a value. For example, Health 40 and MaxHealth 50
        // read "40 HP / 50 HP".
        this.levelLabel.text = "LEVEL: " + Singleton<Character>.Instance.Level;
        this.healthLabel.text = Singleton<Character>.Instance.Health + " HP / " + Singleton<Character>.Instance.MaxHealth + " HP";
        // This label shows total XP against the total needed for the next level, not progress
        // within the current level.
        this.xpLabel.text = Singleton<Character>.Instance.Xp + " XP / " + CharacterXpHandler.GetXpRequiredToReachLevel(Singleton<Character>.Instance.Level + 1) + " XP";

        this.staminaMaxLabel.text = "MAX: " + Singleton<Character>.Instance.StaminaMax;
        this.staminaRegenLabel.text = "REGEN: " + Singleton<Character>.Instance.StaminaRegen + " / TURN";
        this.staminaStartLabel.text = "START: " + Singleton<Character>.Instance.StartingStamina;

        this.focusMaxLabel.text = "MAX: " + Singleton<Character>.Instance.FocusMax;
        this.focusRegenLabel.text = "REGEN: " + Singleton<Character>.Instance.FocusRegen + " / TURN";
        this.focusStartLabel.text = "START: " + Singleton<Character>.Instance.StartingFocus;

        this.armorLabel.text = Singleton<Character>.Instance.ArmorPoints.ToString();
        this.dodgeLabel.text = Singleton<Character>.Instance.DodgeChance.ToString() + "%";
        this.shieldBlockLabel.text = Singleton<Character>.Instance.BlockChance.ToString() + "%";
        this.critLabel.text = Singleton<Character>.Instance.CriticalChance.ToString() + "%";

        // Each resistance label shows ResistancePercentage for one damage type with a "%" suffix,
        // so 25 reads "25%".
        this.bluntResLabel.text = Singleton<Character>.Instance.ResistancePercentage(DamageType.Blunt) + "%"; ;
        this.piercResLabel.text = Singleton<Character>.Instance.ResistancePercentage(DamageType.Piercing) + "%"; ;
        this.slashResLabel.text = Singleton<Character>.Instance.ResistancePercentage(DamageType.Slashing) + "%"; ;
        this.magicResLabel.text = Singleton<Character>.Instance.ResistancePercentage(DamageType.Magic) + "%"; ;
        this.darkResLabel.text = Singleton<Character>.Instance.ResistancePercentage(DamageType.Dark) + "%"; ;
        this.fireResLabel.text = Singleton<Character>.Instance.ResistancePercentage(DamageType.Fire) + "%"; ;
        this.lightningResLabel.text = Singleton<Character>.Instance.ResistancePercentage(DamageType.Lightning) + "%"; ;
        this.posionResLabel.text = Singleton<Character>.Instance.ResistancePercentage(DamageType.Poison) + "%"; ;
        this.bleedResLabel.text = Singleton<Character>.Instance.ResistancePercentage(DamageType.Bleed) + "%"; ;
        this.specialResLabel.text = Singleton<Character>.Instance.ResistancePercentage(DamageType.Special) + "%"; ;


        // The XP bar shows progress within the current level. If level 3 needs 300 XP, level 4
        // needs 500 and Xp is 400, the bar is (400 - 300) / (500 - 300) = 0.5.
        int xpToNextLevel = CharacterXpHandler.GetXpRequiredToReachLevel(Singleton<Character>.Instance.Level + 1);
        int xpToCurrentLevel = CharacterXpHandler.GetXpRequiredToReachLevel(Singleton<Character>.Instance.Level);
        int xpInTheLevel = (int)Singleton<Character>.Instance.Xp - xpToCurrentLevel;
        int xpDiffBetweenLevels = xpToNextLevel - xpToCurrentLevel;

        this.xpBar.value = xpInTheLevel / (float)xpDiffBetweenLevels;
        // Health is cast to int before it is divided by MaxHealth as a float, so any fraction is
        // dropped. For example, 37.6 out of 50 fills 37 / 50 = 0.74.
        this.healthBar.value = (int)Singleton<Character>.Instance.Health /(float) Singleton<Character>.Instance.MaxHealth;
        this.weightBar.value = Singleton<Character>.Instance.CurrentEquipmentWeight / Singleton<Character>.Instance.MaxEquipmentWeight;

        // The weight text, penalty text and sprite are filled by the shared static helper.
        SetWeight(weightLabel, weightPeneltyLabel, weightSprite);
    }

    /// <summary>
    /// Toggles the Locked and Unlocked children of one achievement button by its unlock state. The
    /// object needs an AchivementButton component and both children.
    /// </summary>
    public void SetAchivment(GameObject go)
    {
        AchivementButton achivmentButton = go.GetComponent<AchivementButton>();

        if (Singleton<AchivementsManager>.Instance.IsAchivmentUnlocked(achivmentButton.id))
        {
            go.transform.Find("Locked").gameObject.SetActive(false);
            go.transform.Find("Unlocked").gameObject.SetActive(true);
        }
        else
        {
            go.transform.Find("Locked").gameObject.SetActive(true);
            go.transform.Find("Unlocked").gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Shows the name and description of the achievement whose id the pressed button carries,
    /// whether or not it is unlocked.
    /// </summary>
    public void PressAchivements(GameObject button)
    {
        AchivementButton achivmentButton = button.GetComponent<AchivementButton>();
        Achivement achivment = Singleton<AchivementsManager>.Instance.GetAchivement(achivmentButton.id);

        this.achivmentName.text = achivment.Name;
        this.achivmentDesc.text = achivment.Description;
    }

    /// <summary>
    /// All four Press methods follow this pattern: the matching menu is the only one shown, and its
    /// button is the only one disabled, which marks the open tab.
    /// </summary>
    public void PressOne()
    {
        this.menu1.SetActive(true);
        this.menu2.SetActive(false);
        this.menu3.SetActive(false);
        this.menu4.SetActive(false);
        button1.isEnabled = false;
        button2.isEnabled = true;
        button3.isEnabled = true;
        button4.isEnabled = true;
    }

    public void PressTwo()
    {
        this.menu1.SetActive(false);
        this.menu2.SetActive(true);
        this.menu3.SetActive(false);
        this.menu4.SetActive(false);
        button1.isEnabled = true;
        button2.isEnabled = false;
        button3.isEnabled = true;
        button4.isEnabled = true;
    }

    public void PressThree()
    {
        this.menu1.SetActive(false);
        this.menu2.SetActive(false);
        this.menu3.SetActive(true);
        this.menu4.SetActive(false);
        button1.isEnabled = true;
        button2.isEnabled = true;
        button3.isEnabled = false;
        button4.isEnabled = true;
    }

    public void PressFour()
    {
        this.menu1.SetActive(false);
        this.menu2.SetActive(false);
        this.menu3.SetActive(false);
        this.menu4.SetActive(true);
        button1.isEnabled = true;
        button2.isEnabled = true;
        button3.isEnabled = true;
        button4.isEnabled = false;
    }

    /// <summary>
    /// Writes the current/max equipment weight, the weight sprite and a penalty text. The penalty
    /// text is built only when EquipLoadPenalty differs from 1.
    /// </summary>
    public static void SetWeight(UILabel weightLabel, UILabel weightPeneltyLabel, UISprite weightSprite)
    {

        weightLabel.text = Singleton<Character>.Instance.CurrentEquipmentWeight + "/" + Singleton<Character>.Instance.MaxEquipmentWeight;
        // The text stays empty when the load carries no penalty, which blanks the penalty label.
        string weightText = string.Empty;

        if (Singleton<Character>.Instance.EquipLoadPenalty != 1f)
        {
            float dodgePenaltyValue = 0f;

            int dodgeValue = Singleton<Character>.Instance.DodgeChanceBeforeLoad;
            // A factor of 0 is shown as losing the whole dodge chance. Otherwise the shown loss is
            // the dodge before the load less the dodge with it, e.g. 5 less 4 gives "Dodge -1%".
            if (Singleton<Character>.Instance.EquipLoadPenalty == 0f)
            {
                dodgePenaltyValue = dodgeValue;
            }
            else
            {
                dodgePenaltyValue = dodgeValue - Singleton<Character>.Instance.DodgeChance;
            }

            weightText += "Dodge -" + dodgePenaltyValue + "%";

            // Only the Overwhelmed load adds a focus line, showing half the current FocusRegen.
            // For example, a regen of 4 gives "Focus Regen:" and "-2" on separate lines.
            if (Singleton<Character>.Instance.EquipLoad == EquipLoad.Overwhelmed)
            {
                float focusRegenPenalty = Singleton<Character>.Instance.FocusRegen * 0.5f;
                weightText += "\nFocus Regen:\n-" + focusRegenPenalty;
            }

        }

        weightPeneltyLabel.text = weightText;

        // Any load other than Light uses the overload sprite.
        if (Singleton<Character>.Instance.EquipLoad != EquipLoad.Light)
        {
            weightSprite.spriteName = "weight overload";
        }
        else
        {
            weightSprite.spriteName = "weight";
        }
    }
}
