/*
 * Ability act that plays the scare trigger, pays its costs and waits 1.1 seconds. It then adds an
 * effect that lowers the enemy's resistances by the ability's first value for BaseValue2 turns,
 * announces it and pauses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Terrify : BattleAct {

	public Terrify()
	{
	}

    public override AbilityId GetAbilityId()
    {
		return AbilityId.Terrify;
    }

    public override IEnumerator PerformAct(Transform targetPosition, PlayerController characterController, EnemyController enemyController)
	{
		characterController.characterAnimationController.animator.SetTrigger ("SpellScare");		
		ReduceStamina(characterController.PlayerData);
		ReduceFocus (characterController.PlayerData);
		yield return new WaitForSeconds (1.1f);
		ReduceResistancesEffect ote = new ReduceResistancesEffect (battleController);
		// Only piercing, blunt and slashing are listed, so other damage types keep their
		// resistance.
		ote.resistances = new List<DamageType> ();
		ote.resistances.Add (DamageType.Piercing);
		ote.resistances.Add (DamageType.Blunt);
		ote.resistances.Add (DamageType.Slashing);
		ote.reduceBy = ability.GetBaseValue1();
		ote.overTurns = ability.BaseValue2;
		// The enemy data in the second slot makes the enemy the one whose resistances drop.
		yield return battleController.StartCoroutine (characterController.oteManager.addEffect (characterController.PlayerData, enemyController.EnemyData, ote));
		InBattleText.Instance.CreateText ("Enemy defenses reduced!", enemyController.transform);
		yield return new WaitForSeconds (1.3f);
	}
}
