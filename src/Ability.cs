/*
 * Models one character ability. It holds the fixed data passed to the constructor, the points
 * spent on it, and the value and description text shown for those points. Numeric fields are
 * ObscuredInt from the anti-cheat library and convert implicitly to and from int. GetBaseValue1
 * works out the current value, either through an optional per-ability delegate or a linear
 * formula, and GetDescription puts that value into the Description format string. Bite is a
 * special case throughout: it stays hidden and locked until the shared Character singleton has the
 * vampire world event.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Ability
{
    /// <summary>
    /// Backing field for Name; the getter can hide it behind "?".
    /// </summary>
    private string _name;

    /// <summary>
    /// baseDamage becomes BaseValue1; LevelRequirement, Points and BaseValue2 are not set here and
    /// keep their default values.
    /// </summary>
    public Ability(AbilityId id, string name, string spriteName, AbilityType type, string description, int focusCost,
        DamageType damageType, int baseDamage, int modifier)
    {
        this.Id = id;
        this._name = name;
        this.Type = type;
        this.Description = description;
        this.Modifier = modifier;
        this.FocusCost = focusCost;
        this.DamageType = damageType;
        this.BaseValue1 = baseDamage;
        this.SpriteName = spriteName;
    }

    public AbilityId Id { get; set; }

    public string Name
    {
        get
        {
            // Bite shows as "?" while it has no points and the character has not been turned into
            // a vampire; GetDescription applies the same rule.
            if (this.Id == AbilityId.Bite && this.Points == 0 && !Singleton<Character>.Instance.HasWorldEvent(WorldEventId.TurnedIntoVampire))
            {
                return "?";
            }
            return _name;
        }
        set
        {
            _name = value;
        }
    }

    public AbilityType Type { get; set; }
    
    public string Description { get; set; }

    public ObscuredInt LevelRequirement { get; set; }

    public ObscuredInt Points { get; set; }
   
    public ObscuredInt Modifier { get; set; }

    public ObscuredInt FocusCost { get; set; }

    public DamageType DamageType { get; set; }
   
    public ObscuredInt BaseValue1 { get; set; }

    public ObscuredInt BaseValue2 { get; set; }

    public string SpriteName { get; set; }

    /// <summary>
    /// Optional override for the value formula, called with this ability, the points to evaluate
    /// and the character's current level; when it is null, GetBaseValue1 falls back to the linear
    /// formula.
    /// </summary>
    public Func<Ability, int, int, ObscuredInt> getValue1Del;

    public int GetBaseValue1(int pointsToCalc)
    {
        // Linear case: BaseValue1 + points * Modifier, e.g. base 10, modifier 5 and 2 points give
        // 20.
        return (getValue1Del != null) ? (int)getValue1Del(this, pointsToCalc, Singleton<Character>.Instance.Level) : BaseValue1 + pointsToCalc * Modifier;
    }

    public int GetBaseValue1()
    {
        return GetBaseValue1(Points);
    }

    /// <summary>
    /// Bite depends only on the vampire event; every other ability unlocks once the character level
    /// reaches LevelRequirement.
    /// </summary>
    public bool IsRequirmentFullfilled()
    {
        if (this.Id == AbilityId.Bite)
            return Singleton<Character>.Instance.HasWorldEvent(WorldEventId.TurnedIntoVampire);        
        return Singleton<Character>.Instance.Level >= this.LevelRequirement;
    }

    public void Upgrade()
    {
        // Only the requirement is checked here; the points cap is reported separately by
        // CanUpgradeAbility.
        if (this.IsRequirmentFullfilled())
        {
            this.Points++;
        }
    }

    internal string GetDescription()
    {
        if (this.Id == AbilityId.Bite && this.Points == 0 && !Singleton<Character>.Instance.HasWorldEvent(WorldEventId.TurnedIntoVampire))  {
            return "?";
        }
        else if (this.Points == 0)
        {
            // With no points, Description is formatted with the value at 0 points, which is
            // BaseValue1 in the linear case.
            return String.Format("\n" + this.Description, (this.GetBaseValue1(0)));
        }
        else if (this.Points == GameConstants.MaxNumberOfAbilityPointsPerAbility)
        {
            return "\n\n Current:\n " + String.Format(this.Description, this.GetBaseValue1());
        }
        else
        {
            // Between 0 and the cap, both the next value (Points + 1) and the current one are
            // shown, e.g. base 10, modifier 5 and 1 point show Next 20 and Current 15.
            return "Next:\n" + String.Format(this.Description, (this.GetBaseValue1(this.Points + 1))) + "\n\n Current:\n " + String.Format(this.Description, this.GetBaseValue1());
        }
    }

    public bool CanUpgradeAbility()
    {
        return this.Points < GameConstants.MaxNumberOfAbilityPointsPerAbility;
    }
}
