/*
 * A skill-tree entry with points up to MaxPoints, a per-point Modifier and a second modifier. A
 * skill unlocks once its dependent skills together hold DependantSkillPointsRequired points.
 * Upgrade adds a point and applies side effects for the health and extra-pocket skills.
 * GetDescription fills the {0} and {1} placeholders in Description with the current and next
 * values.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Skill
{
    int LevelRequriment;
    List<Skill> DependentSkills = new List<Skill>();


    public Skill(SkillId id, string name,int max, int dependantSkillPointsRequired, float modifier, SkillCategory category, string description)
    {
        Id = (int)id;
        Name = name;
        Category = category;
        DependantSkillPointsRequired = dependantSkillPointsRequired;
        Description = description;
        Modifier = modifier;
        MaxPoints = max;
    }

    public ObscuredInt Id { get; private set; }
    public string Name { get; private set; }
    public ObscuredInt Points { get; set; }
    public SkillCategory Category { get; private set; }
    public ObscuredInt DependantSkillPointsRequired { get; private set; }
    public ObscuredInt MaxPoints { get; private set; }
    public string Description { get; private set; }
    public ObscuredFloat Modifier { get; private set; }
    public ObscuredFloat ModifierTwo { get; set; }
    /// <summary>
    /// Looks each id up through SkillManager, so that manager must already hold those skills. None
    /// entries are skipped, and each call appends to the existing list.
    /// </summary>
    public void SetDependentSkill(List<SkillId> skillIds)
    {
        foreach(SkillId sId in skillIds)
        {
            if(sId == SkillId.None)
            {
                continue;
            }
            DependentSkills.Add(Singleton<SkillManager>.Instance.GetSkill((int)sId));
        }
    }

    /// <summary>
    /// A skill with no dependencies is always unlocked.
    /// </summary>
    public bool IsRequirmentFullfilled()
    {
        if (DependentSkills == null || DependentSkills.Count == 0)
        {
            return true;
        }
        return DependentSkills.Sum(x => x.Points) >= DependantSkillPointsRequired;
    }
    /// <summary>
    /// Does nothing while locked or at max points. The health skills add Modifier, converted with
    /// round-half-to-even, to health on each point.
    /// </summary>
    public void Upgrade()
    {
        if (CanUpgradeSkill())
        {
            Points++;
            if (Id == (int)SkillId.LesserHealth || Id == (int)SkillId.MinorHealth || Id == (int)SkillId.MajorHealth)
            {
                Singleton<Character>.Instance.AddHealth(System.Convert.ToInt32((float)Modifier));
            }
            if (Id == (int)SkillId.ExtraPocket)
            {
                MonoSingleton<CraftingManager>.Instance.ActivateThirdPotionSlot();
            }
        }
    }

    private int GetCategoryPointsForSkill()
    {
        return Singleton<SkillManager>.Instance.GetUsedSkillPointsForCategory(Category);
    }

    /// <summary>
    /// For example, with Modifier 5, Points 2 and MaxPoints 3, the "Next" text shows 15 and the
    /// "Current" text shows 10.
    /// </summary>
    internal string GetDescription()
    {
        if(Points == 0)
        {
            return "\n" +  string.Format(Description, Modifier, ModifierTwo);
        }
        else if(Points == MaxPoints)
        {
            return "\n\n Current:\n " + string.Format(string.Format(Description, Modifier*Points, ModifierTwo));
        }
        else
        {
            return "Next:\n" + string.Format(Description, Modifier * (Points + 1), ModifierTwo) + "\n\n Current:\n " +
                string.Format(Description, Modifier * Points, ModifierTwo);
        }

    }

    /// <summary>
    /// For example, if 5 points are required and the dependencies hold 3, this returns 2; if they
    /// hold 7, it returns 0.
    /// </summary>
    internal int GetMissingPoints()
    {
        return Mathf.Max(DependantSkillPointsRequired - DependentSkills.Sum(x => x.Points), 0);
    }

    public bool CanUpgradeSkill()
    {
        return IsRequirmentFullfilled() && Points < MaxPoints;
    }

    /// <summary>
    /// The value grows linearly as Points times Modifier.
    /// </summary>
    public float GetSkillModfierVaule()
    {
        return Points * Modifier;
    }
    public float GetSkillModiferTwo()
    {
        return ModifierTwo;
    }
}
