/*
 * Ability act that plays two spell triggers and pays its costs. After 1.3 seconds it gives the
 * player a focus-over-time effect, using the ability's first value as the amount and BaseValue2 as
 * the turn count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Sacrifice : BattleAct {

	public Sacrifice()
	{
	}

    public override AbilityId GetAbilityId()
    {
		return AbilityId.Sacrifice;
    }

    public override IEnumerator PerformAct(Transform targetPosition, PlayerController characterController, EnemyController enemyController)
	{
		characterController.characterAnimationController.animator.SetTrigger ("SpellPrepare");
		characterController.characterAnimationController.animator.SetTrigger ("Spell01");
		// Costs are paid before the wait, so they are spent even if the coroutine is stopped
		// during it.
		ReduceStamina(characterController.PlayerData);
		ReduceFocus (characterController.PlayerData);
		yield return new WaitForSeconds (1.3f);
		AddFocusOverTimeEffect ote = new AddFocusOverTimeEffect (battleController);
		// BaseValue1 is the amount regenerated and BaseValue2 is the number of turns.
		ote.regenAmount = ability.GetBaseValue1();
		ote.overTurns = ability.BaseValue2;
		// The player data sits in the second slot here, so the regen lands on the player.
		yield return battleController.StartCoroutine (characterController.oteManager.addEffect (enemyController.EnemyData, characterController.PlayerData, ote));
		InBattleText.Instance.CreateText ("Focus regen increased!", characterController.transform);
		yield return new WaitForSeconds (1f);
	}
}
