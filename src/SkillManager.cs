/*
 * Stores every skill, answers lookups by id, and totals skill points and modifiers. InitSkills
 * fills the list through SkillFactory and must run before LoadSkills, which sets saved points on
 * skills already present. Saved data is a dictionary from skill id to points, built by
 * GetSkillListAsPersistenceData.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

public class SkillManager : Singleton<SkillManager>
{
    List<Skill> skillList = new List<Skill>();
    public Skill GetSkill(int id)
    {
        // Single throws when no skill has the id; AddSkill keeps ids unique, so more than one
        // match cannot arise.
        return skillList.Where(x => x.Id == id).Single();
    }

    public void InitSkills()
    {
        // Throws on a second call rather than rebuilding the list.
        if (skillList.Count > 0)
        {
            throw new System.Exception("Skills already exists");
        }

        SkillFactory.CreateSkills();

    }

    internal void AddSkill(Skill skill)
    {
        if (skillList.Any(x => x.Id == skill.Id))
        {
            throw new System.Exception("Skill already exists");
        }

        skillList.Add(skill);
    }

    public int GetUsedSkillPoints()
    {
        return skillList.Sum(x => (int)x.Points);
    }

    public int GetUsedSkillPointsForCategory(SkillCategory category)
    {
        return skillList.Where(x => x.Category == category).Sum(x => (int)x.Points);
    }

    /// <summary>
    /// Each level above the first adds SkillPointsPerLevel points, so a level 1 character has none;
    /// points spent across all skills are subtracted, so the result goes negative if more were
    /// spent than the level allows.
    /// </summary>
    public int GetUnusedSkillPoints()
    {
        //We start by one level
        return (Singleton<Character>.Instance.Level - 1) * GameConstants.SkillPointsPerLevel - GetUsedSkillPoints();
    }

    internal Dictionary<int, int> GetSkillListAsPersistenceData()
    {
        Dictionary<int, int> newList = new Dictionary<int, int>();
        foreach (var item in skillList)
        {
            newList.Add(item.Id, item.Points);
        }
        return newList;
    }

    internal void LoadSkills(Dictionary<int, int> skilList)
	{
        foreach (KeyValuePair<int, int> entry in skilList)
        {
            // Each saved id must match a skill already added by InitSkills.
            Skill skill = skillList.Where(x => x.Id == entry.Key).FirstOrDefault();
            skill.Points = entry.Value;
        }
    }

    public float GetSkillModifers(List<SkillId> ids)
    {
        float counter = 0;
        foreach (Skill skill in skillList)
        {
            // Sums the modifier values of every skill whose id is in the list; ids with no skill
            // add nothing.
            if (ids.Any(x => (int)x == skill.Id))
                counter += skill.GetSkillModfierVaule();
        }
        return counter;
    }

    public int GetSkillModifersRounded(List<SkillId> ids)
    {
        // Convert.ToInt32 rounds to the nearest integer with halves to even, so 2.5 becomes 2 and
        // 3.5 becomes 4.
        return Convert.ToInt32(GetSkillModifers(ids));
    }


    public float GetSkillModifer(SkillId id)
    {
        foreach (Skill skill in skillList)
        {
            if ((int)id == skill.Id)
                return skill.GetSkillModfierVaule();
        }

        // An unknown id logs a warning and yields 0.
        Debug.LogWarning("Did not find Skill modifier");
        return 0;
    }

    public int GetSkillModiferRounded(SkillId id)
    {
        return Convert.ToInt32(GetSkillModifer(id));
    }

    public float GetSkillModiferTwo(SkillId id)
    {

        foreach (Skill skill in skillList)
        {
            if ((int)id == skill.Id)
                return skill.GetSkillModiferTwo();
        }

        Debug.LogWarning("Did not find Skill modifier");
        return 0;
    }

}
