/*
 * Applies an incoming attack to an enemy. It grades the attack by the enemy's resistance to the
 * damage type and reduces the damage by that resistance. It then rolls a critical hit, which
 * scales the damage and also raises the stun chance, and finally subtracts the result from Health.
 * FakeEquipment pairs a name with an item slot type.
 */
using System;
using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class EnemyData : CreatureData
{
	public int HealthOffset;

	[HideInInspector]
	public ObscuredInt enemyId;

	public override void takeDamage(AttackData attackData)
	{
		previousHealthValueAnimated = Health;
		float resistance = Resistances.FirstOrDefault(x => x.DamageType == attackData.damageType).GetResistance;
		// Resistance up to 5 is Effective and up to 25 is Neutral, so 10 grades as Neutral;
		// anything higher is Ineffective.
		if(resistance <= 5f) attackData.effectiveness = DamageEffectiveness.Effective;
		else if(resistance <= 25) attackData.effectiveness = DamageEffectiveness.Neutral;
		else attackData.effectiveness = DamageEffectiveness.Ineffective;
		int actualDamage = H.getDamageWithResistance(attackData.damage, resistance);
		H.print("Player trying to hit enemy for "+attackData.damage+" "+attackData.damageType.ToString()+" damage. Enemy resistance to "+attackData.damageType.ToString()+" is "+resistance+"%. Actual damage taken is: "+actualDamage+".");
		if (attackData.critChance > 0 && H.rollForNumber(attackData.critChance, false))
		{
			attackData.didCrit = true;
            // CriticalHitDamage is read as a percentage, so 150 turns 40 damage into 60.
            float critBonus = ((float)Singleton<Character>.Instance.CriticalHitDamage / 100);
			actualDamage = Mathf.RoundToInt(actualDamage * critBonus);
			MonoSingleton<FXManager>.Instance.spawnEnemyBloodCritFX();
			processStunChance(attackData, true);
		}else{
			MonoSingleton<FXManager>.Instance.spawnEnemyBloodFX();
			processStunChance(attackData, false);
		}
		attackData.actualDamageTaken = actualDamage;
		Health -= actualDamage;
	}

	void processStunChance(AttackData attackData, bool withHardHitter = false)
	{
		float stunChance = attackData.stunChance;
		// Without a critical hit, a zero stun chance skips the roll. A critical hit adds the
		// PreciseHitter modifier, so it can stun even when the base chance is zero.
		if(stunChance <= 0 && !withHardHitter) return;
		if(withHardHitter) stunChance += Singleton<SkillManager>.Instance.GetSkillModifer(SkillId.PreciseHitter);
		if(stunChance > 0 && H.rollForNumber(stunChance, false))
			attackData.didStun = true;
	}
}



[Serializable]
public class FakeEquipment{
	public string equipmentName;
	public ItemSlotType itemSlotType;
}
