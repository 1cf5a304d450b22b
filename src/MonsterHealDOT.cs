/*
 * Enemy act that plays its trigger, waits, then registers a SimpleDOTHeal. The heal is healPercent
 * of the enemy's max health, applied over overTurns turns through the player's over-time effect
 * manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MonsterHealDOT : MonsterAct {

	public ObscuredFloat healPercent;
	public ObscuredInt overTurns;

	public override IEnumerator PerformAct(Transform attackEnemyAt, PlayerController characterController, EnemyController enemyController)
	{
		printActName ();
		enemyController.animator.SetTrigger (triggerName);
		yield return new WaitForSeconds (secondsDelay);
		// Truncated like the direct heal: 200 × 0.05 gives 10.
		int healAmount = (int) (enemyController.EnemyData.maxHealth * healPercent);

		SimpleDOTHeal sdh = new SimpleDOTHeal (battleController);
		sdh.heal = healAmount;
		sdh.overTurns = overTurns;
		// The enemy data goes second, the slot that player attacks use for the enemy receiving an
		// effect. The effect is kept in the player's oteManager.
		yield return battleController.StartCoroutine (characterController.oteManager.addEffect (characterController.PlayerData, enemyController.EnemyData, sdh));
		InBattleText.Instance.CreateText ("Heal Over Time!", enemyController.transform);
		yield return new WaitForSeconds (1f);
	}
}
