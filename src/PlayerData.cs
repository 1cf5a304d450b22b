using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The player's copy of the character for one fight. SetPlayerFightData takes health, focus,
/// stamina, their regeneration, dodge, block and resistances from Character; the fight spends and
/// regains them here, and the player's skills act through the CreatureData hooks.
/// </summary>
public class PlayerData : CreatureData
{
	public ObscuredInt FocusRegen;
	public ObscuredInt StaminaRegen;
	/// <summary>
	/// Extra stamina per turn from effects such as Prepare.
	/// </summary>
	public ObscuredInt StaminaRegenBoost;
	public ObscuredInt DodgeChance;
	public ObscuredInt BlockChance;
	/// <summary>
	/// Added to weapon damage as a fraction, so 0.25 is +25%.
	/// </summary>
	public ObscuredFloat SharpenWeaponDamageBoost;
	/// <summary>
	/// Health Vampiric Touch has given back in the current player turn.
	/// </summary>
	public ObscuredInt AccumalatedVampiricTouchHealingTurn;

	/// <summary>
	/// Needs InitResistance first, since the resistances are set from the worn gear.
	/// </summary>
	public void SetPlayerFightData()
	{
		Character character = Singleton<Character>.Instance;
		Name = character.Name;
		maxHealth = character.MaxHealth;
		maxFocus = character.FocusMax;
		maxStamina = character.StaminaMax;
		Health = character.Health;
		Focus = character.StartingFocus;
		Stamina = character.StartingStamina;
		previousFocusValueAnimated = Focus;
		previousStaminaValueAnimated = Stamina;
		FocusRegen = character.FocusRegen;
		StaminaRegen = character.StaminaRegen;
		DodgeChance = character.DodgeChance;
		BlockChance = character.BlockChance;
		foreach (Resistance resistance in Resistances)
		{
			resistance.Amount = character.ResistancePercentage(resistance.DamageType);
		}
	}

	public void ReduceFocus(int cost)
	{
		Focus = Focus - cost;
	}

	public void ReduceStamina(int cost)
	{
		Stamina = Stamina - cost;
	}

	public void AddFocus(int amount)
	{
		Focus = Focus + amount;
	}

	/// <summary>
	/// Focus for a new turn: the regen, and on a queue turn also the queue extra and the Refreshing
	/// Combo skill.
	/// </summary>
	public void AddQueueFocus(bool isQueueTurn)
	{
		int focus = FocusRegen;
		if (isQueueTurn)
		{
			focus += GameConstants.FocusRegenQueueExtra + Singleton<SkillManager>.Instance.GetSkillModiferRounded(SkillId.RefreshingCombo);
		}
		AddFocus(focus);
	}

	public void AddStamina()
	{
		Stamina = Stamina + StaminaRegen + StaminaRegenBoost;
	}

	/// <summary>
	/// Dodge is rolled first, then block; either takes the whole hit. Otherwise the damage is
	/// lowered by the resistance to its type.
	/// </summary>
	public override void takeDamage(AttackData attackData)
	{
		previousHealthValueAnimated = Health;
		if (H.rollForNumber((float)attackData.dodgeChance))
		{
			attackData.didDodge = true;
			AddFocus(Singleton<SkillManager>.Instance.GetSkillModiferRounded(SkillId.RefreshingDodge));
			return;
		}
		if (H.rollForNumber((float)attackData.blockChance))
		{
			attackData.didBlock = true;
			return;
		}
		float resistance = Resistances.FirstOrDefault(x => x.DamageType == attackData.damageType).GetResistance;
		attackData.actualDamageTaken = H.getDamageWithResistance(attackData.damage, resistance);
		Health -= attackData.actualDamageTaken;
	}

	/// <summary>
	/// Dodging Death: a killing blow leaves 1 HP with the skill's chance.
	/// </summary>
	public override void CheckDodgeDeathSkill(ref ObscuredInt health)
	{
		if (health <= 0 && H.rollForNumber(Singleton<SkillManager>.Instance.GetSkillModifer(SkillId.DodgingDeath)))
		{
			health = 1;
		}
	}

	/// <summary>
	/// Berserker: more damage while health is under the skill's second value, in percent of max.
	/// </summary>
	public override void CheckBerserkerSkill(ref ObscuredInt rolled)
	{
		SkillManager skills = Singleton<SkillManager>.Instance;
		if (Health * 100f < maxHealth * skills.GetSkillModiferTwo(SkillId.Berserker))
		{
			rolled = Mathf.RoundToInt(rolled * (1f + skills.GetSkillModifer(SkillId.Berserker) / 100f));
		}
	}

	/// <summary>
	/// Vampiric Touch: heals a share of the weapon damage, at most the skill's second value in
	/// percent of max health in one turn.
	/// </summary>
	public override void CheckVampiricTouch(int damage)
	{
		SkillManager skills = Singleton<SkillManager>.Instance;
		float healingLeft = maxHealth * skills.GetSkillModiferTwo(SkillId.VampiricTouch) / 100f - AccumalatedVampiricTouchHealingTurn;
		int healing = Mathf.RoundToInt(Mathf.Min(damage * skills.GetSkillModifer(SkillId.VampiricTouch) / 100f, healingLeft));
		if (healing > 0)
		{
			AccumalatedVampiricTouchHealingTurn += healing;
			heal(healing, transformAnchor);
		}
	}
}
