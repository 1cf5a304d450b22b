/*
 * Skill tab inside a parent view. It shows one of three skill trees at a time, chosen with
 * category buttons, and a detail area for the selected skill. SetTreeButtons walks a tree's
 * Buttons child: it writes each skill's rank, locks or unlocks its sprite depending on whether its
 * requirement is met, and colours the tree's Lines. SetSkillInfo puts a skill into activeSkill and
 * shows the upgrade arrow when the skill can be raised. UpgradeSkill spends a point on
 * activeSkill, then refreshes the detail area, the point counters and all three trees.
 */
using UnityEngine;

public class SkillPartView : PartialView
{
    public GameObject SkillTreeAnger;
    public GameObject SkillTreeVitality;
    public GameObject SkillTreeDeciet;
    public GameObject SkillInfo;

    public UILabel headerLabel;

    public UIButton weaponCategoryButton;
    public UIButton darknessCategoryButton;
    public UIButton bloodCategoryButton;
    public UILabel unUsedSkillPoints;
    public GameObject unUsedSkillHeader;
    public GameObject pointsDataSkills;

    
    public UILabel skillName;
    public UILabel skillDesc;
    public UIButton upgradeButton;
    public GameObject upgradeArrow;
    private Skill activeSkill;
    /// <summary>
    /// Used for ranks with points spent and for lines whose unlocking skills all meet their
    /// requirements.
    /// </summary>
    private Color32 bloodlineColor = new Color32(255, 103, 88, 255);

    public override void Init() {


        upgradeButton.gameObject.SetActive(false);
        // The Anger tree is filled here and again in ToogleTreeWeapon; the other trees are filled
        // when switched to or after an upgrade.
        SetTreeButtons(SkillTreeAnger);
        ToogleTreeWeapon();
        weaponCategoryButton.isEnabled = false;
        ResetSkillInfo();
        SetUnUsedSkillPoints();
        SetPointsData();
    }

    public override void Activate() {
        // Clears the selection and refreshes the unused-point count; the tree buttons and the
        // Points banner keep their last refresh.
        ResetSkillInfo();
        upgradeButton.gameObject.SetActive(false);
        SetUnUsedSkillPoints();
    }

    public void ToogleTreeWeapon() {
        upgradeButton.gameObject.SetActive(false);
        SetTreeButtons(SkillTreeAnger);
        SetCategoryButton(weaponCategoryButton, SkillTreeAnger);
        // The weapon button shows the Anger tree, darkness shows Vitality and blood shows Deciet,
        // each with its header text set here.
        headerLabel.text = "ANGER";
    }

    public void ToogleTreeDarkness() {
        upgradeButton.gameObject.SetActive(false);
        SetTreeButtons(SkillTreeVitality);
        SetCategoryButton(darknessCategoryButton, SkillTreeVitality);
        headerLabel.text = "VITALITY";
    }

    public void ToogleTreeBlood() {
        upgradeButton.gameObject.SetActive(false);
        SetTreeButtons(SkillTreeDeciet);
        SetCategoryButton(bloodCategoryButton, SkillTreeDeciet);
        headerLabel.text = "DECIET";
    }

    private void SetPointsData() {
        int skillPoints = Singleton<SkillManager>.Instance.GetUnusedSkillPoints();
        // Example: 3 unused points show the banner "3 Points!"; 0 hides it.
        if ((skillPoints) > 0) {
            pointsDataSkills.gameObject.SetActive(true);
            pointsDataSkills.GetComponentInChildren<UILabel>().text = (skillPoints) + " Points!";
        } else {
            pointsDataSkills.gameObject.SetActive(false);
        }
    }

    public void SetSkillInfo(int skillId, string spriteName) {
        // A button left with skill id 0 calls H.print and returns, changing nothing.
        if (skillId == 0) {
            H.print("Skillbutton not set up");
            return;
        }

        upgradeButton.gameObject.SetActive(true);
        Skill skill = Singleton<SkillManager>.Instance.GetSkill(skillId);
        skillName.text = skill.Name;
        skillDesc.text = skill.GetDescription();
        activeSkill = skill;
        upgradeButton.gameObject.SetActive(true);
        // An empty spriteName keeps the upgrade button's current sprite; UpgradeSkill passes
        // string.Empty for this reason.
        if (!string.IsNullOrEmpty(spriteName)) {
            upgradeButton.normalSprite = spriteName;
        }

        // The arrow needs both a skill that CanUpgradeSkill allows and at least one unused point.
        if (skill.CanUpgradeSkill() && Singleton<SkillManager>.Instance.GetUnusedSkillPoints() > 0) {
            upgradeArrow.SetActive(true);
        } else {
            upgradeArrow.SetActive(false);
        }
    }

    public void UpgradeSkill() {
        // The guards match the arrow's conditions, so an upgrade happens only when the arrow would
        // show.
        if (Singleton<SkillManager>.Instance.GetUnusedSkillPoints() < 1)
            return;
        if (activeSkill.CanUpgradeSkill() == false)
            return;
        activeSkill.Upgrade();
        // Selecting the same skill again refreshes its name, description and arrow after the
        // upgrade.
        SetSkillInfo(activeSkill.Id, string.Empty);
        SetUnUsedSkillPoints();
        // All three trees are rebuilt, not only the one shown, so each shows the new ranks and
        // lock states.
        SetTreeButtons(SkillTreeAnger);
        SetTreeButtons(SkillTreeVitality);
        SetTreeButtons(SkillTreeDeciet);
        SetPointsData();
    }

    private void SetCategoryButton(UIButton button, GameObject tree) {
        // Every category button is enabled and every tree hidden before the chosen button is
        // disabled and its tree shown, so exactly one tree is visible.
        ResetSkillInfo();
        weaponCategoryButton.isEnabled = true;
        darknessCategoryButton.isEnabled = true;
        bloodCategoryButton.isEnabled = true;
        SkillTreeAnger.SetActive(false);
        SkillTreeVitality.SetActive(false);
        SkillTreeDeciet.SetActive(false);
        button.isEnabled = false;
        tree.SetActive(true);
    }

    private void SetUnUsedSkillPoints() {
        int unused = Singleton<SkillManager>.Instance.GetUnusedSkillPoints();
        unUsedSkillPoints.text = unused.ToString();
        unUsedSkillHeader.SetActive(true);
    }

    public void SetTreeButtons(GameObject tree) {
        Transform buttons = tree.transform.Find("Buttons");
        Transform lines = tree.transform.Find("Lines");
        foreach (Transform button in buttons) {
            UIButton uiButton = button.GetComponent<UIButton>();
            SkillButton sb = button.GetComponent<SkillButton>();
            // Buttons with SkillId.None keep their state.
            if (sb.skillId == SkillId.None)
                continue;

            Skill skill = Singleton<SkillManager>.Instance.GetSkill((int) sb.skillId);


            UILabel pointsLabel = button.transform.Find("SkillRank").GetComponent<UILabel>();
            // Example: 2 points out of 5 shows "2/5".
            pointsLabel.text = skill.Points + "/" + skill.MaxPoints;
            if (skill.Points > 0) {
                pointsLabel.color = bloodlineColor;
            }

            // An unmet requirement shows the missing point count in LevelReq, blanks the rank and
            // appends " locked" to the sprite name; the Contains check stops repeat refreshes from
            // appending it twice.
            if (!skill.IsRequirmentFullfilled()) {
                UILabel lvlLabel = uiButton.transform.Find("LevelReq").GetComponent<UILabel>();
                int missing = skill.GetMissingPoints();
                lvlLabel.text = missing.ToString();
                uiButton.transform.Find("SkillRank").GetComponent<UILabel>().text =
                    string.Empty;
                UIButton parent = button.transform.GetComponent<UIButton>();
                if (!parent.normalSprite.Contains("locked")) {
                    parent.normalSprite = parent.normalSprite + " locked";
                }

                // SetLines recolours the tree's whole Lines set and runs once for every skill
                // button.
                SetLines(lines);
            } else {
                // Once the requirement is met, LevelReq is hidden and " locked" is stripped,
                // giving back the base sprite name.
                uiButton.transform.Find("LevelReq").gameObject.SetActive(false);
                UIButton parent = button.transform.GetComponent<UIButton>();
                if (parent.normalSprite.Contains("locked")) {
                    parent.normalSprite = parent.normalSprite.Replace(" locked", string.Empty);
                }

                SetLines(lines);
            }
        }
    }

    private void SetLines(Transform lines) {
        SkillLine[] skillLines = lines.GetComponentsInChildren<SkillLine>();
        foreach (var line in skillLines) {
            bool req = true;
            // A line is coloured only if every skill in UnlockedBy meets its requirement; one
            // unmet skill leaves it white, and an empty UnlockedBy leaves it coloured.
            foreach (SkillId skillId in line.UnlockedBy) {
                Skill skill = Singleton<SkillManager>.Instance.GetSkill((int) skillId);
                if (!skill.IsRequirmentFullfilled()) {
                    req = false;
                }
            }

            if (req) {
                line.GetComponent<UISprite>().color = bloodlineColor;
            } else {
                line.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
            }
        }
    }

    private void ResetSkillInfo() {
        skillName.text = string.Empty;
        skillDesc.text = string.Empty;
        // UpgradeSkill uses activeSkill, so it depends on SetSkillInfo having run since this
        // reset.
        activeSkill = null;
        upgradeArrow.SetActive(false);
    }
}
