/*
 * Ability act that plays the sharpen trigger, pays its costs and waits 0.8 seconds. It then adds a
 * weapon-damage increase of the ability's first value, lasting BaseValue2 turns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Sharpen : BattleAct {

	public Sharpen()
	{
	}

    public override AbilityId GetAbilityId()
    {
		return AbilityId.Sharpen;
    }

    public override IEnumerator PerformAct(Transform targetPosition, PlayerController characterController, EnemyController enemyController)
	{
		characterController.characterAnimationController.animator.SetTrigger ("SpellSharpen");
		ReduceStamina(characterController.PlayerData);
		ReduceFocus (characterController.PlayerData);
		yield return new WaitForSeconds (0.8f);
		IncreaseWeaponDamageEffect ote = new IncreaseWeaponDamageEffect ();	
		ote.increaseBy = ability.GetBaseValue1();
		// The cast truncates a fractional turn count, so 2.7 becomes 2.
		ote.overTurns = (int) ability.BaseValue2;
		// Uses owaeManager rather than oteManager, and is not awaited as a coroutine.
		characterController.owaeManager.addEffect (enemyController.EnemyData, characterController.PlayerData, ote);
		InBattleText.Instance.CreateText ("Weapon damage increased!", characterController.transform);
		yield return new WaitForSeconds (1f);
	}
}
