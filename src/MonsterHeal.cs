/*
 * Enemy act that plays its trigger, waits secondsDelay, heals the enemy by healPercent of its max
 * health, then waits one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MonsterHeal : MonsterAct {

	public ObscuredFloat healPercent;

	public override IEnumerator PerformAct(Transform attackEnemyAt, PlayerController characterController, EnemyController enemyController)
	{
		printActName ();
		enemyController.animator.SetTrigger (triggerName);
		yield return new WaitForSeconds (secondsDelay);
		// The cast truncates. Max health 150 with healPercent 0.1 heals 15, while 0.005 heals 0.
		int healAmount = (int) (enemyController.EnemyData.maxHealth * healPercent);
		enemyController.EnemyData.heal (healAmount, enemyController.defaultMessageAnchor);
		yield return new WaitForSeconds (1f);
	}
}
