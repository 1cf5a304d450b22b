/*
 * One attack of a hand-held weapon. Damage is the weapon's DamagePer10SP, scaled by stamina spent
 * per 10 (or GameConstants.SPPerFreeStrike for the default action) and by DamageModifier, plus a
 * level bonus for punches. Max damage and random rolls also add the HardHitter and HarderHitter
 * skill modifiers.
 */
using UnityEngine;
using System.Collections.Generic;

public class HandHeldAction
{
    public string ActionName;
    public float DamageModifier;
    public float DamageSpread;

    public int StaminaCost;

    public BattleActClass BattleActClass;
    public DamageType DamageType;
    public bool isDefaultAction = false;

    public HandHeldAction()
    {
    }

	public int GetDamage(HandHeld hh)
	{
		return Mathf.RoundToInt(GetDamageFloat(hh));
	}

    /// <summary>
    /// For example, DamagePer10SP 10, StaminaCost 15 and modifier 1.2 give 18; a Punch at character
    /// level 8 adds 2, for 20. With spread 0.1 the minimum is then 18 and the maximum 22 plus
    /// skills.
    /// </summary>
    public float GetDamageFloat(HandHeld hh)
	{
		float calculatedValue = 0;

        if (isDefaultAction)
        {
            calculatedValue = ((float)hh.DamagePer10SP) * (GameConstants.SPPerFreeStrike / 10f) * DamageModifier;
        }
        else
        {
			calculatedValue = ((float)hh.DamagePer10SP) * (StaminaCost / 10f) * DamageModifier;
		}
		if (BattleActClass == BattleActClass.Punch)
		{
		    calculatedValue += ((float)Singleton<Character>.Instance.Level * 0.25f);
		}
		return calculatedValue;
	}

	public int GetMinDamage(HandHeld hh)
	{
		var damage = GetDamageFloat(hh);
		var calcDamage = Mathf.RoundToInt(damage - damage * DamageSpread);
		return calcDamage;
	}

	public int GetMaxDamage(HandHeld hh)
	{
		var damage = GetDamageFloat(hh);
		var calcDamage = Mathf.RoundToInt(damage + damage * DamageSpread);
		var skillCalc = Singleton<SkillManager>.Instance;
		var skillCalculatedDamage = calcDamage + skillCalc.GetSkillModifersRounded(new List<SkillId>{ SkillId.HardHitter, SkillId.HarderHitter });
		return skillCalculatedDamage;
	}

	public int GetRandomDamage(HandHeld hh)
	{
		var skillCalc = Singleton<SkillManager>.Instance;
		var skillValue = skillCalc.GetSkillModifersRounded(new List<SkillId>{ SkillId.HardHitter, SkillId.HarderHitter });
		return H.getRandomInRange(GetDamage(hh), DamageSpread, skillValue);
	} 
}
